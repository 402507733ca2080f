/*
 * Icon animation choice: None (0) or VerticalBounce, given the explicit value 10.
 */
namespace HighlightPlus
{
    public enum IconAnimationOption
    {
        None = 0,
        VerticalBounce = 10
    }


}
