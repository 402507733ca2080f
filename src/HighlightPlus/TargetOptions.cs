/*
 * Target selection options, implicitly numbered 0 (Children) through 5 (Scripting).
 */
namespace HighlightPlus
{
    public enum TargetOptions
    {
        Children,
        OnlyThisObject,
        RootToChildren,
        LayerInScene,
        LayerInChildren,
        Scripting,
    }
}
