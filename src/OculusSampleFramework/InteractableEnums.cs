using System;

namespace OculusSampleFramework
{
    public enum EUiDisplayType
    {
        EUDT_WorldGeoQuad, // Default behavior for most geo situations
        EUDT_OverlayQuad, // Uniform display on the canvas, as an overlay, and geo can't modify it.
        EUDT_None,
        /// <summary>
        /// Count sentinel that must stay last; it equals 3, with None counted.
        /// </summary>
        EUDT_MaxDislayTypes // Total number of display types. Use for enumeration and range checks.
    }

    [Flags]
    public enum InteractableToolTags
    {
        None = 0,
        /// <summary>
        /// Poke is 1 &lt;&lt; 2 (4), leaving bit 1 unused; All sets every bit (-1), so it matches
        /// any tag.
        /// </summary>
        Ray = 1 << 0,
        Poke = 1 << 2,
        All = ~0,
    }

    // Currently we only support direct manipulation states, but indirect instrumentation will go here.
    public enum InteractableState
    {
        /// <summary>
        /// Order mirrors InteractableCollisionDepth, rising with closeness to the object.
        /// </summary>
        Default,
        ProximityState, // Close to the object, comparable to hover.
        ContactState, // touching the object
        ActionState // Currently selected
    }

    public enum InteractionType
    {
        Enter,
        Stay,
        Exit
    }

    public enum InteractableCollisionDepth
    {
        /// <summary>
        /// Values rise with depth, from no collision up to the action collider.
        /// </summary>
        None, // No collision
        Proximity, // Within proximity collider
        Contact, // Within contact collider
        Action // Within action collider (Poke interaction into object)
    }

    public enum ToolInputState
    {
        Inactive, // No action is being interacted.
        /// <summary>
        /// Down and Up mark the start and the release of an action; DownStay covers the frames
        /// between.
        /// </summary>
        PrimaryInputDown, // Tool has just started an action
        PrimaryInputDownStay,// Tool is remains down sending position data
        PrimaryInputUp // Tool has just released action
    }
}
