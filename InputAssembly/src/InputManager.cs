using UnityEngine;
using UnityEngine.InputSystem;

namespace InputAssembly
{
    /// <summary>
    /// Holds the game's input actions: the Player map (Move, Look, Fire, Interact) and the UI map
    /// (Pause). An action fires only while its map is switched on.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        [SerializeField] private InputActionMap playerActions;
        [SerializeField] private InputActionMap uiActions;

        public InputAction move => playerActions.FindAction("Move");
        public InputAction look => playerActions.FindAction("Look");
        public InputAction fire => playerActions.FindAction("Fire");
        public InputAction interact => playerActions.FindAction("Interact");

        public bool playerControls { get => playerActions.enabled; set => Switch(playerActions, value); }
        public bool uiControls { get => uiActions.enabled; set => Switch(uiActions, value); }

        private static void Switch(InputActionMap map, bool on)
        {
            if (on) map.Enable();
            else map.Disable();
        }
    }
}
