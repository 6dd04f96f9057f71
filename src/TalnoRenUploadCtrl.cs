/*
 * Sends an Outlook mail's attachments by SFTP instead of leaving them attached. Each non-embedded
 * attachment, or a link file's target, is uploaded under a random remote name while a preview of
 * the mail footer is shown. Once the user accepts the preview and the upload ends, each file is
 * registered with the web service and one download link is requested for the whole send. The
 * footer with that link is then placed at the top of the body, the attachments are removed and the
 * mail is sent. Send options come from a static configuration set by PrintSendConfiguration, and
 * the SFTP client, string generator and mail item must be set through their setters before
 * UploadAndSend.
 */
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Encoding = System.Text.Encoding;
using Newtonsoft.Json.Linq;

namespace Talnoren
{
    class TalnoRenUploadCtrl
    {
        #region variables
        protected ISFtp sftp;
        protected StringGenerator stringGenerator;
        protected MailItem mailItem;
        protected SendConfigurationData SendCfgData;
        /// <summary>
        /// Filled by UploadAndSend before the upload starts. The upload thread later writes
        /// Checksum into each entry and the footer code writes uploadId. Entries are keyed by the
        /// Outlook attachment so that exactly those attachments can be deleted afterwards.
        /// </summary>
        protected readonly Dictionary<Attachment, AttachmentInfo> attachmentInfoList = new Dictionary<Attachment, AttachmentInfo>();
        /// <summary>
        /// Cancelled when the preview is refused or fails. Its token is handed to the SFTP client.
        /// </summary>
        protected CancellationTokenSource cancellationSource = new CancellationTokenSource();
        /// <summary>
        /// FileName is the attachment's name in Outlook, and OriginalFileName is the name shown in
        /// the footer (the original file's name for a link file). FilePath is the local file
        /// uploaded, RemoteFileName its server path, Checksum the MD5 of the bytes actually sent,
        /// and uploadId the server's file ID.
        /// </summary>
        protected class AttachmentInfo
        {
            public string FileName;
            public string RemoteFileName;
            public string FilePath;
            public string Checksum;
            public int uploadId;

            public string OriginalFileName;
        }

        #endregion

        public TalnoRenUploadCtrl()
        {
        }

        public void SetSFtp(ISFtp __sftp)
        {
            sftp = __sftp;
        }
        public void SetStringGenerator(StringGenerator __stringGenerator)
        {
            stringGenerator = __stringGenerator;
        }

        public void SetMailItem(MailItem __mailItem)
        {
            mailItem = __mailItem;
        }

        #region static methods
        /// <summary>
        /// Set by PrintSendConfiguration and copied into SendCfgData when UploadAndSend starts, so
        /// the dialog must have been shown before a send.
        /// </summary>
        protected static SendConfigurationData GlobalSendCfgData = null;

        /// <summary>
        /// If the dialog throws, the error is logged and NEW_UPLOAD is returned. A failure before
        /// the configuration is read leaves the static configuration at its earlier value.
        /// </summary>
        public static UploadChoice PrintSendConfiguration()
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::PrintSendConfiguration"))
            {
                UploadChoice response = UploadChoice.NEW_UPLOAD;
                try
                {
                    var sendWindow = new SendUserControl();
                    sendWindow.UpdateTexts();
                    Util.DecorateAndShowWithoutFooter(sendWindow);
                    response = sendWindow.UserChoice();
                    GlobalSendCfgData = sendWindow.GetSendConfigurationData();
                }
                catch (System.Exception e)
                {
                    Util.WriteExceptionLog(e);
                }
                return response;
            }
        }

        #endregion

