/*
 * Declares a single parameterless void operation named Logout.
 */
namespace Talnoren
{
    public interface ILogoutBackend
    {
        void Logout();
    }
}
