namespace HighlightPlus
{
    /// <summary>
    /// Selects which space the UV texture coordinates refer to. 
    /// </summary>
    [System.Serializable]
    public enum TextureUVSpace
    {
        /// <summary>
        /// Triplanar is 0, so an unset field defaults to it.
        /// </summary>
        Triplanar,
        /// <summary>
        /// UV coordinates are bound to object space.
        /// </summary>
        ObjectSpace,
        ScreenSpace,
    }

}
