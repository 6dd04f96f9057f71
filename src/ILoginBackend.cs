/*
 * Declares void operations that return nothing, so outcomes surface only through side effects.
 */
namespace Talnoren
{
    public interface ILoginBackend
    {
        void Register();
        void Help();
        void ForgetPassword(string __password);
        void LoginWith(string __username, string __password);
    }
}
