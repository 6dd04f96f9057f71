using System;
using Xunit;

namespace Talnoren.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Opens the login form from the ribbon, fills both boxes and presses the button. The
        /// returned text is what the process printed after the press, so callers can see whether
        /// the form is still shown or an error dialog came up.
        /// </summary>
        static string SignIn(Outlook outlook, string password)
        {
            outlook.Do("click Connexion à TalnoRen");
            outlook.Do("type usernameTextBox " + Outlook.Email);
            outlook.Do("type passwordTextBox " + password);
            return outlook.Do("press Connexion");
        }

        /// <summary>
        /// Loads a fresh store instead of reading GlobalVariable.DbCtrl, so it sees what the
        /// Outlook process wrote. An empty string here means no session is kept.
        /// </summary>
        static string StoredToken()
        {
            var dbCtrl = new TalnoRenDbCtrl();
            dbCtrl.Load();
            return dbCtrl.GetToken();
        }

        [Fact]
        public void SignIn_KeepsTheSessionClosesTheFormAndTurnsTheRibbonGreen()
        {
            using (Outlook outlook = Outlook.SignedOut())
            {
                string afterLogin = SignIn(outlook, Outlook.Password);

                // The form's title missing from the printed output means the login form closed
                // after a successful login.
                Assert.DoesNotContain("Connexion TalnoRen Outlook", afterLogin);
                Assert.Contains("Connecté à TalnoRen (visible)", outlook.Do("ribbon"));
            }
            // The store is loaded only after Dispose has made the process quit, so the username,
            // ids and token it kept are read back.
            var stored = new TalnoRenDbCtrl();
            stored.Load();
            Assert.Equal(Outlook.Email, stored.GetUsername());
            Assert.Equal(12, stored.GetClientId());
            Assert.Equal(34, stored.GetUserId());
            // Service sends the token as the Authorization header of an empty POST. A live session
            // answers with the account's offer under result.
            Assert.Equal("Offre Pro", (string)Outlook.Service(GlobalVariable.Domain + "userInformation", stored.GetToken())["result"]["offre"]);
            // A new process started without a reset has to read the stored session and show the
            // connected button again.
            using (var restarted = Outlook.SignedInAsBefore())
                Assert.Contains("Connecté à TalnoRen (visible)", restarted.Do("ribbon"));
        }

        [Fact]
        public void SignIn_RefusedOrIncomplete_KeepsTheFormOpenAndStaysSignedOut()
        {
            using (Outlook outlook = Outlook.SignedOut())
            {
                string refused = SignIn(outlook, "wrong-password");
                // A refused password opens an error dialog, and pressing OK on it returns to the
                // still-open login form.
                Assert.Contains("Identifiant ou mot de passe incorrect.", refused);
                Assert.Contains("Connexion TalnoRen Outlook", outlook.Do("press OK"));

                // A box still showing its placeholder: nothing happens.
                outlook.Do("type passwordTextBox Mot de passe");
                // The password box now holds its own placeholder text. The checks below show that
                // both the form is still open and no refusal was printed, so no login was
                // attempted.
                string placeholder = outlook.Do("press Connexion");
                Assert.Contains("Connexion TalnoRen Outlook", placeholder);
                Assert.DoesNotContain("incorrect", placeholder);

                // The ribbon still shows the signed-out button after both attempts.
                Assert.Contains("Connexion à TalnoRen (visible)", outlook.Do("ribbon"));
            }
            // An empty token shows that neither failed attempt stored a session.
            Assert.Equal("", StoredToken());
        }

        [Fact]
        public void SignInLinks_OpenTheProductPages()
        {
            using (Outlook outlook = Outlook.SignedOut())
            {
                outlook.Do("click Connexion à TalnoRen");

                // Under Mono no program opens a web page: the error shows that the page was asked for.
                foreach (var link in new[] { Tuple.Create("Inscription", "Register"), Tuple.Create("Aide", "Help"), Tuple.Create("Mot de passe oublié", "ForgetPassword") })
                {
                    // Each pair is a link's label and the NativeLogin method expected in the stack
                    // trace. The trace shows that this button's handler reached Process.Start.
                    string opened = outlook.Do("press " + link.Item1);
                    Assert.Contains("at System.Diagnostics.Process.Start", opened);
                    Assert.Contains("at Talnoren.NativeLogin." + link.Item2, opened);
                }
            }
        }

        [Fact]
        public void SignOut_EndsTheSessionResetsTheStateAndTurnsTheRibbonRed()
        {
            using (Outlook outlook = Outlook.SignedIn())
            {
                // The token is kept before signing out so the service can be asked about it
                // afterwards.
                string token = StoredToken();

                outlook.Do("click Connecté à TalnoRen");
                // The sign-out window's title is gone from the output after the press, so the
                // window closed.
                Assert.DoesNotContain("Déconnexion TalnoRen Outlook", outlook.Do("press Se déconnecter"));

                Assert.Contains("Connexion à TalnoRen (visible)", outlook.Do("ribbon"));
                Assert.Equal("", StoredToken());
                // The service now refuses the old token, so signing out ended the session on the
                // server as well as locally. Service reads the error body from the refused
                // response.
                Assert.Contains("Session inconnue", (string)Outlook.Service(GlobalVariable.Domain + "userInformation", token)["error"]);
            }
        }

        [Fact]
        public void Settings_ShowTheThresholdInMoAndStoreItInBytes()
        {
            using (Outlook outlook = Outlook.SignedIn())
            {
                // SignedIn stores 10485760 bytes by default, shown as 10: 10485760 / 1048576 = 10
                // Mo.
                Assert.Contains("sizeThresholdTextBox: 10", outlook.Do("click Paramétrage"));
                outlook.Do("type sizeThresholdTextBox 5");
                Assert.DoesNotContain("Paramétrage TalnoRen Outlook", outlook.Do("press Valider"));
            }
            // A restarted process shows 5, so the accepted value persisted.
            using (var restarted = Outlook.SignedInAsBefore())
                Assert.Contains("sizeThresholdTextBox: 5", restarted.Do("click Paramétrage"));
            var stored = new TalnoRenDbCtrl();
            stored.Load();
            // The 5 Mo typed in the form is stored as 5 × 1048576 = 5242880 bytes.
            Assert.Equal(5242880, stored.GetAttachmentSizeThreshold());
        }

        [Fact]
        public void Settings_RefuseTextNegativeSizesAndSizesPastOutlooksLimit()
        {
            using (Outlook outlook = Outlook.SignedIn())
            {
                outlook.Do("click Paramétrage");
                // Each case pairs an input with its error: text that is not an integer, a negative
                // number, and 21, which is past the 20 Mo cap. Pressing OK on the error returns to
                // the settings form, which is still open.
                foreach (var input in new[] {
                    Tuple.Create("cinq", "Veuillez saisir un nombre entier"),
                    Tuple.Create("-3", "Le poids saisi n'est pas valide"),
                    Tuple.Create("21", "Le poids saisi ne doit pas dépassé le 20 Mo") })
                {
                    outlook.Do("type sizeThresholdTextBox " + input.Item1);
                    Assert.Contains(input.Item2, outlook.Do("press Valider"));
                    Assert.Contains("Paramétrage TalnoRen Outlook", outlook.Do("press OK"));
                }
            }
            var stored = new TalnoRenDbCtrl();
            stored.Load();
            // None of the refused values was stored, so the threshold is still SignedIn's
            // 10485760.
            Assert.Equal(10485760, stored.GetAttachmentSizeThreshold());
        }

        [Fact]
        public void Invitation_OpensTheFilePageFromTheButton()
        {
            using (Outlook outlook = Outlook.SignedIn())
            {
                string opened = outlook.Do("click Invitation à déposer des fichiers");

                // Under Mono no program opens a web page: the error shows that the page was asked for.
                Assert.Contains("at System.Diagnostics.Process.Start", opened);
                // The stack trace names the ribbon button's click handler as the caller of
                // Process.Start.
                Assert.Contains("at Talnoren.AddinModule.InvitationButton_OnClick", opened);
            }
        }

        [Fact]
        public void Information_ShowsTheProductAndTheAccountRefreshedFromTheService()
        {
            // A first session signs in and quits at once, so the next process starts from stored
            // state only.
            Outlook.SignedIn().Dispose();
            // A new session knows the offer and expiry date only from the service.
            using (var outlook = Outlook.SignedInAsBefore())
            {
                outlook.Do("click Informations");
                // The dialog command prints the text of the open information window.
                string information = outlook.Do("dialog");

                // The version and contact lines come from GlobalVariable constants, so these
                // checks follow them.
                Assert.Contains("Version : " + GlobalVariable.VersionString, information);
                Assert.Contains("Contact : " + GlobalVariable.ContactString, information);
                Assert.Contains("Utilisateur : " + Outlook.Email, information);
                Assert.Contains("Offre : Offre Pro", information);
                Assert.Contains("Date d'expiration : 31/12/2027", information);
            }
        }
    }
}
