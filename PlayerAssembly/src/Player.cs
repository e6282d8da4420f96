using InteractionSystem;
using UnityEngine;
using WeaponSystem;

namespace PlayerAssembly
{
    /// <summary>
    /// Moves at its speed by the controller's input; while the bubble-wrap impulse lasts it moves
    /// faster.
    /// </summary>
    [RequireComponent(typeof(PlayerInteraction))]
    public class Player : MonoBehaviour
    {
        public Transform cameraOffset;
        public Weapon weapon;

        [SerializeField] private float speed = 4f;

        [Header("Pluriball")]
        public float pluriballImpulseTime = 2f;
        [HideInInspector] public float currentPluriballImpulseTime;
        [SerializeField] private float pluriballSpeedMultiplier = 2f;

        private Vector2 moveInput;

        public void Move(Vector2 input)
        {
            moveInput = input;
        }

        private void Update()
        {
            float currentSpeed = speed;
            if (currentPluriballImpulseTime > 0)
            {
                currentPluriballImpulseTime -= Time.deltaTime;
                currentSpeed *= pluriballSpeedMultiplier;
            }

            Vector3 direction = transform.right * moveInput.x + transform.forward * moveInput.y;
            transform.position += direction * (currentSpeed * Time.deltaTime);
        }
    }
}
