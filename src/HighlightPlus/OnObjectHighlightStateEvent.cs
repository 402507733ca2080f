/*
 * Delegate taking a GameObject and a bool state, and returning a bool.
 */
namespace HighlightPlus
{
    public delegate bool OnObjectHighlightStateEvent(UnityEngine.GameObject obj, bool state);
}
