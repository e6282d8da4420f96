using InteractionSystem;
using UnityEngine;
using WeaponSystem;

namespace Objects
{
    /// <summary>
    /// Pickup that refills the interacting player's weapon once, then removes itself.
    /// </summary>
    public class Ammo : MonoBehaviour, IInteractable
    {
        private Weapon weapon;

        public UnityEngine.Audio.AudioMixerGroup audioMixerGroup;
        public AudioClip pickupSound;
        public float pickupVolume = 1;

        public void InteractedWith(PlayerInteraction interactedFrom)
        {
            weapon = interactedFrom.gameObject.GetComponent<PlayerAssembly.Player>().weapon;
            // A carried spare magazine blocks the pickup, so the object stays for later.
            if (weapon.secondaryMagPresent) return;
            
            weapon.AddAmmo();

            // Played without a parent, so the sound is not cut off when this object is destroyed.
            AudioManager.instance.PlaySound2D(pickupSound, audioMixerGroup, pickupVolume);
            Destroy(gameObject);
        }
    }
}
