/*
 * Creates NativeSftp instances from given connection settings or from the program-wide defaults.
 * Only the default path sets a buffer size; CreateSFtp leaves it at zero.
 */
namespace Talnoren
{
	class NativeSftpFactory : ISFtpFactory
	{
		public NativeSftpFactory()
		{
		}

		public ISFtp CreateSFtp(string __hostName, int __port, string __userName, string __password)
		{
			ISFtp _sftp = new NativeSftp();
			_sftp.SetHostName(__hostName);
			_sftp.SetPort(__port);
			_sftp.SetUserName(__userName);
			_sftp.SetPassword(__password);
			return _sftp;
		}

		public ISFtp CreateDefaultSFtp()
		{
			ISFtp _sftp = CreateSFtp(GlobalVariable.DefaultSftpHostName, GlobalVariable.DefaultSftpPort,
					GlobalVariable.DefaultSftpUserName, GlobalVariable.DefaultSftpPassword);
			
			_sftp.SetBufferSize(GlobalVariable.DefaultSftpBufferSize);

			return _sftp;
		}
	}
}
