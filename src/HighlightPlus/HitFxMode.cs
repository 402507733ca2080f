namespace HighlightPlus
{
    /// <summary>
    /// Defines how the hit effect should be rendered.
    /// </summary>
    public enum HitFxMode
    {
        /// <summary>
        /// Hitfx will be rendered as an overlay around the highlighted object.
        /// </summary>
        Overlay,

        /// <summary>
        /// Hitfx will be rendered as an inner glow.
        /// </summary>
        InnerGlow,

        /// <summary>
        /// Hitfx will be rendered only in intersecting pixels overlapping the highlighted object.
        /// </summary>
        LocalHit
    }
}
