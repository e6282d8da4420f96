using UnityEngine;
using UnityEngine.UI;
using InputAssembly;

namespace Flow {
    /// <summary>
    /// The pause menu's object also carries CameraSettings and SoundMixerManager, so their sliders
    /// stay live while the panel is hidden.
    /// </summary>
    public class PauseMenuManager : MonoBehaviour
    {
        [SerializeField] private GameObject pauseMenuPanel;
        [SerializeField] private Button resumeButton;
        [SerializeField] private Button returnToMenuButton;

        [HideInInspector] public InputManager inputManager;
        /// <summary>
        /// Off while the intro runs, so resuming then does not hand the controls back early.
        /// </summary>
        [HideInInspector] public bool canMovePlayer;

        void Start()
        {
            resumeButton.onClick.AddListener(ResumeGame);
            returnToMenuButton.onClick.AddListener(UtilityFunctions.LoadMenu);
        }

        public void PauseGame()
        {
            Time.timeScale = 0f;
            AudioManager.instance.PauseAllSounds();
            pauseMenuPanel.SetActive(true);
            Cursor.visible = true;
        }

        public void ResumeGame()
        {
            Time.timeScale = 1f;
            AudioManager.instance.PlayAllSounds();
            pauseMenuPanel.SetActive(false);
            Cursor.visible = false;
            if (canMovePlayer)
            {
                inputManager.playerControls = true;
            }
        }
    }
}
