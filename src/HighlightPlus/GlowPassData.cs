namespace HighlightPlus
{

    /// <summary>
    /// Serializable so passes can be edited in the Inspector; an offset of 0.5 spreads glow over
    /// half the screen height.
    /// </summary>
    [System.Serializable]
    public struct GlowPassData
    {
        /// <summary>
        /// Defines how much the glow will be expanded on the image space. This is expressed as a percentage, where 0.5 corresponds to 50% of screen height.
        /// </summary>
        public float offset;
        /// <summary>
        /// The alpha value to apply to this glow pass.
        /// </summary>
        public float alpha;
        /// <summary>
        /// The color of this glow pass.
        /// </summary>
        public UnityEngine.Color color;
    }
}
