namespace HighlightPlus
{
    /// <summary>
    /// Controls when the see-through overlay renders; AlwaysWhenOccluded ignores highlight state.
    /// </summary>
    public enum SeeThroughMode
    {
        /// <summary>
        /// Renderers and passes will be rendered to see through only if the parent highlighted effect is not occluded.
        /// </summary>
        WhenHighlighted,
        /// <summary>
        /// Renderers and passes will be always rendered within their see through overlay.
        /// </summary>
        AlwaysWhenOccluded,
        /// <summary>
        /// Renderers and passes won't render within their see through overlay.
        /// </summary>
        Never
    }
}
