/*
 * Checks what happens to files added to a mail being written. Files within Outlook's size limit
 * are attached as they are. Larger ones become renamed link files once the user accepts, and are
 * dropped if the user refuses. When signed out, nothing is intercepted. Most tests drive the
 * Outlook process, but the drop and signed-out tests run OutlookHost inside the test process so
 * the private handler list of DragDropCtrl.Instance can be read by reflection. The last test calls
 * LinkFileService directly to check what a link file records about its original and its target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using OutlookStandIn;
using Xunit;

namespace Talnoren.Tests
{
    public class AttachmentTests
    {
        // Outlook's limit here is 20 Mo (MaximumAttachmentSize 20480).
        const int PastOutlooksLimit = 21000000;

        [Fact]
        public void AttachCommand_AttachesFilesWithinTheLimitAndLinksTheOthersOnceAccepted()
        {
            // 600000 bytes is under the limit, while 21000000 is past 20480 × 1024 = 20971520, so
            // only the second file has to be replaced.
            string small = Outlook.NewFile("petit.bin", 600000), big = Outlook.NewFile("gros.bin", PastOutlooksLimit);
            using (Outlook outlook = Outlook.SignedIn())
            {
                outlook.Do("new");
                // Attaching a file past the limit opens a notice, and Continuer accepts turning
                // that file into a link file.
                Assert.Contains("Information sur vos pièces jointes", outlook.Do("attach " + small + " " + big));
                outlook.Do("press Continuer");

                string mail = outlook.Do("mail");
                Assert.Contains("Attachment: petit.bin (600000 bytes)", mail);
                Assert.Contains("Attachment: gros-TalnoRen.bin", mail);
                // The big file's own name is gone from the mail: only its link file is attached.
                Assert.DoesNotContain("gros.bin", mail);

                // Asked once a session.
                string another = Outlook.NewFile("autre.bin", PastOutlooksLimit);
                // No notice comes up this time, and the command's own output already shows the
                // link file.
                Assert.Contains("Attachment: autre-TalnoRen.bin", outlook.Do("attach " + another));
            }
        }

        [Fact]
        public void AttachCommand_LinksRefused_AttachesOnlyTheFilesWithinTheLimit()
        {
            string small = Outlook.NewFile("petit.bin", 600000), big = Outlook.NewFile("gros.bin", PastOutlooksLimit);
            using (Outlook outlook = Outlook.SignedIn())
            {
                outlook.Do("new");
                outlook.Do("attach " + small + " " + big);
                // Annuler refuses the notice: the big file is dropped, not linked, while the small
                // one stays attached.
                outlook.Do("press Annuler");

                string mail = outlook.Do("mail");
                Assert.Contains("Attachment: petit.bin", mail);
                Assert.DoesNotContain("gros", mail);
            }
        }

        /// <summary>The stand-in Outlook run in this process, so that the add-in's drop handlers can be seen.</summary>
        static void InOutlook(Action<OutlookHost> act)
        {
            // Starting the host here and sending quit in finally brackets every action, so the
            // host is shut down even when an assertion inside throws.
            var host = new OutlookHost();
            host.Start();
            try
            {
                act(host);
            }
            finally
            {
                host.Run("quit");
            }
        }

        static List<DragDropHandler> DropHandlers()
        {
            // Reads the private _handlers list of the DragDropCtrl singleton, which shows which
            // mail windows have a drop handler registered.
            return (List<DragDropHandler>)typeof(DragDropCtrl).GetField("_handlers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DragDropCtrl.Instance);
        }

        [Fact]
        public void SignedOut_TheAttachCommandAndDropsAreLeftToOutlook()
        {
            string big = Outlook.NewFile("gros.bin", PastOutlooksLimit);
            // Reset leaves the add-in signed out, and the in-process host reads this process's
            // state.
            GlobalVariable.DbCtrl.Reset();
            InOutlook(host =>
            {
                host.Run("new");
                // The big file is attached whole at its real size, with no link file.
                Assert.Contains("Attachment: gros.bin (21000000 bytes)", host.Run("attach " + big));
                // The mail's window is not registered: Outlook's own drop runs.
                Inspector inspector = host.App.ActiveInspector();
                Assert.DoesNotContain(DropHandlers(), h => h.Inspector == inspector);
            });
        }

        [Fact]
        public void DroppedFiles_OnAMailBeingWritten_AreAttachedLikeChosenOnes()
        {
            GlobalVariable.DbCtrl.Reset();
            // Signing in within this process stores the session that the in-process host will
            // read.
            new NativeLogin().LoginWith(Outlook.Email, Outlook.Password);
            InOutlook(host =>
            {
                host.Run("new");
                Inspector inspector = host.App.ActiveInspector();
                // Single also asserts that exactly one handler was registered for the new mail's
                // window.
                DragDropHandler handler = DropHandlers().Single(h => h.Inspector == inspector);

                // The window hooking is Win32: the files event is raised as the drop target raises it.
                string small = Outlook.NewFile("depose.txt", 1000);
                // OnFilesEvent is private, so reflection calls it with an array of dropped paths.
                typeof(DragDropHandler).GetMethod("OnFilesEvent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, new object[] { new[] { small } });

                // The dropped file is 1000 bytes, under the limit, so it is attached under its own
                // name.
                Assert.Equal(new[] { "depose.txt" }, ((MailItem)inspector.CurrentItem).Attachments.Cast<Attachment>().Select(a => a.FileName));
                host.Run("close");
                // Closing the window removes its handler from the list.
                Assert.DoesNotContain(handler, DropHandlers());
            });
        }

        [Fact]
        public void LinkFile_ReadsBackItsOriginalItsTargetAndTheTargetSize()
        {
            Util.InitGlobalVariables();
            string original = Outlook.NewFile("rapport.pdf", 1000);
            string target = Path.Combine(LinkFileService.TempDirPath, "rapport.pdf");
            // The target is a copy of the original inside LinkFileService.TempDirPath.
            File.Copy(original, target, true);

            // The link file is created next to the target, with the suffix inserted before the
            // extension: rapport.pdf gives rapport-TalnoRen.pdf.
            string link = LinkFileService.CreateLinkFileFrom(target, original).FilePath;

            Assert.Equal(Path.Combine(LinkFileService.TempDirPath, "rapport-TalnoRen.pdf"), link);
            Assert.True(LinkFileService.IsLinkFile(Path.GetFileName(link)));
            Assert.Equal(original, LinkFileService.originalPathFrom(link));
            Assert.Equal(target, LinkFileService.targetPathFrom(link));
            // The temp folder was emptied since: the target is copied again from the original.
            File.Delete(target);
            // With the target deleted, targetSizeFrom still reports 1000, the original's size, and
            // the target file exists again afterwards.
            Assert.Equal(1000UL, LinkFileService.targetSizeFrom(link));
            Assert.True(File.Exists(target));
            // A file that is not a link file makes originalPathFrom throw.
            Assert.Throws<System.Exception>(() => LinkFileService.originalPathFrom(original));
        }
    }
}
