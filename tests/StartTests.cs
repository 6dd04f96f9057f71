/*
 * Checks the add-in's state around Outlook's start and quit. The ribbon follows whether a token is
 * stored, and startup writes the versions to the log. The stored session still loads without
 * Outlook's secure temp folder registry value, and quitting empties the add-in's temp folder. The
 * log test searches only what was appended during its own run, using the file's earlier length as
 * the offset.
 */
using System;
using System.IO;
using Microsoft.Win32;
using OutlookStandIn;
using Xunit;

namespace Talnoren.Tests
{
    public class StartTests
    {
        [Fact]
        public void SignedOut_TheRibbonShowsTheRedConnexionAloneAndStartupLogsTheVersions()
        {
            // Records the log's length before the run, or 0 when there is no log yet.
            long logged = File.Exists(Util.LogFilePath) ? new FileInfo(Util.LogFilePath).Length : 0;
            using (Outlook outlook = Outlook.SignedOut())
            {
                string ribbon = outlook.Do("ribbon");

                Assert.Contains("Connexion à TalnoRen (visible)", ribbon);
                Assert.Contains("Paramétrage (hidden)", ribbon);
                Assert.Contains("Invitation à déposer des fichiers (hidden)", ribbon);
                Assert.Contains("Informations (hidden)", ribbon);
            }
            // The substring starting at the old length leaves only this run's lines.
            string log = File.ReadAllText(Util.LogFilePath).Substring((int)logged);
            Assert.Contains("[Version] " + GlobalVariable.VersionString, log);
            Assert.Contains("[Windows version] ", log);
            Assert.Contains("[Outlook version] 16.0", log);
        }

        [Fact]
        public void WithAStoredToken_TheRibbonShowsTheGreenConnexionAndTheOtherButtons()
        {
            GlobalVariable.DbCtrl.Reset();
            // No service check is needed here: a stored value is enough for the signed-in ribbon.
            GlobalVariable.DbCtrl.SetToken("a-token-stored-by-an-earlier-run");
            using (var outlook = Outlook.SignedInAsBefore())
            {
                string ribbon = outlook.Do("ribbon");

                Assert.Contains("Connecté à TalnoRen (visible)", ribbon);
                Assert.Contains("Paramétrage (visible)", ribbon);
                Assert.Contains("Invitation à déposer des fichiers (visible)", ribbon);
                Assert.Contains("Informations (visible)", ribbon);
            }
        }

        [Fact]
        public void WithoutOutlooksSecureTempFolder_TheStoredSessionIsStillLoaded()
        {
            GlobalVariable.DbCtrl.Reset();
            GlobalVariable.DbCtrl.SetToken("a-token-stored-by-an-earlier-run");
            // Removes Outlook's secure temp folder value from the registry before the store is
            // loaded.
            using (RegistryKey security = Registry.CurrentUser.CreateSubKey(OutlookHost.OutlookKey + @"\Security"))
                security.DeleteValue("OutlookSecureTempFolder", false);

            var dbCtrl = new TalnoRenDbCtrl();
            dbCtrl.Load();

            // Loading still reports signed in from the stored token.
            Assert.True(dbCtrl.IsSigned());
        }

        [Fact]
        public void Quit_EmptiesTheAddinTempFolder()
        {
            using (Outlook outlook = Outlook.SignedOut())
            {
                string leftOver = Path.Combine(GlobalVariable.LocalTempPath, "left-over.txt");
                File.WriteAllText(leftOver, "from this session");

                outlook.Do("quit");

                // The file written during the session is gone once the process has quit.
                Assert.False(File.Exists(leftOver));
            }
        }
    }
}
