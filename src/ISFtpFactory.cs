/*
 * Declares two ways to obtain an ISFtp: from explicit connection values or from defaults.
 */
namespace Talnoren
{
    public interface ISFtpFactory
    {
        ISFtp CreateSFtp(string __hostName, int __port, string __userName, string __password);
        ISFtp CreateDefaultSFtp();
    }
}
