namespace EasyTransition
{
    //enum to determine which mode the blend when tinting (multiply / addition)
    public enum ColorTintMode
    {
        /// <summary>
        /// Explicit values keep stored settings the same if members are reordered.
        /// </summary>
        Multiply = 0,
        Add = 1
    }
}
