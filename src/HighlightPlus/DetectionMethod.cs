namespace HighlightPlus
{
    /// <summary>
    /// How the object will be detected (click, touch or stare).
    /// </summary>
    public enum DetectionMethod
    {
        /// <summary>
        /// Uses fast stencil hit detection.
        /// </summary>
        Stencil,
        /// <summary>
        /// Uses accurate but slower Unity raycast detection.
        /// </summary>
        RayCast
    }

}
