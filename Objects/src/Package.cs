/*
 * When the player interacts with a package, it fires Collected, plays its pickup sound, fires
 * PackageSpawned and then destroys its own object.
 */
using InteractionSystem;
using UnityEngine;

namespace Objects
{
    public class Package : MonoBehaviour, IInteractable
    {
        public delegate void CollectedDelegate();
        public event CollectedDelegate Collected;

        public delegate void PackageSpawnedDelegate();
        public event PackageSpawnedDelegate PackageSpawned;

        [Header("Audio")]
        public UnityEngine.Audio.AudioMixerGroup audioMixerGroup;
        public AudioClip pickupSound;
        public float pickupVolume = 1;
        
        public void InteractedWith(PlayerInteraction i)
        {
            // Listeners such as a door's package count run here, before the object is destroyed
            // within the same interaction.
            Collected?.Invoke();

            AudioManager.instance.PlaySound2D(pickupSound, audioMixerGroup, pickupVolume);

            PackageSpawned?.Invoke();
            
            Destroy(gameObject);
        }
    }
}
