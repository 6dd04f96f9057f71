/*
 * Declares one parameterless void operation, so it can return results only through side effects.
 */
namespace Talnoren
{
    public interface IInformationBackend
    {
        void UpdateInformation();
    }
}
