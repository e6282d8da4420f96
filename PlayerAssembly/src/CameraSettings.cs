using UnityEngine;

namespace PlayerAssembly
{
    /// <summary>
    /// Sits on the pause menu's object; its slider sets the look sensitivity.
    /// </summary>
    public class CameraSettings : MonoBehaviour
    {
        public float sensitivity = 1f;

        //called through the sensitivity slider's event
        public void SetSensitivity(float value)
        {
            sensitivity = value;
        }
    }
}
