namespace HighlightPlus
{
    /// <summary>
    /// Defines the color rendering mode for the outline and fill features.
    /// </summary>
    public enum ColorStyle
    {
        /// <summary>
        /// Defines a plain color.
        /// </summary>
        SingleColor,
        /// <summary>
        /// Uses a "rainbow" effect color. The colors are separated according to the style selected for colors' blend.
        /// </summary>
        Gradient
    }
}
