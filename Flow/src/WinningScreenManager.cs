/*
 * Runs the win screen: on enable it shows the cursor, stops all other sounds and plays the win
 * clip through AudioManager; on disable the other sounds resume, and its button returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using InputAssembly;
using UnityEngine.Audio;

namespace Flow {
    public class WinningScreenManager : MonoBehaviour
    {
        [SerializeField] private Button returnToMenuButton;
        private InputManager inputManager;

        [Header("Audio")]
        public AudioMixerGroup audioMixerGroup;
        public AudioClip winSound;
        [Range(0f, 1f)]
        public float winSoundVolume = 1f;

        // Start is called before the first frame update
        void Start()
        {
            returnToMenuButton.onClick.AddListener(UtilityFunctions.LoadMenu);
        }

        private void OnEnable()
        {
            Cursor.visible = true;
            AudioManager.instance.StopAllSounds();
            // Stopping everything first leaves the win clip as the only audio; its volume comes
            // from the Inspector slider limited to 0–1.
            AudioManager.instance.PlaySound2D(winSound, audioMixerGroup, winSoundVolume);
        }

        private void OnDisable()
        {
            AudioManager.instance.PlayAllSounds();
        }

        public void LinkToInput(InputManager inputManager)
        {
            this.inputManager = inputManager;
        }
    }
}
