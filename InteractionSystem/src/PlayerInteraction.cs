/*
 * Each frame, casts a ray forward from a transform (the main camera unless one is set) and
 * remembers the IInteractable on the nearest object hit within range. Interact then calls that
 * remembered target.
 */
using UnityEngine;

namespace InteractionSystem
{
public class PlayerInteraction : MonoBehaviour
{
    [SerializeField]
    private LayerMask hitLayers = -1;

    [SerializeField]
    [Tooltip("The maximum distance at which the player can interact with something")]
    private float interactionDistance = 3f;
    private Transform _rayCastTransform;
    private IInteractable _hitInteractable;

    public IInteractable CurrentInteractable => _hitInteractable;
    public Transform InteractionRayCastTransform {
        get
        {
            // Falls back to the main camera on first access when none was assigned.
            if(_rayCastTransform == null)
            {
                _rayCastTransform = Camera.main.transform;
                return _rayCastTransform;
            }
            return _rayCastTransform;
        } 
        set 
        {
            _rayCastTransform = value;
        }
    }
    void Update()
    {
        LookForInteractable();
    }
    public void Interact()
    {
        if(_hitInteractable != null)
        {
            _hitInteractable.InteractedWith(this);
        }
    }
    void LookForInteractable()
    {
        Ray ray = new Ray(InteractionRayCastTransform.position, InteractionRayCastTransform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, interactionDistance, hitLayers))
        {
            // Null when the hit object carries no IInteractable, so Interact then does nothing.
            _hitInteractable = hit.transform.gameObject.GetComponent<IInteractable>();
        }
        else
        {
            _hitInteractable = null;
        }
    }

}

}
