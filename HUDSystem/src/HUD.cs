/*
 * Holds the inspector-set references to the on-screen UI elements and the timer length; HUDManager
 * reads and writes them, and this class has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUDSystem {
    public class HUD : MonoBehaviour
    {
        [Header("Timer")]
        [Tooltip("Amount of time for the timer, in seconds")]
        public float timerLength = 600f;
        public Text exitPromptText;

        [Header("Packages")]
        public Text collectedPackagesText;

        [Header("Timer")]
        public Text timerText;

        [Header("Ammo")]
        public Text ammoText;
        [Header("Ammo")]
        public Image ammoMagImage;

        [Header("Weapon")]
        public Image shotCooldownImage;

        [Header("Interaction")]
        public Text interactionPromptText;
    }
}
