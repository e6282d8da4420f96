/*
 * Plays the level's ambient sound and intro voice-over, and controls when the player may move. On
 * the first load it plays two voice-over clips back to back, blocks input, and restores movement
 * after the screen fader's wait time. Later loads, marked by a static skip flag, hide the black
 * screen and enable movement at once. Package voice lines play one per call, in array order, until
 * the array runs out.
 */
using HUDSystem;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

namespace SharedInLevels
{
    public class StartScene : MonoBehaviour
    {
        [Range(0f, 1f)] public float volumeVoice = 1f;
        [Range(0f, 1f)] public float volumeVoiceOver = 1f;
        [Range(0f, 1f)] public float volumeAmbient = 1f;
        [Header("Audio")]
        public AudioMixerGroup mixerGroupforVoice;
        public AudioClip[] packageVoice;
        public AudioClip[] VoiceOver;
        public AudioClip ambient;

        private int counterVoicePackage = 0;


        private LevelManager levelManager;
        private ScreenFader screenFader;
        private void Awake()
        {
            // LevelManager sits on the same GameObject; its hudInstance is read in Start, after
            // LevelManager's Awake has created it.
            levelManager = GetComponent<LevelManager>();
        }

        void Start()
        {
            screenFader = levelManager.hudInstance.GetComponent<ScreenFader>();
            AudioManager.instance.PlaySound2DAmbient(ambient, volumeAmbient);
            if (!Flow.UtilityFunctions.skipStartScene)
            {
                AudioManager.instance.PlaySound2D(VoiceOver[0], mixerGroupforVoice, volumeVoiceOver);
                StartCoroutine(PlayVoiceOver());
                // The flag is static, so it persists across scene loads and later loads skip the
                // intro.
                Flow.UtilityFunctions.skipStartScene = true;
                levelManager.inputProperty.playerControls = false;
                StartCoroutine(ActivatePlayerMovement(screenFader.waitTime));
            }
            else
            {
                screenFader.HideBlackScreen();
                levelManager.pauseProperty.canMovePlayer = true;
                levelManager.inputProperty.playerControls = true;
            }

        }

        IEnumerator ActivatePlayerMovement(float waitTime)
        {
            // Waits in scaled time, so it stalls while timeScale is 0.
            yield return new WaitForSeconds(waitTime);
            levelManager.pauseProperty.canMovePlayer = true;
            levelManager.inputProperty.playerControls = true;
        }

        public void PlayAudioPackage()
        {
            // Packages beyond the number of clips stay silent; for example, with 2 clips the third
            // call returns early.
            if (counterVoicePackage >= packageVoice.Length)
            {
                return;
            }
            AudioManager.instance.PlaySound2D(packageVoice[counterVoicePackage], mixerGroupforVoice, volumeVoice);
            counterVoicePackage++;
        }

        IEnumerator PlayVoiceOver()
        {
            // Waits for the length of the first clip so the second starts as the first ends;
            // VoiceOver needs at least two clips.
            yield return new WaitForSeconds(VoiceOver[0].length);
            AudioManager.instance.PlaySound2D(VoiceOver[1], mixerGroupforVoice, volumeVoiceOver);
        }

    }
}
