namespace HighlightPlus
{
    /// <summary>
    /// Defines how the occcluder will be used to test detection rays.
    /// </summary>
    public enum OccluderMode
    {
        /// <summary>
        /// Rays won't traverse the occluder, the occluder will register a hit when the ray hits its collider.
        /// </summary>
        BlocksSeeThrough,
        /// <summary>
        /// Rays will continue traversing the occluder until finding a potential target. Non matching objects will be ignored.
        /// </summary>
        TriggersSeeThrough
    }

}
