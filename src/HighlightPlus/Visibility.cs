namespace HighlightPlus
{
    /// <summary>
    /// Normal is 0 and is the default for an unset field.
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Occluded by regular objects
        /// </summary>
        Normal,
        /// <summary>
        /// Drawn on top of regular objects
        /// </summary>
        AlwaysOnTop,
        /// <summary>
        /// Drawing only when object is occluded, thus creating a ghosting effect.
        /// </summary>
        OnlyWhenOccluded
    }

}
