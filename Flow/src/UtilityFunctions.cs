/*
 * Static scene-flow helpers for menus: quit, open a container scene with a level stacked on it, or
 * return to the main menu, resetting cursor visibility and time scale to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Flow {
    public static class UtilityFunctions {
        public static bool skipStartScene = false;

        public static void Quit() {
            Application.Quit();
        }

        public static void LoadLevel(string containerScenePath, string levelScenePath) {
            // The single load replaces every open scene, so it must come before the additive load
            // that stacks the level onto the container.
            SceneManager.LoadScene(containerScenePath);
            SceneManager.LoadScene(levelScenePath, LoadSceneMode.Additive);
            Cursor.visible = false;
        }

        public static void LoadMainLevel() {
            Time.timeScale = 1f;
            SceneManager.LoadScene("Scenes/Gameplay/Containers/Container");
            SceneManager.LoadScene("Scenes/Gameplay/LevelDesign/LevelComplete", LoadSceneMode.Additive);
            Cursor.visible = false;
        }

        public static void LoadMenu() {
            Time.timeScale = 1f;
            Cursor.visible = true;
            SceneManager.LoadScene("Scenes/Menu/Main Menu");
        }
    }
}
