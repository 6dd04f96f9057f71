using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;

namespace Talnoren
{
    static class Util
    {
        /// <summary>MAPI content id: only attachments shown inside the HTML body have one.</summary>
        private const string AttachContentIdProperty = "http://schemas.microsoft.com/mapi/proptag/0x3712001F";

        internal static readonly string LogFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalnoRen", "Talnoren.log");
        /// <summary>
        /// Serializes writes from threads of this process only; another process writing the same
        /// file is not held off.
        /// </summary>
        private static readonly object logLock = new object();

        public static void InitGlobalVariables()
        {
            // Creates the temp folder when it is missing and leaves an existing one and its files
            // as they are.
            Directory.CreateDirectory(GlobalVariable.LocalTempPath);
            LinkFileService.TempDirPath = GlobalVariable.LocalTempPath;
            LinkFileService.LinkFileSuffix = "-TalnoRen";
        }

        public static string GetAssemblyDirectory()
        {
            // CodeBase rather than Location: a shadow-copied add-in still finds the files beside it.
            return Path.GetDirectoryName(new Uri(typeof(Util).Assembly.CodeBase).LocalPath);
        }

        #region Log
        /// <summary>
        /// The log folder is recreated on every call, so deleting it while running loses no later
        /// line. An empty label is written as "[]".
        /// </summary>
        public static void WriteLog(string __message, string __label = "")
        {
            lock (logLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + __label + "] " + __message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Calls are removed from builds without DEBUG defined, and their arguments are not
        /// evaluated either.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteDebugLog(string __message, string __label)
        {
            WriteLog(__message, __label);
        }

        public static void WriteExceptionLog(System.Exception __exception)
        {
            WriteLog(__exception.ToString(), "Exception");
        }
        #endregion

        #region Dialogs
        public static void ShowError(string __message)
        {
            MessageBox.Show(__message, "TalnoRen", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A form shown with ShowDialog is not disposed when it closes, hence the using.
        /// </summary>
        public static void DecorateAndShow(UserControl __userCtrl)
        {
            using (DecorationForm form = Decorate(__userCtrl))
            {
                form.ShowDialog();
            }
        }

        public static DialogResult DecorateAndShowWithoutFooter(UserControl __userCtrl)
        {
            using (DecorationForm form = Decorate(__userCtrl))
            {
                // Applied before ShowDialog, which blocks until the user closes the dialog.
                form.HideFooterPage();
                return form.ShowDialog();
            }
        }

        private static DecorationForm Decorate(UserControl __userCtrl)
        {
            DecorationForm form = new DecorationForm();
            form.SetCentralControl(__userCtrl);
            form.StartPosition = FormStartPosition.CenterScreen;
            return form;
        }
        #endregion

        /// <summary>
        /// Deletes only the files directly in the folder; subfolders stay. A missing folder does
        /// nothing; a file that cannot be deleted throws and the rest are kept.
        /// </summary>
        public static void DeleteAllFilesIn(string __directoryPath)
        {
            if (!Directory.Exists(__directoryPath))
                return;
            foreach (string filePath in Directory.GetFiles(__directoryPath))
                File.Delete(filePath);
        }

        /// <summary>XOR of each character with the key: applied twice, it gives the text back.</summary>
        public static string GetXorEncryptDecrypt(string __text, int __key)
        {
            // Only the low 16 bits of the key count, as each result is cast to char: 'A' (65) with
            // key 3 gives 'B' (66).
            StringBuilder builder = new StringBuilder(__text.Length);
            foreach (char c in __text)
                builder.Append((char)(c ^ __key));
            return builder.ToString();
        }

        /// <summary>A size in bytes as Ko, Mo or Go: 20971520 gives "20 Mo".</summary>
        public static string GetNormalizedSize(ulong __size)
        {
            string[] units = { "Ko", "Mo", "Go" };
            // The first division turns bytes into Ko, so a size under 1024 bytes shows as a
            // fraction: 512 gives "0.5 Ko".
            double value = __size / 1024d;
            int unit = 0;
            // Stops at Go: 4398046511104 bytes gives "4096 Go", not a larger unit.
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return FormatDecimal(value) + " " + units[unit];
        }

        /// <summary>A number with at most two decimals, for the logs and sizes.</summary>
        public static string FormatDecimal(double __value)
        {
            // Uses the current culture's decimal separator, so 0.5 prints as "0,5" under a French
            // culture. Extra digits are rounded and trailing zeros dropped: 5.678 gives "5.68",
            // 20.0 gives "20".
            return __value.ToString("0.##");
        }

        #region Web service
        public static HttpWebRequest CreateHttp(string __url)
        {
            return (HttpWebRequest)WebRequest.Create(__url);
        }

        /// <summary>
        /// The service's JSON answer. A refusal, {"error": message} whatever the HTTP status, is
        /// thrown as an Exception carrying the service's message.
        /// </summary>
        public static JObject JsonResponseOf(HttpWebRequest __request)
        {
            WebResponse response;
            try
            {
                response = __request.GetResponse();
            }
            catch (WebException e)
            {
                // An HTTP error status still carries a body; it is read below so the service's
                // error message reaches the caller. With no response at all (name lookup, timeout)
                // the WebException is rethrown.
                response = e.Response;
                if (response == null)
                    throw;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                // A body that is not a JSON object makes Parse throw a JsonReaderException.
                JObject json = JObject.Parse(reader.ReadToEnd());
                if (json.ContainsKey("error"))
                    throw new System.Exception(json.GetValue("error").ToString());
                return json;
            }
        }

        /// <summary>Form data of a request: chained AddParam calls, then RenderTo writes the body.</summary>
        public class RequestParam
        {
            private readonly StringBuilder data = new StringBuilder();

            public RequestParam AddParam(string __name, object __value)
            {
                // Pairs are joined with '&' in the order added; a name added twice is sent twice.
                if (data.Length > 0)
                    data.Append('&');
                // Name and value are URL-encoded, a space becoming '+'. Values go through the
                // invariant culture, so 1.5 is sent as "1.5" in any locale; a null value is sent
                // as an empty value.
                data.Append(HttpUtility.UrlEncode(__name)).Append('=')
                    .Append(HttpUtility.UrlEncode(Convert.ToString(__value, CultureInfo.InvariantCulture)));
                return this;
            }

            public void RenderTo(HttpWebRequest __request)
            {
                byte[] body = Encoding.UTF8.GetBytes(data.ToString());
                // HttpWebRequest refuses changes to ContentLength or headers once the request
                // stream is taken, so this comes first and callers set Method and ContentType
                // before RenderTo.
                __request.ContentLength = body.Length;
                using (Stream stream = __request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
        }
        #endregion

        #region Outlook items
        public static string GetSenderEmailAddressFrom(MailItem __mailItem)
        {
            // The address of the session's current user, read from the session rather than from
            // the mail's own sender fields.
            return __mailItem.Session.CurrentUser.Address;
        }

        public static List<string> GetEmailListFromRecipient(Recipient __recipient)
        {
            return new List<string> { __recipient.Address };
        }

        public static bool IsEmbeddedAttachment(Attachment __attachment)
        {
            try
            {
                // A content id that is empty or not a string counts as not embedded.
                return !string.IsNullOrEmpty(__attachment.PropertyAccessor.GetProperty(AttachContentIdProperty) as string);
            }
            catch (System.Exception)
            {
                // Outlook throws for a property the attachment does not have.
                return false;
            }
        }

        /// <summary>
        /// Attaches the files that keep the mail's attachments within Outlook's limit. The others are
        /// attached as link files, once the user accepts them; else they are not added.
        /// </summary>
        public static void AddAttachmentsTo(Inspector __inspector, string[] __filePaths)
        {
            using (BracketLog log = new BracketLog("Talnoren::Util::AddAttachmentsTo"))
            {
                MailItem mailItem = (MailItem)__inspector.CurrentItem;
                // Starts from the sizes Outlook reports for the mail's current attachments, so the
                // threshold covers the whole mail, not each new file alone.
                long size = 0;
                foreach (Attachment attachment in mailItem.Attachments)
                    size += attachment.Size;

                List<string> tooBigFilePaths = new List<string>();
                foreach (string filePath in __filePaths)
                {
                    // A path that does not exist throws here, after the files before it are
                    // already attached.
                    long fileSize = new FileInfo(filePath).Length;
                    if (size + fileSize > GlobalVariable.DbCtrl.GetLinkFileSizeThreshold())
                    {
                        tooBigFilePaths.Add(filePath);
                        continue;
                    }
                    mailItem.Attachments.Add(filePath);
                    size += fileSize;
                }

                // When the user refuses link files, the files set aside are not added at all.
                if (tooBigFilePaths.Count == 0 || !LinkFileService.IsLinkFileApproved())
                    return;
                foreach (string filePath in tooBigFilePaths)
                {
                    // The link file's target is a copy of the file in the add-in's temp folder.
                    string targetPath = Path.Combine(LinkFileService.TempDirPath, Path.GetFileName(filePath));
                    // overwrite: true replaces an earlier copy with the same file name.
                    File.Copy(filePath, targetPath, true);
                    mailItem.Attachments.Add(LinkFileService.CreateLinkFileFrom(targetPath, filePath).FilePath);
                }
            }
        }

        /// <summary>A mail held back from its send until the module's timer uploads its attachments.</summary>
        public class MailItemInformation
        {
            public MailItemInformation(MailItem __mailItem)
            {
                MailItem = __mailItem;
            }

            public MailItem MailItem { get; private set; }
        }
        #endregion

        /// <summary>Matches registry subkey names against a term, whatever their case.</summary>
        public class TermMatcher
        {
            private string term;

            public TermMatcher(string __term)
            {
                term = __term;
            }

            public bool IsMatch(string __name)
            {
                // Ordinal comparison ignoring case; a null name matches only a null term.
                return string.Equals(__name, term, StringComparison.OrdinalIgnoreCase);
            }

            public string GetTerm()
            {
                return term;
            }

            public void SetTerm(string __term)
            {
                term = __term;
            }
        }
    }
}
