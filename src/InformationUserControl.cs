using System;
using System.Windows.Forms;

namespace Talnoren {
    public partial class InformationUserControl : UserControl {
        //Members

        protected IInformationBackend informationCtrl;
        protected IDbCtrl dbCtrl;

        //Constructors
        public InformationUserControl() {
            InitializeComponent();
        }

        //Public methods
        public void SetInformationBackend(IInformationBackend __informationCtrl) {
            informationCtrl = __informationCtrl;
        }

        public void setDbCtrl(IDbCtrl __dbCtrl) {
            dbCtrl = __dbCtrl;
        }

        /// <summary>
        /// Refreshes the account's information from the service, then shows the stored values. A
        /// failed refresh is only logged: the values known so far are shown.
        /// </summary>
        public void UpdateTexts() {
            try {
                informationCtrl.UpdateInformation();
            } catch (Exception exception) {
                Util.WriteExceptionLog(exception);
            }

            this.Text = "Informations TalnoRen Outlook";
            this.versionLabel.Text = "Version : " + dbCtrl.GetProductVersion();
            this.contactLabel.Text = "Contact : " + dbCtrl.GetContact();
            this.usernameLabel.Text = "Utilisateur : " + dbCtrl.GetUsername();
            this.offerLabel.Text = "Offre : " + dbCtrl.GetOfferLabel();
            this.expiryDateLabel.Text = "Date d'expiration : " + dbCtrl.GetLastExpiryDate();
            this.closeButton.Text = "Fermer";
        }

        //Private methods

        private void closeButton_Click(object sender, EventArgs e) {
            this.ParentForm.Close();
        }
    }
}
