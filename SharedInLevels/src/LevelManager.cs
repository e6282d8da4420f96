/*
 * Builds a level's runtime objects and decides how the level ends. Awake publishes a static
 * instance and creates the input, controller, pause menu, UI, HUD and end-screen objects from
 * prefabs, and Start wires them to each other. Spawn points and InteractableManager then call in
 * to place the player, packages and ammo, linking each to the HUD manager, the exit door or the
 * player controller. A loss (caught, or timer run out) and a win both go through GameEnd, which
 * freezes time, hides the HUD and turns off player controls before the matching end screen is
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using HUDSystem;
using PlayerAssembly;
using InputAssembly;
using Flow;
using Objects;

namespace SharedInLevels
{
    public class LevelManager : MonoBehaviour
    {
        [SerializeField] private Player playerPrefab;
        private Player playerInstance;
        private Transform _playerSpawnPoint;
        [SerializeField] private PlayerController playerController;
        private PlayerController playerControllerInstance;
        [SerializeField] private InputManager inputManagerPrefab;
        private InputManager inputManagerInstance;
        [SerializeField] private FirstPersonCamera firstPersonCameraPrefab;
        private FirstPersonCamera firstPersonCameraInstance;
        /// <summary>
        /// Set in Awake with no check for an existing value, so the last LevelManager to wake is
        /// the one other components find.
        /// </summary>
        public static LevelManager instance;

        [SerializeField] private UIController uiControllerPrefab;
        private UIController uiControllerInstance;
        [SerializeField] private PauseMenuManager pauseMenuPrefab;
        private PauseMenuManager pauseMenuInstance;
        [SerializeField] private HUD hudPrefab;
        [HideInInspector] public HUD hudInstance;
        [SerializeField] private HUDManager hudManagerPrefab;
        private HUDManager hudManagerInstance;
        [SerializeField] private WinningScreenManager winningScreenManagerPrefab;
        private WinningScreenManager winningScreenManagerInstance;
        [SerializeField] private LosingScreenManager losingScreenManagerPrefab;
        private LosingScreenManager losingScreenManagerInstance;

        [SerializeField] private Package packagePrefab;
        /// <summary>
        /// Filled only by SpawnPackage; the batch spawn used by InteractableManager does not add to
        /// it.
        /// </summary>
        private List<Package> packageInstances = new List<Package>();
        [SerializeField] private Ammo ammoPrefab;
        private List<Ammo> ammoInstances;

        public delegate void SpawnEvent();
        /// <summary>
        /// Raised at the end of SpawnPlayer, after the player, camera and controller are linked.
        /// </summary>
        public event SpawnEvent onSpawn;

        private StartScene startScene;

        public Transform playerSpawnPoint { get => _playerSpawnPoint; set => _playerSpawnPoint = value; }

        public InputManager inputProperty { get => inputManagerInstance; }
        public PauseMenuManager pauseProperty { get => pauseMenuInstance; }
        private void Awake()
        {
            // Assigned before anything else so that other objects' Awake calls that run afterwards
            // can read it.
            instance = this;
            inputManagerInstance = Instantiate(inputManagerPrefab);

            playerControllerInstance = Instantiate(playerController);
            pauseMenuInstance = Instantiate(pauseMenuPrefab);
            uiControllerInstance = Instantiate(uiControllerPrefab);
            hudInstance = Instantiate(hudPrefab);
            hudManagerInstance = Instantiate(hudManagerPrefab);
            winningScreenManagerInstance = Instantiate(winningScreenManagerPrefab);
            losingScreenManagerInstance = Instantiate(losingScreenManagerPrefab);
            // Read from this same GameObject; SpawnPackage subscribes its package voice lines to
            // each new package.
            startScene = GetComponent<StartScene>();
        }

        private void Start()
        {
            // Linking waits for Start because every instance it uses is only created in Awake.
            uiControllerInstance.LinkToPauseMenu(pauseMenuInstance, inputManagerInstance);

            hudManagerInstance.LinkToHUD(hudInstance);

            // A timer that runs out ends the level as a loss, with the timer as its reason.
            hudManagerInstance.TimerRanOff += OnTimerRanOff;
            losingScreenManagerInstance.LinkToInput(inputManagerInstance);
            winningScreenManagerInstance.LinkToInput(inputManagerInstance);
        }

        public void SpawnPlayer()
        {
            // playerSpawnPoint must be set first; PlayerSpawnPoint sets it just before calling
            // this method.
            playerInstance = Instantiate(playerPrefab, playerSpawnPoint.position, playerSpawnPoint.rotation);
            // The camera is parented to the player's cameraOffset transform, so it moves with the
            // player.
            firstPersonCameraInstance = Instantiate(firstPersonCameraPrefab, playerInstance.cameraOffset.position, playerInstance.transform.rotation, playerInstance.cameraOffset);
            // The camera takes its CameraSettings component from the pause menu instance.
            firstPersonCameraInstance.cameraSettings = pauseMenuInstance.GetComponent<CameraSettings>();
            hudManagerInstance.SubscribeToWeaponEvent(playerInstance.weapon);
            hudManagerInstance.PlayerInteractionRef = playerInstance.GetComponent<InteractionSystem.PlayerInteraction>();

            playerControllerInstance.LinkToPlayer(playerInstance, inputManagerInstance, firstPersonCameraInstance);

            // Invoked only if some listener has subscribed.
            onSpawn?.Invoke();
        }

        public void SpawnPackage(Transform spawnPoint)
        {
            Package packageInstance = Instantiate(packagePrefab, spawnPoint.position, spawnPoint.rotation);
            packageInstances.Add(packageInstance);
            // Each time this package raises PackageSpawned, StartScene plays its next package
            // voice line.
            packageInstance.PackageSpawned += startScene.PlayAudioPackage;
        }

        /// <summary>
        /// Each package is linked to both the HUD manager and the door, and then both receive the
        /// total count. For example, three spawn points give each of them a count of 3, while an
        /// empty list spawns nothing and passes 0.
        /// </summary>
        public void SpawnPackagesAndLinkToDoorAndHUD(List<Transform> packageSpawnPoints, Door exitPoint)
        {
            for (int i = 0; i < packageSpawnPoints.Count; i++)
            {
                Package packageInstance = Instantiate(packagePrefab, packageSpawnPoints[i].position, packageSpawnPoints[i].rotation);
                hudManagerInstance.SubscribeToPackageEvent(packageInstance);
                exitPoint.SubscribeToPackageEvent(packageInstance);
            }


            hudManagerInstance.UpdatePackageCount(packageSpawnPoints.Count);
            // OnPlayerWon is subscribed only here, so the door's Won event is the route to the
            // winning screen.
            exitPoint.Won += OnPlayerWon;
            exitPoint.UpdatePackageCount(packageSpawnPoints.Count);
        }

        public void SpawnAmmos(List<Transform> ammoSpawnPoints)
        {
            for (int i = 0; i < ammoSpawnPoints.Count; i++)
            {
                // Each point gets one ammo pickup at its position and rotation.
                Instantiate(ammoPrefab, ammoSpawnPoints[i].position, ammoSpawnPoints[i].rotation);
            }
        }

        public Player GetPlayer() { return playerInstance; }

        /// <summary>
        /// Public entry point for the caught case; it passes false as the loss reason, while the
        /// timer path passes true.
        /// </summary>
        public void OnPlayerGotCaught()
        {
            OnPlayerLost();
            losingScreenManagerInstance.UpdateLossReason(false);
        }

        private void OnTimerRanOff()
        {
            OnPlayerLost();
            losingScreenManagerInstance.UpdateLossReason(true);
        }
        private void OnPlayerLost()
        {
            // GameEnd runs before the screen is shown, so time is already frozen when the screen
            // appears.
            GameEnd();
            losingScreenManagerInstance.gameObject.SetActive(true);
        }

        private void OnPlayerWon()
        {
            GameEnd();
            winningScreenManagerInstance.gameObject.SetActive(true);
        }
        private void GameEnd()
        {
            // A timeScale of 0 stops scaled time, so physics and WaitForSeconds coroutines halt
            // while the end screen is up.
            Time.timeScale = 0f;
            hudInstance.gameObject.SetActive(false);
            // Clears the same playerControls flag that StartScene uses to block and restore
            // movement.
            inputManagerInstance.playerControls = false;
        }
    }
}
