namespace HighlightPlus
{
    /// <summary>
    /// Defines the way the glow blends with back buffer.
    /// </summary>
    public enum GlowBlendMode
    {
        /// <summary>
        /// Simple additive mode.
        /// </summary>
        Additive,
        /// <summary>
        /// Renders glow using alpha blend mode (traditional transparent material rendering).
        /// </summary>
        AlphaBlending
    }

}
