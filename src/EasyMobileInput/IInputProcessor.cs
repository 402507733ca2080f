/*
 * Contract for processing struct inputs: feed values, transform them, read the current output.
 */
using System;

namespace EasyMobileInput
{
    public interface IInputProcessor<T> where T : struct, IEquatable<T>
    {
        T CurrentOutput { get; }
        void FeedInput(T input);
        T TransformInput(T input);
    }

}
