using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

// One Outlook, one registry, one pair of services: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnoren.Tests
{
    /// <summary>
    /// The add-in in the stand-in Outlook, run as the start command runs it: a process that takes a
    /// user's commands and prints what they lead to.
    /// </summary>
    sealed class Outlook : IDisposable
    {
        public const string Email = "demo@talnoren.test";
        public const string Password = "motdepasse";

        readonly Process process;
        readonly StreamWriter input;

        Outlook()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookStandIn.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.StandardOutputEncoding = Encoding.UTF8;
            process = Process.Start(start);
            input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)) { AutoFlush = true };
            Started = ReadToPrompt();
        }

        /// <summary>What Outlook printed while it started.</summary>
        public string Started { get; private set; }

        /// <summary>Outlook started with the add-in signed out; a previous session's state is reset.</summary>
        public static Outlook SignedOut()
        {
            GlobalVariable.DbCtrl.Reset();
            return new Outlook();
        }

        /// <summary>Outlook started again, with what the add-in kept from the previous session.</summary>
        public static Outlook SignedInAsBefore()
        {
            return new Outlook();
        }

        /// <summary>Outlook started with the add-in signed in to the service stand-in.</summary>
        public static Outlook SignedIn(int attachmentSizeThreshold = 10485760)
        {
            GlobalVariable.DbCtrl.Reset();
            GlobalVariable.DbCtrl.SetAttachmentSizeThreshold(attachmentSizeThreshold);
            new NativeLogin().LoginWith(Email, Password);
            return SignedInAsBefore();
        }

        public string Do(string command)
        {
            input.WriteLine(command);
            return ReadToPrompt();
        }

        string ReadToPrompt()
        {
            var output = new StringBuilder();
            while (!(output.Length >= 2 && output.ToString(output.Length - 2, 2) == "> " && (output.Length == 2 || output[output.Length - 3] == '\n')))
            {
                int c = process.StandardOutput.Read();
                if (c < 0)
                    return output.ToString();
                output.Append((char)c);
            }
            return output.ToString(0, output.Length - 2);
        }

        public void Dispose()
        {
            if (!process.HasExited)
                input.WriteLine("quit");
            if (!process.WaitForExit(20000))
                process.Kill();
        }

        /// <summary>A file of random bytes in a fresh folder.</summary>
        public static string NewFile(string name, int size)
        {
            string folder = Path.Combine(Path.GetTempPath(), "talnoren-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var content = new byte[size];
            new Random().NextBytes(content);
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>The service stand-in's answer to a GET or to a form POST, refusals included.</summary>
        public static JObject Service(string address, string token = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(address);
            if (token != null)
            {
                request.Method = "POST";
                request.Headers.Add(HttpRequestHeader.Authorization, token);
                request.ContentLength = 0;
            }
            WebResponse response;
            try
            {
                response = request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response;
            }
            using (var reader = new StreamReader(response.GetResponseStream()))
                return JObject.Parse(reader.ReadToEnd());
        }
    }
}
