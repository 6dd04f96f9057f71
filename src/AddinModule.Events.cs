namespace Talnoren
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using AddinExpress.MSO;
    using Microsoft.Office.Interop.Outlook;

    public partial class AddinModule
    {
        #region Outlook events

        /// <summary>
        /// Signed in, a mail whose attachments are past the threshold (a link file counted at its
        /// target's size), or that holds any link file, is sent the way the user chooses.
        /// </summary>
        private void outlookEvents_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::outlookEvents_ItemSend"))
            {
                MailItem mailItem = e.Item as MailItem;
                if (mailItem == null || GlobalVariable.DbCtrl.IsSigned() == false)
                    return;

                ulong size = 0;
                List<Attachment> linkFiles = new List<Attachment>();
                foreach (Attachment attachment in mailItem.Attachments)
                {
                    if (Util.IsEmbeddedAttachment(attachment))
                        continue;
                    if (LinkFileService.IsLinkFile(attachment))
                    {
                        linkFiles.Add(attachment);
                        size += LinkFileService.targetSizeFrom(attachment);
                    }
                    else
                        size += (ulong)attachment.Size;
                }
                if (linkFiles.Count == 0 && size <= (ulong)GlobalVariable.DbCtrl.GetAttachmentSizeThreshold())
                    return;

                switch (TalnoRenUploadCtrl.PrintSendConfiguration())
                {
                    case UploadChoice.No:
                        foreach (Attachment linkFile in linkFiles)
                            linkFile.Delete();
                        break;
                    case UploadChoice.Yes:
                        // The upload runs out of this event: OnTick closes the mail's window, then
                        // uploads the attachments and sends the mail.
                        e.Cancel = true;
                        savedMailItemToSend = new Util.MailItemInformation(mailItem);
                        inspectorCloseTimer.Start();
                        break;
                    default:
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void outlookEvents_InspectorActivate(object sender, object inspector, string folderName)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::outlookEvents_InspectorActivate"))
            {
                // Only a mail being written takes dropped files, and only while signed in: signed
                // out, Outlook's own drop runs.
                Inspector outlookInspector = inspector as Inspector;
                MailItem mailItem = outlookInspector.CurrentItem as MailItem;
                if (mailItem != null && mailItem.Sent == false && GlobalVariable.DbCtrl.IsSigned())
                    DragDropCtrl.Instance.RegisterInspector(outlookInspector);
            }
        }

        private void outlookEvents_InspectorClose(object sender, object inspector, string folderName)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::outlookEvents_InspectorClose"))
            {
                DragDropCtrl.Instance.UnregisterInspector(inspector as Inspector);
            }
        }

        private void outlookEvents_ExplorerInlineResponse(object sender, object itemObject)
        {
            Util.WriteLog("Inline response", "outlookEvents_ExplorerInlineResponse");
        }

        #endregion

        /// <summary>
        /// Finishes the send held back by ItemSend: closes the mail's window, uploads its attachments
        /// and sends it with their links.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::OnTick"))
            {
                inspectorCloseTimer.Stop();
                MailItem mailItem = savedMailItemToSend.MailItem;
                savedMailItemToSend = null;
                try
                {
                    mailItem.Close(OlInspectorClose.olSave);
                    TalnoRenUploadCtrl uploadCtrl = new TalnoRenUploadCtrl();
                    uploadCtrl.SetSFtp(new NativeSftpFactory().CreateDefaultSFtp());
                    uploadCtrl.SetStringGenerator(HtmlGen);
                    uploadCtrl.SetMailItem(mailItem);
                    uploadCtrl.UploadAndSend();
                }
                catch (System.Exception ex)
                {
                    Util.WriteExceptionLog(ex);
                    Util.ShowError(ex.Message);
                }
            }
        }

        /// <summary>Outlook's attach-file command, while signed in.</summary>
        private void CustomAddAttachment()
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::CustomAddAttachment"))
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Multiselect = true;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                    Util.AddAttachmentsTo(OutlookApp().ActiveInspector(), fileDialog.FileNames);
            }
        }
    }
}
