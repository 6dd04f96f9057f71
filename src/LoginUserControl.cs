/*
 * Login panel that collects an email and a password in two text boxes showing placeholder prompts,
 * then hands them to an injected ILoginBackend. UpdateTexts fills in the captions and puts the
 * placeholders into the boxes, and the Enter and Leave handlers swap them out and back in as focus
 * moves. The login button and the three links all call the backend, so SetLoginBackend must be
 * called before the user can click. A successful login closes the hosting form, while a failure
 * shows the exception message and keeps the form open.
 */
using System;
using System.Windows.Forms;

namespace Talnoren {
    public partial class LoginUserControl : UserControl {
        //Members
        protected ILoginBackend loginCtrl;
        /// <summary>
        /// The placeholder also marks a field as unfilled: a box whose text equals it is treated as
        /// empty.
        /// </summary>
        protected string usernamePlaceholder;
        protected string passwordPlaceholder;

        //Constructors
        public LoginUserControl() {
            InitializeComponent();
        }


        //Public methods
        public void SetLoginBackend(ILoginBackend __loginCtrl) {
            loginCtrl = __loginCtrl;
        }

        /// <summary>
        /// The placeholder fields are set before being copied into the boxes, because the focus
        /// handlers compare against these fields.
        /// </summary>
        public void UpdateTexts() {
            this.usernamePlaceholder = "Email";
            this.passwordPlaceholder = "Mot de passe";

            this.Text = "Connexion TalnoRen Outlook";
            this.descriptionLabel.Text = "TalnoRen Outlook vous permet d’envoyer des pièces jointes volumineuses (jusqu’à 2Go).\n" +
                                         "À partir du poids fixé par vos soins, TalnoRen Outlook se substitue à votre envoi et un lien de téléchargement est inséré dans les messages à l’attention de vos destinataires.";
            this.informationLabel.Text = "Merci de saisir votre identifiant (adresse email)\net votre mot de passe TalnoRen.";
            this.loginButton.Text = "Connexion";
            this.registerLinkLabel.Text = "Inscription";
            this.helpLinkLabel.Text = "Aide";
            this.forgetPasswordLinkLabel.Text = "Mot de passe oublié";
            this.usernameTextBox.Text = this.usernamePlaceholder;
            this.passwordTextBox.Text = this.passwordPlaceholder;
        }


        private void usernameTextBox_Enter(object sender, EventArgs e) {
            if (this.usernameTextBox.Text == this.usernamePlaceholder) {
                this.usernameTextBox.Text = "";
            }
        }

        private void usernameTextBox_Leave(object sender, EventArgs e) {
            if (String.IsNullOrWhiteSpace(this.usernameTextBox.Text)) {
                this.usernameTextBox.Text = this.usernamePlaceholder;
            }
        }

        private void passwordTextBox_Enter(object sender, EventArgs e) {
            // The box is cleared only while the placeholder is showing, so text the user already
            // typed is kept on re-entry.
            if (this.passwordTextBox.Text == this.passwordPlaceholder) {
                this.passwordTextBox.Text = "";
                // Masking starts only once the placeholder is gone, so the prompt itself stays
                // readable.
                this.passwordTextBox.UseSystemPasswordChar = true;
            }
        }

        private void passwordTextBox_Leave(object sender, EventArgs e) {
            // Whitespace-only input counts as empty and is replaced by the placeholder, with
            // masking turned off again.
            if (String.IsNullOrWhiteSpace(this.passwordTextBox.Text)) {
                this.passwordTextBox.Text = this.passwordPlaceholder;
                this.passwordTextBox.UseSystemPasswordChar = false;
            }
        }

        private void loginButton_Click(object sender, EventArgs e) {
            // Both fields must differ from their placeholders, or the click does nothing.
            if (this.passwordTextBox.Text != this.passwordPlaceholder && this.usernameTextBox.Text != this.usernamePlaceholder) {
                try {
                    this.loginCtrl.LoginWith(this.usernameTextBox.Text, this.passwordTextBox.Text);
                    // This line runs only if LoginWith returned without throwing.
                    this.ParentForm.Close();
                } catch (Exception exception) {
                    Util.ShowError(exception.Message);
                }
            }
        }

        private void forgetPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            loginCtrl.ForgetPassword(this.passwordTextBox.Text);
        }

        private void helpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            loginCtrl.Help();
        }

        private void registerLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            loginCtrl.Register();
        }
    }
}
