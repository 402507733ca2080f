using UnityEngine;

namespace HighlightPlus
{
    /// <summary>
    /// Event raised when a new object is selected or deselected.
    /// </summary>
    public delegate bool OnObjectSelectionEvent(GameObject obj);
}
