namespace HighlightPlus
{
    /// <summary>
    /// Defines the way the inner glow eff4ect blends with renderer.
    /// </summary>
    public enum InnerGlowBlendMode
    {
        /// <summary>
        /// Simple additive mode.
        /// </summary>
        Additive,
        /// <summary>
        /// Renders the inner glow using alpha blend mode (traditional transparent material rendering).
        /// </summary>
        AlphaBlending
    }

}
