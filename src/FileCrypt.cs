/*
 * Encrypts a file by running an external openssl program with AES-256-CBC and MD5 key derivation.
 * The caller sets the static OpensslFilePath, then the input path, output path and password
 * through the constructor or the properties, and calls runWithOpenssl. That call throws if the
 * program is missing or exits with a nonzero code.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;

namespace Talnoren
{
	internal class FileCrypt
	{
		#region Fields (3) 

		private string _inputFilePath;
		private string _outputFilePath;
		private string _password;

		private const string PasswordVariable = "FILECRYPT_PASSWORD";

		#endregion Fields 

		#region Constructors (2) 

		public FileCrypt(string __outputFilePath, string __inputFilePath, string __password)
		{
			_inputFilePath = __inputFilePath;
			_outputFilePath = __outputFilePath;
			_password = __password;
		}

		public FileCrypt()
		{
		}

		#endregion Constructors 

		#region Properties (3) 

		public string InputFilePath
		{
			get { return _inputFilePath; }
			set { _inputFilePath = value; }
		}

		public string OutputFilePath
		{
			get { return _outputFilePath; }
			set { _outputFilePath = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		#endregion Properties 

		#region Methods (1) 

		public void runWithOpenssl()
		{
			if (string.IsNullOrEmpty(OpensslFilePath) || !File.Exists(OpensslFilePath))
			{
				throw new Exception("Openssl program not found");
			}

			// The password is passed through the environment variable named by PasswordVariable,
			// not on the command line, so the logged arguments never contain it; the paths are
			// quoted so they can contain spaces.
			string arguments = "enc -aes-256-cbc -md md5 -pass env:" + PasswordVariable + " -in \"" + _inputFilePath + "\" -out \"" + _outputFilePath + "\"";

			ProcessStartInfo startInfo = new ProcessStartInfo(OpensslFilePath, arguments);

			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardOutput = true;
			startInfo.RedirectStandardError = true;
			startInfo.CreateNoWindow = true;
			// A null password is sent as an empty value.
			startInfo.EnvironmentVariables[PasswordVariable] = _password ?? string.Empty;

			Util.WriteLog(startInfo.FileName + " " + startInfo.Arguments, "runWithOpenssl");
			using (Process process = Process.Start(startInfo))
			{
				// On a nonzero exit, the full standard error text becomes the exception message.
				string stdErr = process.StandardError.ReadToEnd();

				// read out the buffer, otherwise it fail (pipe in full)
				process.StandardOutput.ReadToEnd();

				process.WaitForExit();

				if (process.ExitCode != 0)
				{
					throw new Exception(stdErr);
				}
			}
		}

		#endregion Methods 
		public static string OpensslFilePath = null;
	}
}
