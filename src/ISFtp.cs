/*
 * Declares a client contract whose connection values are set through setters before Connect,
 * directory creation, file upload and Disconnect are called; the interface itself enforces no call
 * order.
 */
namespace Talnoren
{
    using System.Threading;

    public interface ISFtp
    {
        void SetHostName(string __hostName);
        void SetPort(int __port);
        void SetUserName(string __userName);
        void SetPassword(string __password);
        /// <summary>
        /// The buffer size is unsigned, so negative sizes cannot be passed.
        /// </summary>
        void SetBufferSize(uint __size);
        void SetCancellationToken(CancellationToken __cToken);

        void CreateRemoteDirectoryIfNotExist(string __remotePath);
        void UploadFile(string __filePath, string __remoteFilePath);

        void Connect();
        void Disconnect();
    }
}
