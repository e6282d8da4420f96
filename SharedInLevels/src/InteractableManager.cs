/*
 * Hands the scene's package spawn points, ammo spawn points and exit door to the level manager,
 * which creates the pickups when the level starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Objects;


namespace SharedInLevels
{
    public class InteractableManager : MonoBehaviour
    {
        public List<Transform> packageSpawnPoints = new List<Transform>();
        public List<Transform> ammoSpawnPoints = new List<Transform>();
        private LevelManager levelManager;
        public Door exitPoint;
        private void Awake()
        {
            // Read in Awake, so LevelManager's Awake must already have set the static instance;
            // the order of Awake calls across objects depends on script execution order.
            levelManager = LevelManager.instance;
        }

        private void Start()
        {
            // Runs in Start, after every Awake, so the HUD manager that the packages subscribe to
            // already exists.
            levelManager.SpawnPackagesAndLinkToDoorAndHUD(packageSpawnPoints, exitPoint);
            levelManager.SpawnAmmos(ammoSpawnPoints);
        }
    }
}
