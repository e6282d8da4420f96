using System.Collections;
using SharedInLevels;
using UnityEngine;
using UnityEngine.AI;


namespace AI {


#region *--------* INITIAL SETUP & VARIABLES *--------* #REGION

[RequireComponent(typeof(NavMeshAgent))]

public class EnemyAI : MonoBehaviour {

[HideInInspector] public NavMeshAgent agent;
[SerializeField] [MinAttribute(0)] private float catchDistance = 1f;
[SerializeField] [Range(0f, 1f)] private float slowFactor = 0.4f;
[SerializeField] [MinAttribute(0)] private float slowDuration = 3f;

private LevelManager levelManager;
private Transform target;
private float normalSpeed;
private int activeSlows;
private bool caughtPlayer;

#endregion *--------* INITIAL SETUP & VARIABLES *--------* #ENDREGION


#region *--------* UNITY EVENT FUNCTIONS *--------* #REGION

/// <summary>
/// Subscribes in Awake, before PlayerSpawnPoint's Start spawns the player.
/// </summary>
private void Awake()
{
   agent = GetComponent<NavMeshAgent>();
   normalSpeed = agent.speed;
   levelManager = LevelManager.instance;
   levelManager.onSpawn += OnPlayerSpawned;
}

/// <summary>
/// Catches the player once; the level ends there.
/// </summary>
private void Update()
{
   if (target == null || caughtPlayer) return;

   agent.SetDestination(target.position);
   if (agent.remainingDistance <= catchDistance)
   {
      caughtPlayer = true;
      levelManager.OnPlayerGotCaught();
   }
}

#endregion *--------* UNITY EVENT FUNCTIONS *--------* #ENDREGION


public void Slow() => StartCoroutine(SlowDown());

/// <summary>
/// Counted, so an earlier slow running out does not end a later one early.
/// </summary>
private IEnumerator SlowDown()
{
   activeSlows++;
   agent.speed = normalSpeed * slowFactor;
   yield return new WaitForSeconds(slowDuration);
   if (--activeSlows == 0) agent.speed = normalSpeed;
}

private void OnPlayerSpawned() { target = levelManager.GetPlayer().transform; }


} // class EnemyAI

} // namespace AI
