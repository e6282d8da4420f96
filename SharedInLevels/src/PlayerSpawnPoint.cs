/*
 * On Start, records this transform as the level's player spawn point and spawns the player there.
 */
using UnityEngine;

namespace SharedInLevels
{
    public class PlayerSpawnPoint : SpawnPoint
    {
        private void Start()
        {
            levelManager.playerSpawnPoint = transform;
            levelManager.SpawnPlayer();
        }
    }
}
