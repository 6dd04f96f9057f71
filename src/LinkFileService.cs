/*
 * Turns a file chosen for sending into a small text file, a link file, whose name carries
 * LinkFileSuffix and whose two lines hold the original path and the target path. It reads those
 * paths, and the target's size, back from a path or from an Outlook attachment. The attachment
 * overloads first look for Outlook's own saved copy; otherwise they save the attachment into
 * TempDirPath, read it and delete it. Both static fields must be set before any call. The approval
 * prompt is shown once per process and its answer is cached.
 */
using System;
using System.IO;

using System.Windows.Forms;


namespace Talnoren
{
    class LinkFileService
    {
        #region variables
        /// <summary>
        /// Appended to the file name before the extension. It stays null until assigned, and
        /// EndsWith and Path.Combine reject null, so every method here needs both fields set first.
        /// </summary>
        public static string LinkFileSuffix = null;
        public static string TempDirPath = null;
        #endregion

        #region static methods
        public static LinkFile CreateLinkFileFrom(string __targetPath, string __originalPath)
        {
            if (!File.Exists(__targetPath))
            {
                throw new FileNotFoundException("", __targetPath);
            }

            string fileName;
            string linkFilePath;

            {
                string ext = Path.GetExtension(__targetPath);
                fileName = Path.GetFileNameWithoutExtension(__targetPath) + LinkFileSuffix;

                linkFilePath = Path.Combine(TempDirPath, fileName) + ext;

                string[] lines = new string[] {
                    __originalPath,
                    __targetPath,
                };
                File.WriteAllLines(linkFilePath, lines);
            }

            return new LinkFile(linkFilePath, __originalPath);
        }

        /// <summary>
        /// Judges by name only and never reads the content, so any attachment whose name without
        /// extension ends in the suffix counts.
        /// </summary>
        public static bool IsLinkFile(Microsoft.Office.Interop.Outlook.Attachment __attachment)
        {
            return Path.GetFileNameWithoutExtension(__attachment.FileName).EndsWith(LinkFileSuffix);
        }

        public static bool IsLinkFile(string __fileName)
        {
            return Path.GetFileNameWithoutExtension(__fileName).EndsWith(LinkFileSuffix);
        }

        public static string targetPathFrom(Microsoft.Office.Interop.Outlook.Attachment __attachment)
        {
            // Outlook's temp path is joined by plain concatenation, so it is used exactly as
            // returned, separator included.
            string outlookSavedFilePath = GlobalVariable.DbCtrl.GetOutlookTempPath() + __attachment.FileName;
            if (File.Exists(outlookSavedFilePath))
            {
                return targetPathFrom(outlookSavedFilePath);
            }

            // When Outlook holds no saved copy, the attachment is written to TempDirPath under its
            // own name, read, and then deleted.
            string tmpSavedPath = Path.Combine(TempDirPath, __attachment.FileName);
            __attachment.SaveAsFile(tmpSavedPath);
            
            string ret = targetPathFrom(tmpSavedPath);

            File.Delete(tmpSavedPath);

            return ret;
        }

        public static string targetPathFrom(string __linkFilePath)
        {
            if (!Path.GetFileNameWithoutExtension(Path.GetFileName(__linkFilePath)).EndsWith(LinkFileSuffix))
            {
                throw new Exception(__linkFilePath + " is not a link path");
            }

            // Index 1 is the target path written by CreateLinkFileFrom. A file with fewer than two
            // lines throws IndexOutOfRangeException.
            return File.ReadAllLines(__linkFilePath)[1];
        }

        public static string originalPathFrom(Microsoft.Office.Interop.Outlook.Attachment __attachment)
        {
            string outlookSavedFilePath = GlobalVariable.DbCtrl.GetOutlookTempPath() + __attachment.FileName;
            if (File.Exists(outlookSavedFilePath))
            {
                return originalPathFrom(outlookSavedFilePath);
            }

            string tmpSavedPath = Path.Combine(TempDirPath, __attachment.FileName);
            __attachment.SaveAsFile(tmpSavedPath);

            string ret = originalPathFrom(tmpSavedPath);

            File.Delete(tmpSavedPath);

            return ret;
        }

        public static string originalPathFrom(string __linkFilePath)
        {
            if (!Path.GetFileNameWithoutExtension(Path.GetFileName(__linkFilePath)).EndsWith(LinkFileSuffix))
            {
                throw new Exception(__linkFilePath + " is not a link path");
            }

            // Index 0 is the original path written by CreateLinkFileFrom.
            return File.ReadAllLines(__linkFilePath)[0];
        }

        public static ulong targetSizeFrom(Microsoft.Office.Interop.Outlook.Attachment __attachment)
        {
            string outlookSavedFilePath = GlobalVariable.DbCtrl.GetOutlookTempPath() + __attachment.FileName;
            if (File.Exists(outlookSavedFilePath))
            {
                return LinkFileService.targetSizeFrom(outlookSavedFilePath);
            }

            string tmpSavedPath = Path.Combine(TempDirPath, __attachment.FileName);
            __attachment.SaveAsFile(tmpSavedPath);

            // Deleted also when the target can't be copied again from a moved or deleted original.
            try
            {
                return LinkFileService.targetSizeFrom(tmpSavedPath);
            }
            finally
            {
                File.Delete(tmpSavedPath);
            }
        }

        public static ulong targetSizeFrom(string __linkFilePath)
        {
            string originalFilePath = originalPathFrom(__linkFilePath);
            string targetPath = targetPathFrom(__linkFilePath);

            // A missing target is recreated by copying it from the original path, and only then is
            // its length in bytes returned.
            if (!File.Exists(targetPath))
            {
                File.Copy(originalFilePath, targetPath, true);
            }

            return (ulong)new FileInfo(targetPath).Length;
        }

        #endregion

        #region isApproved
        /// <summary>
        /// Shows the approval dialog at most once per process. The result, OK or not, is cached in
        /// the static fields below and returned on every later call.
        /// </summary>
        public static bool IsLinkFileApproved()
        {
            if (!isApprovalAlreadyChecked)
            {
                var approvalDialog = new LinkFileApprovalForm();
                approvalDialog.UpdateTexts();
                lastApprovalCheckValue = Util.DecorateAndShowWithoutFooter(approvalDialog) == DialogResult.OK;
                isApprovalAlreadyChecked = true;
            }
            return lastApprovalCheckValue;
        }

        static bool isApprovalAlreadyChecked = false;
        static bool lastApprovalCheckValue;
        #endregion
    }
}
