namespace HighlightPlus
{
    /// <summary>
    /// Exterior edges only, or every edge; the index is serialized.
    /// </summary>
    public enum OutlineEdgeMode
    {
        /// <summary>
        /// Outline will be only drawn on exterior edges.
        /// </summary>
        Exterior,
        /// <summary>
        /// Outline will be drawn on any edge, even if it's facing towards the camera.
        /// </summary>
        Any
    }
}
