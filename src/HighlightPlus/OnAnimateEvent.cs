using UnityEngine;

namespace HighlightPlus
{
    /// <summary>
    /// Event raised before an effect is being animated, either in appear, highlighted animation or disappear.
    /// </summary>
    public delegate void OnAnimateEvent(ref Vector3 center, ref Quaternion rotation, ref Vector3 scale, float t);
}
