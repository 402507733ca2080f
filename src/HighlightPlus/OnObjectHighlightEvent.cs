using UnityEngine;

namespace HighlightPlus
{
    /// <summary>
    /// Event raised when a new object is highlighted/selected or deselected.
    /// </summary>
    public delegate bool OnObjectHighlightEvent(GameObject obj);
}
