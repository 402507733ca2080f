namespace HighlightPlus
{
    /// <summary>
    /// Always is 10, not 1; serialized values depend on these numbers.
    /// </summary>
    public enum OverlayMode
    {
        /// <summary>
        /// Effect object will be only active when the object is highlighted.
        /// </summary>
        WhenHighlighted,
        /// <summary>
        /// Effect object will be always in the scene, displayed or not according to occlusion and visibility settings.
        /// </summary>
        Always = 10
    }

}
