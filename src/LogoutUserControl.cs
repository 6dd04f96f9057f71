/*
 * Logout confirmation panel that forwards its button click to an ILogoutBackend injected through
 * SetLogoutBackend, with captions supplied by UpdateTexts.
 */
using System;
using System.Windows.Forms;

namespace Talnoren {
    public partial class LogoutUserControl : UserControl {
        //Members

        protected ILogoutBackend logoutCtrl;

        //Constructors
        public LogoutUserControl() {
            InitializeComponent();
        }

        //Public methods
        public void SetLogoutBackend(ILogoutBackend __logoutCtrl) {
            logoutCtrl = __logoutCtrl;
        }
        public void UpdateTexts() {
            this.Text = "Déconnexion TalnoRen Outlook";
            this.descriptionLabel.Text = "Êtes-vous sûr de vouloir vous déconnecter de TalnoRen ?";
            this.confirmationLabel.Text = "Confirmation de la déconnexion";
            this.logoutButton.Text = "Se déconnecter";
        }

        //Private methods

        private void logoutButton_Click(object sender, EventArgs e) {
            try {
                logoutCtrl.Logout();
            } catch (Exception exception) {
                Util.ShowError(exception.Message);
                // Returning here keeps the form open after a failed logout, so it closes only when
                // Logout returns normally.
                return;
            }

            this.ParentForm.Close();
        }
    }
}
