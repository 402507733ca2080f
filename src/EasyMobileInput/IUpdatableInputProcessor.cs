/*
 * Contract with one parameterless Update method that each implementer must provide.
 */
namespace EasyMobileInput
{
    public interface IUpdatableInputProcessor
    {
        void Update();
    }
}
