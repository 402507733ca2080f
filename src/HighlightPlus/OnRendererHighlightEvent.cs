/*
 * Delegate that receives a Renderer and returns a bool result.
 */
using UnityEngine;

namespace HighlightPlus
{
    public delegate bool OnRendererHighlightEvent(Renderer renderer);
}
