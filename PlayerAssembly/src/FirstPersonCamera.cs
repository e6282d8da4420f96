using UnityEngine;

namespace PlayerAssembly
{
    /// <summary>
    /// Sits under the player's cameraOffset and is tagged MainCamera, so PlayerInteraction's ray falls
    /// back to it. Look input turns the player's body for yaw and this camera for pitch.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class FirstPersonCamera : MonoBehaviour
    {
        [HideInInspector] public CameraSettings cameraSettings;
        [SerializeField] private float maxPitch = 80f;

        private float pitch;

        /// <summary>
        /// Input is in degrees per second at a sensitivity of 1.
        /// </summary>
        public void Look(Vector2 input, Transform body)
        {
            Vector2 turn = input * (cameraSettings.sensitivity * Time.deltaTime);
            body.Rotate(0f, turn.x, 0f);
            pitch = Mathf.Clamp(pitch - turn.y, -maxPitch, maxPitch);
            transform.localRotation = Quaternion.Euler(pitch, 0f, 0f);
        }
    }
}
