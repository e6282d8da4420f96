using UnityEngine;
using UnityEngine.UI;

namespace Flow
{
    /// <summary>
    /// The main menu: one LevelLoadButton per level, and the Play and Quit buttons.
    /// </summary>
    public class MainMenuManager : MonoBehaviour
    {
        [SerializeField] private string containerScenePath = "Scenes/Gameplay/Containers/Container";
        [SerializeField] private LevelDescriptor[] levels;

        [Header("Layout")]
        [SerializeField] private LevelLoadButton levelButtonPrefab;
        [SerializeField] private Transform levelButtonList;
        [SerializeField] private Button playButton;
        [SerializeField] private Button quitButton;

        void Start()
        {
            foreach (LevelDescriptor level in levels)
            {
                LevelLoadButton levelButton = Instantiate(levelButtonPrefab, levelButtonList);
                levelButton.Setup(level);
                levelButton.OnClick += LoadLevel;
            }

            playButton.onClick.AddListener(UtilityFunctions.LoadMainLevel);
            quitButton.onClick.AddListener(UtilityFunctions.Quit);
        }

        void LoadLevel(LevelLoadButton button)
        {
            UtilityFunctions.LoadLevel(containerScenePath, button.level.scenePath);
        }
    }
}
