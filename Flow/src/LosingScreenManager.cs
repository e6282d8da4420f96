using UnityEngine;
using UnityEngine.UI;
using InputAssembly;
using UnityEngine.Audio;

namespace Flow {
    public class LosingScreenManager : MonoBehaviour
    {
        [SerializeField] private Button returnToMenuButton;
        [SerializeField] private Text lossReasonText;
        [SerializeField] private string caughtReason = "You got caught!";
        [SerializeField] private string timeRanOutReason = "Time ran out!";
        private InputManager inputManager;

        [Header("Audio")]
        public AudioMixerGroup audioMixerGroup;
        public AudioClip loseSound;
        [Range(0f, 1f)]
        public float loseSoundVolume = 1f;

        void Start()
        {
            returnToMenuButton.onClick.AddListener(UtilityFunctions.LoadMenu);
        }

        /// <summary>
        /// Each time the screen is enabled the cursor is shown, other sounds are stopped and only
        /// the lose sound plays.
        /// </summary>
        private void OnEnable()
        {
            Cursor.visible = true;
            AudioManager.instance.StopAllSounds();
            AudioManager.instance.PlaySound2D(loseSound, audioMixerGroup, loseSoundVolume);
        }

        private void OnDisable()
        {
            AudioManager.instance.PlayAllSounds();
        }

        public void LinkToInput(InputManager inputManager)
        {
            this.inputManager = inputManager;
        }

        /// <summary>
        /// False when the player got caught, true when the time ran out.
        /// </summary>
        public void UpdateLossReason(bool timeRanOut)
        {
            lossReasonText.text = timeRanOut ? timeRanOutReason : caughtReason;
        }
    }
}
