using System;
using System.IO;

namespace Talnoren
{
    /// <summary>
    /// Settings shared by the whole add-in. The service addresses are the product's own, unless the
    /// environment variable TALNOREN_SERVICE_HOST names another host: the web service is then reached
    /// there over HTTP on port 8765, and SFTP on port 2222 (the stand-ins in stubs/ listen there).
    /// </summary>
    static class GlobalVariable
    {
        static readonly string ServiceHost = Environment.GetEnvironmentVariable("TALNOREN_SERVICE_HOST");

        public static IDbCtrl DbCtrl = new TalnoRenDbCtrl();
        public static string SubKeyRegistry = "Software\\TalnoRen\\Outlook";
        public static string VersionString = typeof(GlobalVariable).Assembly.GetName().Version.ToString();
        public static string ContactString = "support@fileshare.example";
        public static string Domain = ServiceHost == null ? "https://www2.fileshare.example/ws/" : "http://" + ServiceHost + ":8765/";
        public static string LocalTempPath = Path.Combine(Path.GetTempPath(), "TalnoRen");

        public static string DefaultSftpHostName = ServiceHost ?? "sftp.fileshare.example";
        public static int DefaultSftpPort = ServiceHost == null ? 22 : 2222;
        public static string DefaultSftpUserName = "talnoren";
        public static string DefaultSftpPassword = "talnoren";
        public static uint DefaultSftpBufferSize = 65536;
    }
}
