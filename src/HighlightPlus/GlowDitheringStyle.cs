namespace HighlightPlus
{
    /// <summary>
    /// Image dithering style.
    /// </summary>
    public enum GlowDitheringStyle
    {
        /// <summary>
        /// Checker style.
        /// </summary>
        Pattern,
        /// <summary>
        /// Random noise.
        /// </summary>
        Noise
    }

}
