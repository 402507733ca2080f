namespace HighlightPlus
{
    /// <summary>
    /// Outline quality option.
    /// </summary>
    public enum BlurMethod
    {
        /// <summary>
        /// Uses gaussian filter, linear option.
        /// </summary>
        Gaussian,

        /// <summary>
        /// Uses optimized gaussian filter, wider edge blurs but better general performance.
        /// </summary>
        Kawase
    }

}
