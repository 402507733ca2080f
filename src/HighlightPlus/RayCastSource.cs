namespace HighlightPlus
{
    /// <summary>
    /// Defines from where the ray will start.
    /// </summary>
    public enum RayCastSource
    {
        /// <summary>
        /// Rays start from the cursor position on screen.
        /// </summary>
        MousePosition,
        /// <summary>
        /// Rays start from the camera position.
        /// </summary>
        CameraDirection
    }

}
