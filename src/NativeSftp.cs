/*
 * Uploads local files over SFTP through one SSH.NET client, built on demand from the host, port,
 * user and password given to the setters. Connect creates the client on its first call and
 * attaches the host-key check. UploadFile streams a file while uploadStatus records the bytes
 * sent. The open file stream is shared between those two, so the progress callback can close it
 * when cancellation is requested. CreateRemoteDirectoryIfNotExist uses the client as it stands and
 * does not connect it.
 */
using System;
using System.Threading;
using Renci.SshNet;
using Renci.SshNet.Common;
using Microsoft.Win32;
using System.IO;

namespace Talnoren
{
    class NativeSftp : ISFtp
    {

        private string hostname;
        private int port;
        private string userName;
        private string password;
        /// <summary>
        /// Zero until SetBufferSize is called; UploadFile decides when it is passed to the client.
        /// </summary>
        private uint bufferSize = 0;

        /// <summary>
        /// Default token, which never reports cancellation, until SetCancellationToken is called.
        /// </summary>
        private CancellationToken cancellationToken;

        //Progress informations
        private string currentHandle;
        private string currentFileName;
        private UInt64 currentFileSize;
        /// <summary>
        /// Last byte count from the upload callback, updated only while no cancellation is
        /// requested; UploadFile reads it to log the final percentage.
        /// </summary>
        private UInt64 currentUploadedBytes;

        /// <summary>
        /// Stream of the file being uploaded, shared with uploadStatus so the progress callback can
        /// close it; null before and between uploads.
        /// </summary>
        private FileStream fileStream; 

        private SftpClient sftp;
        private ConnectionInfo connectionInfo;

        public NativeSftp()
        {
        }

        public void SetHostName(string __hostName)
        {
            hostname = __hostName;
        }

        public void SetPort(int __port)
        {
            port = __port;
        }

        public void SetUserName(string __userName)
        {
            userName = __userName;
        }

        public void SetPassword(string __password)
        {
            password = __password;
        }

        public void SetBufferSize(uint __size)
        {
            bufferSize = __size;
        }

        public void CreateRemoteDirectoryIfNotExist(string __remotePath)
        {
            using (var log = new BracketLog("Talnoren::NativeSftp::CreateRemoteDirectoryIfNotExist"))
            {
                string _curRemotePath;
                // Builds each prefix in turn and creates only the missing ones: "a/b/c" or
                // "/a/b/c" checks "/a", then "/a/b", then "/a/b/c". Empty segments from doubled or
                // trailing slashes are dropped, so "" or "/" does nothing. The client must already
                // be connected.
                string[] _dirTree = __remotePath.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                _curRemotePath = "";
                for (int _index = 0; _index < _dirTree.Length; _index++)
                {
                    string _dirToCreate = _dirTree[_index];

                    _curRemotePath += "/" + _dirToCreate;
                    var _remoteDirectoryExists = sftp.Exists(_curRemotePath);
                    if (_remoteDirectoryExists == false)
                    {
                        Util.WriteLog("Creating remote directory path : " + _curRemotePath, "CreateRemoteDirectoryIfNotExist");
                        sftp.CreateDirectory(_curRemotePath);
                    }
                }
            }
        }

        public void UploadFile(string __filePath, string __remoteFilePath)
        {
            using (var log = new BracketLog("Talnoren::NativeSftp::UploadFile"))
            {
                // Reconnects a client that exists but has dropped; only Connect creates the
                // client.
                if (sftp != null && !sftp.IsConnected)
                    this.Connect();

                currentFileName = Path.GetFileName(__filePath);
                Util.WriteLog(__filePath, "Local file to upload");
                Util.WriteLog("Upload started to " + __remoteFilePath, currentFileName);
                try
                {
                    var _fileToUploadInfo = new FileInfo(__filePath);
                    currentFileSize = (UInt64)_fileToUploadInfo.Length;
                    fileStream = System.IO.File.OpenRead(__filePath);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Thrown after the stream is opened, so the catch and finally below still
                        // run and close it.
                        throw new Exception("Cancellation Requested");
                    }
                    // The client's buffer size changes only for files larger than bufferSize;
                    // smaller files keep the size the client already has.
                    if (currentFileSize > bufferSize)
                    {
                        sftp.BufferSize = bufferSize;
                    }
                    this.sftp.UploadFile(fileStream, __remoteFilePath, uploadStatus);
                    fileStream.Close();
                }
                catch (System.Exception)
                {
                    Util.WriteLog("Upload Failed", currentFileName);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        Util.WriteLog("Cancellation Requested", "UploadFile");
                    }
                    throw;
                }
                finally
                {
                    Util.WriteLog("Upload at " + Util.FormatDecimal(currentUploadedBytes * 100d / currentFileSize) + " %", currentFileName);
                    // Closed also when the upload failed or was cancelled before it started, then
                    // cleared so a later progress callback has no stream to close.
                    if (fileStream != null)
                        fileStream.Close();
                    fileStream = null;
                }
                Util.WriteLog("Upload finished to " + __remoteFilePath, currentFileName);

            }
        }

        public void SetCancellationToken(CancellationToken __cToken)
        {
            cancellationToken = __cToken;
        }


        public void Connect()
        {
            using (var log = new BracketLog("Talnoren::NativeSftp::Connect"))
            {
                if (sftp == null)
                {
                    // Connection settings are read only here, when the client is first made, so
                    // setters called after the first Connect do not change it. The host-key
                    // handler is attached once, together with the client.
                    sftp = new SftpClient(hostname, port, userName, password);
                    sftp.HostKeyReceived += checkHostKey;
                }
                if (sftp.IsConnected)
                    return;
                sftp.Connect();
            }
        }

        public void Disconnect()
        {
            using (var log = new BracketLog("Talnoren::NativeSftp::Disconnect"))
            {
                if (sftp == null)
                    return;
                sftp.Disconnect();
            }
        }

        /// <summary>
        /// Trusts the server only with the host key it showed at its first connection, kept in the
        /// user's registry.
        /// </summary>
        void checkHostKey(object __sender, HostKeyEventArgs __e)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GlobalVariable.SubKeyRegistry + "\\SftpHostKeys"))
            {
                // Keys are stored as Base64 under a "host:port" value name, so the same host on
                // another port gets its own entry.
                string server = hostname + ":" + port;
                string received = Convert.ToBase64String(__e.HostKey);
                if (key.GetValue(server) == null)
                    key.SetValue(server, received);
                // A key saved at an earlier connection is compared as a string, and any different
                // key sets CanTrust to false.
                __e.CanTrust = received.Equals(key.GetValue(server));
            }
        }

        void uploadStatus(ulong __bytes)
        {

            if (cancellationToken.IsCancellationRequested)
            {
                // Closing the stream makes the upload's next read from it fail, so the transfer
                // ends with an exception that UploadFile logs and rethrows.
                if (fileStream != null)
                    fileStream.Close();
            }
            else
                currentUploadedBytes = __bytes;
        }
    }
}
