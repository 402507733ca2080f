namespace HighlightPlus
{
    /// <summary>
    /// Serialized fields store the index, so new modes belong at the end.
    /// </summary>
    public enum MaskMode
    {
        /// <summary>
        /// Fast mode than uses the stencil buffer.
        /// </summary>
        Stencil,
        /// <summary>
        /// Enables support for alpha cutout mask (note: this will disable stencil optimizations).
        /// </summary>
        IgnoreMask,
        /// <summary>
        /// Similar to "Stencil" mode but also enables support for alpha cutout masks.
        /// </summary>
        StencilAndCutout
    }

}
