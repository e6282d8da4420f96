using InputAssembly;
using InteractionSystem;
using UnityEngine;
using UnityEngine.InputSystem;

namespace PlayerAssembly
{
    /// <summary>
    /// Passes input to the player once LinkToPlayer has run. Everything goes through the input
    /// actions, so nothing reaches the player while playerControls is off.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        private Player player;
        private InputManager inputManager;
        private FirstPersonCamera firstPersonCamera;
        private PlayerInteraction playerInteraction;
        private InputAction fire;
        private InputAction interact;

        public void LinkToPlayer(Player player, InputManager inputManager, FirstPersonCamera firstPersonCamera)
        {
            this.player = player;
            this.inputManager = inputManager;
            this.firstPersonCamera = firstPersonCamera;
            playerInteraction = player.GetComponent<PlayerInteraction>();

            fire = inputManager.fire;
            interact = inputManager.interact;
            fire.performed += HandleFire;
            interact.performed += HandleInteract;
        }

        private void Update()
        {
            if (player == null) return;

            player.Move(inputManager.move.ReadValue<Vector2>());
            firstPersonCamera.Look(inputManager.look.ReadValue<Vector2>(), player.transform);
        }

        private void OnDisable()
        {
            // The actions outlive this level, so the handlers go with the controller.
            if (fire == null) return;
            fire.performed -= HandleFire;
            interact.performed -= HandleInteract;
        }

        private void HandleFire(InputAction.CallbackContext context)
        {
            player.weapon.Shoot();
        }

        private void HandleInteract(InputAction.CallbackContext context)
        {
            playerInteraction.Interact();
        }
    }
}
