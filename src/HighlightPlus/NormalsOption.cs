namespace HighlightPlus
{
    /// <summary>
    /// Selects which normals extrude the outline; the index is serialized, so keep the order.
    /// </summary>
    public enum NormalsOption
    {
        /// <summary>
        /// Outline effect will use an smoother alternative normal based on an spherical projection of the mesh.
        /// </summary>
        Smooth,
        /// <summary>
        /// Outline will be extruded using object's normals.
        /// </summary>
        PreserveOriginal,
        /// <summary>
        /// Outline will be extruded based on a spherical normal (Normalized-Preserved).
        /// </summary>
        Reorient
    }
}
