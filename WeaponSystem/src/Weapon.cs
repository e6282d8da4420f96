using AI;
using UnityEngine;

namespace WeaponSystem
{
    /// <summary>
    /// A magazine of magSize rounds and at most one spare magazine. Each shot slows the enemy it hits.
    /// </summary>
    public class Weapon : MonoBehaviour
    {
        public delegate void UpdateAmmoDelegate(int currentAmmo, int magSize);
        public event UpdateAmmoDelegate onUpdateAmmo;

        public delegate void SecondaryMagUpdatedDelegate(bool secondaryMagPresent);
        public event SecondaryMagUpdatedDelegate onSecondaryMagUpdated;

        public delegate void ShotDelegate(Weapon weapon);
        public event ShotDelegate Shot;

        [SerializeField] private int magSize = 6;
        [SerializeField] private float range = 50f;
        public float shootingCooldown = 0.5f;
        [HideInInspector] public bool secondaryMagPresent;

        private int currentAmmo;
        private float nextShotTime;

        private void Awake()
        {
            currentAmmo = magSize;
        }

        private void Start()
        {
            // The HUD subscribed when the player spawned, so it shows the loaded magazine from the
            // start.
            onUpdateAmmo?.Invoke(currentAmmo, magSize);
            onSecondaryMagUpdated?.Invoke(secondaryMagPresent);
        }

        public void Shoot()
        {
            if (Time.time < nextShotTime) return;

            if (currentAmmo == 0)
            {
                // A shot on an empty magazine loads the spare instead, if one is carried.
                if (!secondaryMagPresent) return;
                currentAmmo = magSize;
                SetSecondaryMag(false);
                onUpdateAmmo?.Invoke(currentAmmo, magSize);
                return;
            }

            currentAmmo--;
            nextShotTime = Time.time + shootingCooldown;
            onUpdateAmmo?.Invoke(currentAmmo, magSize);
            Shot?.Invoke(this);

            Transform view = Camera.main.transform;
            if (Physics.Raycast(new Ray(view.position, view.forward), out RaycastHit hit, range))
            {
                EnemyAI enemy = hit.transform.GetComponent<EnemyAI>();
                if (enemy != null) enemy.Slow();
            }
        }

        public void AddAmmo()
        {
            SetSecondaryMag(true);
        }

        private void SetSecondaryMag(bool present)
        {
            secondaryMagPresent = present;
            onSecondaryMagUpdated?.Invoke(present);
        }
    }
}
