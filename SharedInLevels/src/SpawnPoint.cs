/*
 * Base class for spawn markers; it caches the level manager singleton in Awake for use by
 * subclasses.
 */
using UnityEngine;

namespace SharedInLevels
{
    public class SpawnPoint : MonoBehaviour
    {
        protected LevelManager levelManager;

        private void Awake()
        {
            levelManager = LevelManager.instance;
        }
    }
}
