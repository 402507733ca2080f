namespace HighlightPlus
{
    /// <summary>
    /// Selects how pointer focus is detected: pointer events, a raycast or an added collider.
    /// </summary>
    public enum TriggerMode
    {
        /// <summary>
        /// Uses OnPointerXXX events.
        /// </summary>
        ColliderEventsOnlyOnThisObject,
        /// <summary>
        /// Performs a raycast hit test
        /// </summary>
        RaycastOnThisObjectAndChildren,
        /// <summary>
        /// a new collider is added to detect focus when the pointer overs a particular area (eg. a model or parts of a model)
        /// </summary>
        Volume
    }

}
