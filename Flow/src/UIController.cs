/*
 * Routes the pause input action to the pause menu: once LinkToPauseMenu supplies the menu and
 * input manager, each pause press turns off player controls and then pauses the game.
 */
using InputAssembly;
using UnityEngine;

namespace Flow {
    public class UIController : MonoBehaviour
    {
        private PauseMenuManager pauseMenu;
        private InputManager uiInput;
        public UnityEngine.InputSystem.InputActionReference uiPause;

        private void OnEnable()
        {
            uiPause.action.performed += HandlePause;
        }

        private void OnDisable()
        {
            uiPause.action.performed -= HandlePause;
        }

        private void HandlePause(UnityEngine.InputSystem.InputAction.CallbackContext context)
        {
            uiInput.playerControls = false;
            pauseMenu.PauseGame();
        }

        /// <summary>
        /// Must run before any pause press, because HandlePause uses both fields it sets; the menu
        /// gets the same input manager.
        /// </summary>
        public void LinkToPauseMenu(PauseMenuManager pauseMenu, InputManager uiInput)
        {
            this.pauseMenu = pauseMenu;
            this.pauseMenu.inputManager = uiInput;
            this.uiInput = uiInput;
            uiInput.uiControls = true;
        }
    }
}
