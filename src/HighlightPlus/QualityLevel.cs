/*
 * Quality levels numbered in declaration order, so Medium is 3, after Highest.
 */
namespace HighlightPlus
{
    public enum QualityLevel
    {
        Fastest,
        High,
        Highest,
        Medium,
    }
}
