using UnityEngine;

namespace OculusSampleFramework
{
    /// <summary>
    /// Implemented by a tool's visual; SetFocusedInteractable passes in the interactable the tool
    /// now targets.
    /// </summary>
    public interface InteractableToolView
    {
        InteractableTool InteractableTool { get; }
        void SetFocusedInteractable(Interactable interactable);
        bool EnableState { get; set; }
        bool ToolActivateState { get; set; }
    }

    // Interface applied to colliders that communicates the colliders relation to an interactable
    public interface ColliderZone
    {
        // Generic collider interface functions
        Collider Collider { get; }

        // Custom reference to easily find parent interactables.
        Interactable ParentInteractable { get; }

        // Only used for debug messages
        InteractableCollisionDepth CollisionDepth { get; }
    }
}
