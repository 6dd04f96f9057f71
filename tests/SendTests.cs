using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Talnoren.Tests
{
    public class SendTests
    {
        /// <summary>
        /// Presses the toggle that unfolds the send options panel. The Masquer toggle folds it
        /// back.
        /// </summary>
        const string Options = "press [Accéder aux options d’envoi et suivi TalnoRen]";

        /// <summary>Signed in with a 1 Mo threshold, a mail to two recipients with two files, of 600 Ko unless said.</summary>
        static Outlook MailPastTheThreshold(out string first, out string second, int secondSize = 600000)
        {
            first = Outlook.NewFile("premier.bin", 600000);
            second = Outlook.NewFile("second.bin", secondSize);
            // The threshold is 1048576 bytes, or 1 Mo. The two default 600000-byte files total
            // 1200000, which is past it, so sending asks how to send.
            Outlook outlook = Outlook.SignedIn(1048576);
            outlook.Do("new");
            outlook.Do("to a@exemple.test; b@exemple.test");
            outlook.Do("subject Les fichiers");
            outlook.Do("body Bonjour");
            outlook.Do("attach " + first + " " + second);
            return outlook;
        }

        /// <summary>The send the service stand-in recorded, from the link in the sent mail.</summary>
        static JObject RecordedSend(string outbox)
        {
            // Takes the first href in the outbox text and fetches it with a GET. The JSON answer
            // lists the recipients, the encryption option and the uploaded files with their paths.
            return Outlook.Service(Regex.Match(outbox, "href=\"([^\"]+)\"").Groups[1].Value);
        }

        /// <summary>How many sends the service stand-in has recorded, from its log.</summary>
        static int RecordedSends()
        {
            // Counts log lines that start with a successful envoiOutlookSftp call. Comparing
            // counts taken before and after an action shows whether a send was recorded.
            return Regex.Matches(File.ReadAllText("/tmp/talnoren-services/service.log"), "^envoiOutlookSftp -> 200", RegexOptions.Multiline).Count;
        }

        /// <summary>In the opened options, asks for encryption, then sends with the key typed twice.</summary>
        static string SendEncrypted(Outlook outlook, string key, string confirmation)
        {
            outlook.Do("choose encryptionComboBox Oui");
            outlook.Do("type keyTextBox " + key);
            outlook.Do("type keyConfirmationTextBox " + confirmation);
            // The returned text is what pressing the send button printed: either a refusal or the
            // next dialog.
            return outlook.Do("press Envoyer avec TalnoRen");
        }

        static string Md5(string path)
        {
            // Gives the lowercase hex MD5 of the whole file, used to compare uploaded copies with
            // the originals byte for byte.
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant();
        }

        [Fact]
        public void WithTalnoRen_UploadsTheFilesRegistersTheSendAndPutsItsLinksAtTheTopOfTheMail()
        {
            string first, second;
            // The second file is past Outlook's limit: the attach command makes it a link file.
            using (Outlook outlook = MailPastTheThreshold(out first, out second, 21000000))
            {
                // The 21000000-byte second file is past Outlook's limit, so accepting turns it
                // into a link file while the first file stays attached.
                outlook.Do("press Continuer");
                Assert.Contains("Attachment: second-TalnoRen.bin", outlook.Do("mail"));
                // The total is past the 1 Mo threshold, so send offers the service.
                Assert.Contains("<Envoyer avec TalnoRen>", outlook.Do("send"));
                outlook.Do("press Envoyer avec TalnoRen");
                // The preview counts both files, with the link file counted as its original.
                string preview = outlook.Do("dialog");
                Assert.Contains("utilisateur@localhost vous a envoyé 2 fichiers par TalnoRen", preview);
                outlook.Do("press Valider");

                string outbox = outlook.Do("outbox");
                // The message with the download links is placed before the original body, and no
                // attachment is left on the mail.
                Assert.Contains("Body: <html><body><p><br>utilisateur@localhost vous a envoyé 2 fichiers par TalnoRen", outbox);
                Assert.Contains(">premier.bin</a>", outbox);
                Assert.Contains(">second.bin</a>", outbox);
                Assert.Contains("<p>Bonjour</p>", outbox);
                Assert.DoesNotContain("Attachment:", outbox);

                JObject send = RecordedSend(outbox);
                Assert.Equal(new[] { "a@exemple.test", "b@exemple.test" }, send["recipients"].Select(r => (string)r));
                Assert.Equal("0", (string)send["optionCryptage"]);
                Assert.Equal(new[] { "premier.bin", "second.bin" }, send["files"].Select(f => (string)f["filename"]));
                // The uploaded copies hash like the originals, so the link file's original was
                // uploaded, not the link file itself.
                Assert.Equal(new[] { Md5(first), Md5(second) }, send["files"].Select(f => Md5((string)f["path"])));
            }
        }

        [Fact]
        public void BelowTheThreshold_TheMailGoesAsOutlookSendsIt()
        {
            // With the default 10485760 threshold, one 600000-byte file stays under it, so no
            // choice is offered and it goes as an ordinary attachment.
            using (Outlook outlook = Outlook.SignedIn())
            {
                outlook.Do("new");
                outlook.Do("to a@exemple.test");
                outlook.Do("attach " + Outlook.NewFile("petit.bin", 600000));

                Assert.DoesNotContain("Envoyer avec TalnoRen", outlook.Do("send"));
                Assert.Contains("Attachment: petit.bin (600000 bytes)", outlook.Do("outbox"));
            }
        }

        [Fact]
        public void BackToTheDraft_CancelsTheSend()
        {
            string first, second;
            using (Outlook outlook = MailPastTheThreshold(out first, out second))
            {
                outlook.Do("send");
                outlook.Do("press Revenir à la rédaction");

                // The outbox prints nothing because no mail was sent, and the draft still has its
                // attachments.
                Assert.Equal("", outlook.Do("outbox"));
                Assert.Contains("Attachment: second.bin", outlook.Do("mail"));
            }
        }

        [Fact]
        public void WithoutTalnoRen_RemovesTheLinkFilesAndSendsTheRest()
        {
            string small = Outlook.NewFile("petit.bin", 600000), big = Outlook.NewFile("gros.bin", 21000000);
            using (Outlook outlook = Outlook.SignedIn())
            {
                outlook.Do("new");
                outlook.Do("to a@exemple.test");
                outlook.Do("attach " + small + " " + big);
                outlook.Do("press Continuer");

                // The big file became a link file, so send also offers sending without the
                // service, marked with an asterisk.
                Assert.Contains("<Envoyer sans TalnoRen *>", outlook.Do("send"));
                outlook.Do("press Envoyer sans TalnoRen *");

                string outbox = outlook.Do("outbox");
                Assert.Contains("Attachment: petit.bin", outbox);
                // The link file is removed and only the file within the limit is sent.
                Assert.DoesNotContain("gros", outbox);
            }
        }

        [Fact]
        public void PreviewRefused_TheMailIsNotSent()
        {
            string first, second;
            using (Outlook outlook = MailPastTheThreshold(out first, out second))
            {
                // The count is taken first so the comparison ignores sends recorded by earlier
                // tests.
                int sends = RecordedSends();
                outlook.Do("send");
                outlook.Do("press Envoyer avec TalnoRen");
                Assert.Contains("vous a envoyé 2 fichiers par TalnoRen", outlook.Do("dialog"));
                // Annuler on the preview stops the send before anything is recorded.
                outlook.Do("press Annuler");

                Assert.Equal("", outlook.Do("outbox"));
                Assert.Equal(sends, RecordedSends());
            }
        }

        [Fact]
        public void Encrypted_TheUploadedFilesDecryptWithTheKey()
        {
            string first, second;
            using (Outlook outlook = MailPastTheThreshold(out first, out second))
            {
                outlook.Do("send");
                outlook.Do(Options);
                SendEncrypted(outlook, "cle-secrete", "cle-secrete");
                outlook.Do("press Valider");

                JObject send = RecordedSend(outlook.Do("outbox"));
                // The recorded send marks encryption with 1, where an unencrypted send has 0.
                Assert.Equal("1", (string)send["optionCryptage"]);
                string decrypted = Path.GetTempFileName();
                // Decrypts the first uploaded file with openssl using AES-256-CBC and an
                // MD5-derived key. The hashes match only if the upload used that same format and
                // the typed key.
                var openssl = new ProcessStartInfo("openssl", "enc -d -aes-256-cbc -md md5 -pass pass:cle-secrete -in \"" + (string)send["files"][0]["path"] + "\" -out \"" + decrypted + "\"");
                openssl.UseShellExecute = false;
                Process.Start(openssl).WaitForExit();
                Assert.Equal(Md5(first), Md5(decrypted));
            }
        }

        [Fact]
        public void Options_RefuseAKeyThatDiffersFromItsConfirmationOrIsTooShort()
        {
            string first, second;
            using (Outlook outlook = MailPastTheThreshold(out first, out second))
            {
                outlook.Do("send");
                outlook.Do(Options);
                // A key that differs from its confirmation is refused, and OK returns to the mail.
                Assert.Contains("Mot de passe de chiffrement des fichiers différent", SendEncrypted(outlook, "cle-secrete", "autre-cle"));
                outlook.Do("press OK");
                // A key that both boxes agree on but that is short is refused for its length.
                // Pressing OK brings back the send buttons.
                Assert.Contains("trop court", SendEncrypted(outlook, "court", "court"));
                Assert.Contains("<Envoyer avec TalnoRen>", outlook.Do("press OK"));
                // The options folded away still hold the choices the send takes.
                outlook.Do("press [Masquer les options d’envoi et suivi TalnoRen]");
                // With the panel folded, the send still reads the short key and is refused again.
                Assert.Contains("trop court", outlook.Do("press Envoyer avec TalnoRen"));
                outlook.Do("press OK");
                outlook.Do(Options);
                outlook.Do("choose encryptionComboBox Non");
                // With encryption off and lockdown on, the send needs a send password, and its box
                // is empty.
                outlook.Do("choose lockdownComboBox Oui");
                outlook.Do("press [Masquer les options d’envoi et suivi TalnoRen]");
                Assert.Contains("Mot de passe d'envoi vide", outlook.Do("press Envoyer avec TalnoRen"));
            }
        }

        /// <summary>Connects the add-in's SFTP client, as the send creates it, to the stand-in server.</summary>
        static ISFtp Connected()
        {
            ISFtp sftp = new NativeSftpFactory().CreateDefaultSFtp();
            sftp.Connect();
            return sftp;
        }

        [Fact]
        public void Upload_CancelledBeforeItStarts_LeavesTheFileFree()
        {
            string file = Outlook.NewFile("annule.bin", 1000);
            ISFtp sftp = Connected();
            // The token is already cancelled before the upload begins, so the upload throws.
            sftp.SetCancellationToken(new CancellationToken(true));
            Assert.ThrowsAny<Exception>(() => sftp.UploadFile(file, "/upload/annule.bin"));
            sftp.Disconnect();

            // Opening with FileShare.None throws if any handle on the file is still open, so this
            // passes only if the cancelled upload released the file.
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        static RegistryKey HostKeys()
        {
            // CreateSubKey opens the key, creating it when absent. Host keys are stored under
            // host:port value names.
            return Registry.CurrentUser.CreateSubKey(GlobalVariable.SubKeyRegistry + "\\SftpHostKeys");
        }

        [Fact]
        public void Sftp_TrustsOnlyTheHostKeyTheServerShowedAtTheFirstConnection()
        {
            // Deleting the stored key makes the next connection a first connection.
            using (RegistryKey keys = HostKeys())
                keys.DeleteValue("127.0.0.1:2222", false);
            // The first connection stores the key the server showed.
            Connected().Disconnect();
            string first;
            using (RegistryKey keys = HostKeys())
                first = (string)keys.GetValue("127.0.0.1:2222");
            Assert.NotNull(first);
            // A second connection succeeds with the stored key.
            Connected().Disconnect();

            // A different stored key has to make the connection fail.
            using (RegistryKey keys = HostKeys())
                keys.SetValue("127.0.0.1:2222", Convert.ToBase64String(new byte[51]));
            try
            {
                Assert.ThrowsAny<Exception>(() => Connected());
            }
            finally
            {
                // The key the server showed is put back in finally, so later tests can still
                // connect.
                using (RegistryKey keys = HostKeys())
                    keys.SetValue("127.0.0.1:2222", first);
            }
        }
    }
}
