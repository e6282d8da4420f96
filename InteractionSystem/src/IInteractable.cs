/*
 * Contract letting objects respond when a PlayerInteraction acts on them.
 */
namespace InteractionSystem
{
    public interface IInteractable
    {
        void InteractedWith(PlayerInteraction interactedFrom);
    }
}
