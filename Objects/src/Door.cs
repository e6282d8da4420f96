/*
 * Lets the player win by interacting with the door once every package is collected. A caller sets
 * the starting count with UpdatePackageCount and subscribes each package; each Collected event
 * lowers the count, and Won fires only after it reaches zero.
 */
using InteractionSystem;
using PlayerAssembly;
using UnityEngine;

namespace Objects
{
    public class Door : MonoBehaviour, IInteractable
    {
        private int packagesLeft;
        private bool canBeOpened;

        public delegate void WonDelegate();
        public event WonDelegate Won;

        public void SubscribeToPackageEvent(Package package)
        {
            package.Collected += OnPackageCollected;
        }

        public void UpdatePackageCount(int total)
        {
            packagesLeft = total;
        }

        public void InteractedWith(PlayerInteraction i)
        {
            if (canBeOpened)
            {
                Won?.Invoke();
                Debug.Log("Opened");
                return;
            }
            
            Debug.Log("Closed");
        }

        private void OnPackageCollected()
        {
            packagesLeft--;

            // This is an exact zero check, so if the count was never set, the first collection
            // takes it from 0 to -1 and the door stays closed.
            if (packagesLeft == 0)
            {
                Debug.Log("The door can be opened!");
                canBeOpened = true;
            }
        }
    }
}
