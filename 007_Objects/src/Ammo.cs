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

            // Sound plays before Destroy so it is not cut off with this object.
            AudioManager.instance.PlaySoundClip3D(pickupSound, transform, audioMixerGroup, pickupVolume, 1, 5);
            Destroy(gameObject);
        }
    }
}
