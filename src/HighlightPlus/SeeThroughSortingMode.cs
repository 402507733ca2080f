namespace HighlightPlus
{
    /// <summary>
    /// Decides which renderer shows in front in the see-through pass; Default uses sortingOrder,
    /// and the other two scan every material in the scene.
    /// </summary>
    public enum SeeThroughSortingMode
    {
        /// <summary>
        /// Checks renderers in the scene and draws the outline to make renderers with lower Renderer.sortingOrder appear in front of those with higher order.
        /// </summary>
        Default,
        /// <summary>
        /// Analyzes all materials of renderers in the scene, grouping and ordering them. Materials with lower material.renderQueue will appear in front of those with higher material.renderQueue.
        /// </summary>
        SortByMaterialsRenderQueue,
        /// <summary>
        /// Inverts the material.renderQueue order. Materials with higher material.renderQueue will be rendered in front.
        /// </summary>
        SortByMaterialsRenderQueueInverted
    }

}
