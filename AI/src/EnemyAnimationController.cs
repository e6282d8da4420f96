/*
 * Each frame, copies the speed of the enemy's navigation agent into an Animator float parameter,
 * damped over a short time so the animation blend changes smoothly. The parameter's hash is
 * computed on first use and cached.
 */
using UnityEngine;


namespace AI {


#region *--------* INITIAL SETUP & VARIABLES *--------* #REGION

[RequireComponent(typeof(Animator))]

public class EnemyAnimationController : MonoBehaviour {

[SerializeField] private EnemyAI      enemyAI;
[SerializeField] private string       moveSpeedFloatParamName = "Move Speed";
/// <summary>
/// Damp time in seconds passed to SetFloat; zero makes the parameter jump straight to the agent
/// speed.
/// </summary>
[SerializeField] [MinAttribute(0)] private float moveSpeedReachTime = 0.025f;

private Animator animator;
/// <summary>
/// Null until first read; afterwards the cached hash is reused, so renaming the parameter later has
/// no effect.
/// </summary>
private int? _moveSpeedFloatParam;
private int moveSpeedFloatParam
{
   get
   {
      if (!_moveSpeedFloatParam.HasValue)
      {
        _moveSpeedFloatParam = Animator.StringToHash(moveSpeedFloatParamName);
      }

      return _moveSpeedFloatParam.Value;
   }
}

#endregion *--------* INITIAL SETUP & VARIABLES *--------* #ENDREGION


#region *--------* UNITY EVENT FUNCTIONS *--------* #REGION

private void Awake() { animator = GetComponent<Animator>(); }

/// <summary>
/// Relies on Awake having set animator and on enemyAI being assigned in the inspector.
/// </summary>
private void Update() =>
   animator.SetFloat(moveSpeedFloatParam, enemyAI.agent.speed, moveSpeedReachTime, Time.deltaTime);

#endregion *--------* UNITY EVENT FUNCTIONS *--------* #ENDREGION


} // class EnemyAnimationController

} // namespace AI
