namespace HighlightPlus
{
    /// <summary>
    /// Defines where the outline will be drawn.
    /// </summary>
    public enum ContourStyle
    {
        /// <summary>
        /// Outline is drawn according to the visible (viewer facing) model faces.
        /// </summary>
        AroundVisibleParts,
        /// <summary>
        /// Outline is drawn around the object.
        /// </summary>
        AroundObjectShape
    }

}