        /// <summary>
        /// Falls back to the static configuration because it can run before UploadAndSend copies
        /// it. The expiry shown is now plus SendLifetime days, formatted dd/MM/yyyy. A refusal or
        /// any exception cancels cancellationSource, and UploadAndSend checks that to skip sending.
        /// </summary>
        public void PrintFooterPreview()
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::PrintFooterPreview"))
            {
                try
                {
                    var cfg = SendCfgData ?? GlobalSendCfgData;
                    var date = DateTime.Now.AddDays(cfg.SendLifetime);

                    string preview = getFooterTexts(Util.GetSenderEmailAddressFrom(mailItem), date.ToString("dd/MM/yyyy"), mailItem.Attachments);
                    var previewCtrl = new SendConfirmationUserControl();
                    previewCtrl.UpdateTexts();
                    previewCtrl.SetPreviewContent(preview);
                    Util.DecorateAndShow(previewCtrl);
                    var cancel = previewCtrl.IsAccepted() == false;
                    if (cancel)
                    {
                        cancellationSource.Cancel();
                    }
                }
                catch (System.Exception e)
                {
                    cancellationSource.Cancel();
                    Util.WriteExceptionLog(e);
                }
            }
        }

        /// <summary>
        /// Uploads the mail's attachments (a link file's target in its place) while the preview is
        /// shown. Once the user accepts and the upload has finished, the links go at the top of the
        /// mail, the attachments are removed and the mail is sent. A refused preview cancels the
        /// upload, and the mail is not sent.
        /// </summary>
        public void UploadAndSend()
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::UploadAndSend"))
            {
                SendCfgData = GlobalSendCfgData;
                IDbCtrl dbCtrl = GlobalVariable.DbCtrl;
                // Example: client 12 and user 34 give /upload/12/34.
                string remoteDirectory = "/upload/" + dbCtrl.GetClientId() + "/" + dbCtrl.GetUserId();
                foreach (Attachment att in mailItem.Attachments)
                {
                    // Embedded attachments are not added to the list, so they are neither uploaded
                    // nor deleted below.
                    if (Util.IsEmbeddedAttachment(att))
                    {
                        continue;
                    }
                    var attInfo = new AttachmentInfo();
                    attInfo.FileName = att.FileName;
                    // A link file is not uploaded itself; its target is uploaded and shown under
                    // the original file's name. Other attachments are first saved into
                    // LocalTempPath.
                    if (LinkFileService.IsLinkFile(att))
                    {
                        attInfo.FilePath = LinkFileService.targetPathFrom(att);
                        attInfo.OriginalFileName = Path.GetFileName(LinkFileService.originalPathFrom(att));
                    }
                    else
                    {
                        attInfo.FilePath = Path.Combine(GlobalVariable.LocalTempPath, att.FileName);
                        att.SaveAsFile(attInfo.FilePath);
                        attInfo.OriginalFileName = att.FileName;
                    }
                    // Example: a .pdf file gets /upload/12/34/ followed by 32 hex digits and .pdf.
                    // The extension comes from FilePath, so a link file gets its target's
                    // extension.
                    attInfo.RemoteFileName = remoteDirectory + "/" + Guid.NewGuid().ToString("N") + Path.GetExtension(attInfo.FilePath);
                    attachmentInfoList.Add(att, attInfo);
                }

                sftp.SetCancellationToken(cancellationSource.Token);
                // The upload runs on a pool thread while the modal preview is on screen. On
                // refusal, the method returns without waiting for it.
                Task upload = Task.Run(() => UploadAttachments(remoteDirectory));
                PrintFooterPreview();
                if (cancellationSource.IsCancellationRequested)
                {
                    Util.WriteLog("Send cancelled", "UploadAndSend");
                    return;
                }
                // Rethrows an upload failure directly, before the mail is changed, and ensures
                // every Checksum is filled before getFooterHtmlTexts registers the files.
                upload.GetAwaiter().GetResult();

                string expiredDate = DateTime.Now.AddDays(SendCfgData.SendLifetime).ToString("dd/MM/yyyy");
                string footer = getFooterHtmlTexts(Util.GetSenderEmailAddressFrom(mailItem), expiredDate, mailItem.Attachments);
                string body = mailItem.HTMLBody;
                // The footer goes right after the opening body tag, at the top of the visible
                // content. Example: in <html><body class=a>Hi it lands just before Hi. With no
                // body tag, or no closing '>', the insert index falls to 0.
                int bodyTag = body.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                mailItem.HTMLBody = body.Insert(bodyTag < 0 ? 0 : body.IndexOf('>', bodyTag) + 1, footer);
                // Only the attachments that were uploaded are removed; embedded ones stay in the
                // mail.
                foreach (Attachment att in attachmentInfoList.Keys)
                {
                    att.Delete();
                }
                mailItem.Send();
            }
        }

        /// <summary>
        /// Runs on the upload thread. When files are locked, each file is first encrypted into
        /// LocalTempPath under its name plus .enc, and that encrypted copy is what gets hashed and
        /// sent. Disconnect runs in finally, so an error during upload still closes the connection.
        /// </summary>
        protected void UploadAttachments(string __remoteDirectory)
        {
            sftp.Connect();
            try
            {
                sftp.CreateRemoteDirectoryIfNotExist(__remoteDirectory);
                foreach (AttachmentInfo attInfo in attachmentInfoList.Values)
                {
                    string filePath = attInfo.FilePath;
                    if (SendCfgData.IsFilesLocked)
                    {
                        filePath = Path.Combine(GlobalVariable.LocalTempPath, Path.GetFileName(attInfo.FilePath) + ".enc");
                        new FileCrypt(filePath, attInfo.FilePath, SendCfgData.FilesLockKey).runWithOpenssl();
                    }
                    attInfo.Checksum = ChecksumOf(filePath);
                    sftp.UploadFile(filePath, attInfo.RemoteFileName);
                }
            }
            finally
            {
                sftp.Disconnect();
            }
        }

        /// <summary>
        /// Returns the MD5 as 32 lowercase hex digits. BitConverter gives a form like 9E-10-...,
        /// which becomes 9e10....
        /// </summary>
        protected static string ChecksumOf(string __filePath)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(__filePath))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Registers one uploaded file with the web service and returns its file ID. For a link
        /// file, the name sent is the target file's name. A reply wrapped in result is unwrapped
        /// first, and fileId must be present. A token_user value replaces the stored token, which
        /// later requests such as GetGlobalLink send in their Authorization header.
        /// </summary>
        protected int GetUploadId(AttachmentInfo __attInfo)
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::GetUploadId"))
            {
                JObject jsonResponse;
                Util.WriteLog(__attInfo.FileName, "FileName");
                var request = Util.CreateHttp(GlobalVariable.Domain + "uploadFileSftp");
                IDbCtrl dbCtrl = GlobalVariable.DbCtrl;
                string outlookShortName = __attInfo.FileName;
                if (LinkFileService.IsLinkFile(outlookShortName))
                {
                    outlookShortName = Path.GetFileName(__attInfo.FilePath);
                }


                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Headers.Add("Authorization", dbCtrl.GetToken());
                var requestStrBuilder = new Util.RequestParam();
                requestStrBuilder
                    .AddParam("id_client", dbCtrl.GetClientId())
                    .AddParam("id_user", dbCtrl.GetUserId())
                    .AddParam("uploaded_file", __attInfo.RemoteFileName)
                    .AddParam("filename", outlookShortName)
                    .AddParam("crypted", SendCfgData.IsFilesLocked ? 1 : 0)
                    .AddParam("nb_jour", SendCfgData.Availablity)
                    .AddParam("checksum", __attInfo.Checksum)
                    ;
                requestStrBuilder.RenderTo(request);
                jsonResponse = Util.JsonResponseOf(request);
                if (jsonResponse.ContainsKey("result"))
                {
                    jsonResponse = jsonResponse.GetValue("result").ToObject<JObject>();
                }

                int ret = jsonResponse.GetValue("fileId").ToObject<int>();
                if (jsonResponse.ContainsKey("token_user"))
                {
                    var token = jsonResponse.GetValue("token_user").ToString();
                    GlobalVariable.DbCtrl.SetToken(token);
                }


                Util.WriteLog("End " + __attInfo.FileName, "GetUploadId");
                return ret;
            }
        }

        /// <summary>
        /// Requests the single download URL for the whole send. File IDs and recipient addresses
        /// are each joined with ';', so IDs 15 and 16 give 15;16. Each password field is added only
        /// when its option is on. The reply is unwrapped and its token stored the same way as in
        /// GetUploadId.
        /// </summary>
        protected string GetGlobalLink()
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::GetGlobalLink"))
            {
                JObject jsonResponse;
                List<string> list_destinataires = new List<string>();
                List<string> list_idFiles = new List<string>();

                foreach (AttachmentInfo attInfo in attachmentInfoList.Values)
                {
                    list_idFiles.Add(attInfo.uploadId.ToString());
                }

                foreach (Recipient recipient in mailItem.Recipients)
                {
                    list_destinataires.AddRange(Util.GetEmailListFromRecipient(recipient));
                }

                string idFiles = string.Join(";", list_idFiles.ToArray());
                string listDestinataires = string.Join(";", list_destinataires.ToArray());

                var request = Util.CreateHttp(GlobalVariable.Domain + "envoiOutlookSftp");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Headers.Add("Authorization", GlobalVariable.DbCtrl.GetToken());
                int OptionAutoDelete = SendCfgData.NeedDeleteFilesAfterDownload ? 1 : 0;
                int OptionAccuse = SendCfgData.NeedDowloadFeedback ? 1 : 0;
                int LifeTime = SendCfgData.SendLifetime;
                int Duration = SendCfgData.Availablity;

                var requestStrBuilder = new Util.RequestParam()
                    .AddParam("duree", Duration.ToString())
                    .AddParam("listIdNewFile", idFiles)
                    .AddParam("listeDestinataires", listDestinataires)
                    .AddParam("sendingLifetime", LifeTime.ToString())
                    .AddParam("idPlatform", "2")
                    .AddParam("optionAccuse", OptionAccuse.ToString())
                    .AddParam("optionAutoDelete", OptionAutoDelete.ToString())
                ;

                int optCryptage = SendCfgData.IsFilesLocked ? 1 : 0;
                requestStrBuilder.AddParam("optionCryptage", optCryptage.ToString());

                if (SendCfgData.IsFilesLocked)
                {
                    requestStrBuilder.AddParam("encryptPassword", SendCfgData.FilesLockKey);
                }
                int optPass = SendCfgData.IsSendLocked ? 1 : 0;
                requestStrBuilder.AddParam("optionPassword", optPass.ToString());
                if (SendCfgData.IsSendLocked)
                {
                    requestStrBuilder.AddParam("password", SendCfgData.SendLockKey);
                }

                requestStrBuilder.RenderTo(request);

                jsonResponse = Util.JsonResponseOf(request);
                if (jsonResponse.ContainsKey("result"))
                {
                    jsonResponse = jsonResponse.GetValue("result").ToObject<JObject>();
                }


                string ret = jsonResponse.GetValue("url_dl").ToString();

                if (jsonResponse.ContainsKey("token_user"))
                {
                    var token = jsonResponse.GetValue("token_user").ToString();
                    GlobalVariable.DbCtrl.SetToken(token);
                }

                return ret;
            }
        }

        /// <summary>
        /// Builds the plain-text preview before any file is registered, so each link is added with
        /// an empty URL. It walks the mail's attachments, skips embedded ones and shows a link file
        /// under its original file's name. Count, sender and expiry date fill format arguments 0, 1
        /// and 2; a count of 0 or 1 picks the single-attachment text.
        /// </summary>
        protected string getFooterTexts(string __senderAddress, string __expiredDate, Attachments __attachments)
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::getFooterTexts"))
            {
                stringGenerator.Reset();

                int count = 0;
                foreach (Attachment att in __attachments)
                {
                    if (Util.IsEmbeddedAttachment(att))
                    {
                        continue;
                    }
                    string attName = att.FileName;
                    if (LinkFileService.IsLinkFile(att))
                    {
                        attName = Path.GetFileName(LinkFileService.originalPathFrom(att));
                    }

                    stringGenerator.AddLink("", attName);
                    count++;
                }

                string mailCtn = ((count > 1) ? StaticText.MailContentFormatForSeveralAttachments : StaticText.MailContentFormatForOneAttachment);
                string ctnFormated = string.Format(mailCtn, count, __senderAddress, __expiredDate) + stringGenerator.GenerateString();
                return ctnFormated;
            }
        }


        /// <summary>
        /// Registers every uploaded file and stores its uploadId, then fetches the global link,
        /// which needs those IDs. It must therefore run only after the upload has finished, and it
        /// clears the string generator that the preview also uses. Every listed file gets the same
        /// global link. The result is the count paragraph wrapped in &lt;br&gt; tags, then the link
        /// list, then the introducer paragraph naming the sender.
        /// </summary>
        protected string getFooterHtmlTexts(string __senderAddress, string __expiredDate, Attachments __attachments)
        {
            using (BracketLog log = new BracketLog("Talnoren::TalnoRenUploadCtrl::getFooterHtmlTexts"))
            {
                stringGenerator.Reset();

                foreach (AttachmentInfo attInfo in attachmentInfoList.Values)
                {
                    attInfo.uploadId = GetUploadId(attInfo);
                }


                stringGenerator.uploadLink = GetGlobalLink();

                foreach (AttachmentInfo attInfo in attachmentInfoList.Values)
                {
                    stringGenerator.AddLink(stringGenerator.uploadLink, attInfo.OriginalFileName);
                }


                int count = attachmentInfoList.Values.Count;
                string mailCtr = (count > 1) ? StaticText.MailContentFormatForSeveralAttachments : StaticText.MailContentFormatForOneAttachment;
                string ctn = string.Format(mailCtr, count, __senderAddress, __expiredDate);
                string lineBreak = "<br>";
                ctn = lineBreak + ctn + lineBreak;
                ctn = StringGenerator.getHtmlParagraph(ctn) + stringGenerator.GenerateHtml();

                //add introducer line
                string ret = ctn + StringGenerator.getHtmlParagraph(string.Format(StaticText.MailContentFormatForIntroducer, __senderAddress));

                return ret;
            }
        }
    }
}
