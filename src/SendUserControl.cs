/*
 * A panel hosted inside a parent form asks whether attachments go out through TalnoRen and
 * collects the options: an encryption key, a send password, download feedback, deletion after
 * download and two counts from 1 to 30. The constructor builds the controls and presets the result
 * to Abort. UpdateTexts must run before the lists are used, because it fills them and sets
 * TrueStr, which the handlers and GetSendConfigurationData compare against. Each of the three
 * buttons stores an UploadChoice and closes ParentForm. The caller then reads UserChoice and, on
 * Yes, GetSendConfigurationData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnoren {
    public class SendUserControl : UserControl {

        /// <summary>
        /// Starts as Abort, so closing the form without pressing a button reads as an abort.
        /// </summary>
        protected UploadChoice userChoice;
        /// <summary>
        /// optionLabel shows one of these two strings, and optionLabel_LinkClicked picks between
        /// them from optionLayout.Visible.
        /// </summary>
        protected String showOptionStr, hideOptionStr;
        /// <summary>
        /// TrueStr and FalseStr are the items of both Yes/No lists. A lock counts as chosen when
        /// SelectedItem.Equals(TrueStr).
        /// </summary>
        protected string TrueStr, FalseStr, EmailStr, SmsStr, OtherStr;

        /// <summary>
        /// Dispose releases this container only when it is non-null, and InitializeComponent never
        /// assigns it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private FlowLayoutPanel mainLayout;
        private FlowLayoutPanel flowLayoutPanel11;
        private Label informationLabel;
        private FlowLayoutPanel flowLayoutPanel12;
        private LinkLabel optionLabel;
        private FlowLayoutPanel optionLayout;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label encryptionLabel;
        private ComboBox encryptionComboBox;
        private TableLayoutPanel encryptionLayout;
        private FlowLayoutPanel flowLayoutPanel5;
        private Label keyLabel;
        private TextBox keyTextBox;
        private FlowLayoutPanel flowLayoutPanel6;
        private Label keyConfirmationLabel;
        private TextBox keyConfirmationTextBox;
        private FlowLayoutPanel flowLayoutPanel4;
        private Label lockdownLabel;
        private ComboBox lockdownComboBox;
        private TableLayoutPanel lockdownLayout;
        private FlowLayoutPanel flowLayoutPanel8;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private FlowLayoutPanel flowLayoutPanel9;
        private Label passwordConfirmationLabel;
        private TextBox passwordConfirmationTextBox;
        private TableLayoutPanel otherOptionLayout;
        private TableLayoutPanel booleanLayout;
        private CheckBox downloadFeedbackCheckBox;
        private CheckBox deleteFilesAfterDownloadCheckBox;
        private TableLayoutPanel tableLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label availablityLabel;
        private ComboBox availablityComboBox;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label sendLifetimeLabel;
        private ComboBox sendLifetimeComboBox;
        private FlowLayoutPanel buttonLayout;
        private Button cancelButton;
        private Button ignoreButton;
        private Button acceptButton;
        private Label noteLabel;

        public SendUserControl() {
            InitializeComponent();
            userChoice = UploadChoice.Abort;
        }

        /// <summary>
        /// Holds Abort until one of the three buttons sets it.
        /// </summary>
        public UploadChoice UserChoice() {
            return userChoice;
        }

        /// <summary>
        /// Takes a snapshot of the controls as they are now. Before UpdateTexts, SelectedItem is
        /// null and this throws a NullReferenceException.
        /// </summary>
        public SendConfigurationData GetSendConfigurationData() {
            SendConfigurationData data = new SendConfigurationData();
            data.IsFilesLocked = encryptionComboBox.SelectedItem.Equals(TrueStr);
            // The key comes from the confirmation box. It is copied even when encryption is off;
            // acceptButton_Click only checks that the two boxes match when encryption is on.
            data.FilesLockKey = keyConfirmationTextBox.Text;
            data.IsSendLocked = lockdownComboBox.SelectedItem.Equals(TrueStr);
            data.SendLockKey = passwordConfirmationTextBox.Text;
            data.NeedDowloadFeedback = downloadFeedbackCheckBox.Checked;
            data.NeedDeleteFilesAfterDownload = deleteFilesAfterDownloadCheckBox.Checked;
            // The items are boxed ints, so they round-trip through ToString. For example, the
            // default item 15 gives "15" and then 15.
            data.Availablity = Int32.Parse(availablityComboBox.SelectedItem.ToString());
            data.SendLifetime = Int32.Parse(sendLifetimeComboBox.SelectedItem.ToString());
            return data;
        }

        public void UpdateTexts() {
            // These strings are assigned first because setting SelectedIndex below raises
            // SelectedIndexChanged, whose handlers compare against TrueStr.
            TrueStr = "Oui";
            FalseStr = "Non";
            EmailStr = "Email";
            SmsStr = "sms";
            OtherStr = "Autre";
            showOptionStr = "[Accéder aux options d’envoi et suivi TalnoRen]";
            hideOptionStr = "[Masquer les options d’envoi et suivi TalnoRen]";

            this.Text = "Envoi des fichiers par TalnoRen Outlook";
            // The threshold read from GlobalVariable.DbCtrl is cast to UInt64 and formatted by
            // Util.GetNormalizedSize.
            informationLabel.Text = "TalnoRen Outlook est configuré pour envoyer vos pièces jointes sous formes de liens de téléchargement sécurisés intégrés à votre message " +
                                    "à partir d’un volume total de " + Util.GetNormalizedSize((UInt64)GlobalVariable.DbCtrl.GetAttachmentSizeThreshold());
            optionLabel.Text = showOptionStr;
            noteLabel.Text = "* Seuls les fichiers n’excédant pas les limites de la messagerie seront envoyés.";

            encryptionLabel.Text = "Souhaitez vous chiffrer cet envoi :";
            keyLabel.Text = "Définir clé de chiffrement :";
            keyConfirmationLabel.Text = "Confirmer clé de chiffrement :";

            lockdownLabel.Text = "Protéger l'envoi des fichier(s) par mot de passe :";
            passwordLabel.Text = "Définir mot de passe :";
            passwordConfirmationLabel.Text = "Confirmer mot de passe :";

            downloadFeedbackCheckBox.Text = "Obtenir un accusé de téléchargement :";
            deleteFilesAfterDownloadCheckBox.Text = "Supprimer les fichiers après le téléchargement :";
            availablityLabel.Text = "Durée de disponibilité des nouveaux fichiers :";
            sendLifetimeLabel.Text = "Durée de vie de l'envoi :";

            cancelButton.Text = "Revenir à la rédaction";
            ignoreButton.Text = "Envoyer sans TalnoRen *";
            acceptButton.Text = "Envoyer avec TalnoRen";

            // Clearing first keeps a repeated call from listing Non/Oui twice. Index 0 is always
            // FalseStr and index 1 is TrueStr.
            encryptionComboBox.Items.Clear();
            encryptionComboBox.Items.Add(FalseStr);
            encryptionComboBox.Items.Add(TrueStr);

            lockdownComboBox.Items.Clear();
            lockdownComboBox.Items.Add(FalseStr);
            lockdownComboBox.Items.Add(TrueStr);

            // optionLabel was just set to showOptionStr, so this always collapses the options.
            optionLayout.Visible = optionLabel.Text == hideOptionStr;
            encryptionComboBox.SelectedIndex = 0;
            lockdownComboBox.SelectedIndex = 0;
            encryptionLayout.Visible = encryptionComboBox.SelectedIndex == 1;
            lockdownLayout.Visible = lockdownComboBox.SelectedIndex == 1;

            // The choices run from 1 to 30. Items are appended without clearing, so a second call
            // lists 1 to 30 twice.
            for (int i = 1; i <= 30; i++) {
                availablityComboBox.Items.Add(i);
                sendLifetimeComboBox.Items.Add(i);
            }
            // Values start at 1, so index 14 selects 15 in both lists.
            availablityComboBox.SelectedIndex = 14;
            sendLifetimeComboBox.SelectedIndex = 14;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds nested panels, with optionLayout holding the lock rows and the other options, and
        /// wires the event handlers. Layout is suspended on every container during setup and
        /// resumed at the end, so sizes are computed once.
        /// </summary>
        private void InitializeComponent() {
            booleanLayout = new TableLayoutPanel();
            downloadFeedbackCheckBox = new CheckBox();
            deleteFilesAfterDownloadCheckBox = new CheckBox();
            availablityComboBox = new ComboBox();
            availablityLabel = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            sendLifetimeLabel = new Label();
            sendLifetimeComboBox = new ComboBox();
            informationLabel = new Label();
            flowLayoutPanel3 = new FlowLayoutPanel();
            encryptionLabel = new Label();
            encryptionComboBox = new ComboBox();
            flowLayoutPanel4 = new FlowLayoutPanel();
            lockdownLabel = new Label();
            lockdownComboBox = new ComboBox();
            encryptionLayout = new TableLayoutPanel();
            flowLayoutPanel5 = new FlowLayoutPanel();
            keyLabel = new Label();
            keyTextBox = new TextBox();
            flowLayoutPanel6 = new FlowLayoutPanel();
            keyConfirmationLabel = new Label();
            keyConfirmationTextBox = new TextBox();
            lockdownLayout = new TableLayoutPanel();
            flowLayoutPanel8 = new FlowLayoutPanel();
            passwordLabel = new Label();
            passwordTextBox = new TextBox();
            flowLayoutPanel9 = new FlowLayoutPanel();
            passwordConfirmationLabel = new Label();
            passwordConfirmationTextBox = new TextBox();
            cancelButton = new Button();
            acceptButton = new Button();
            otherOptionLayout = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            mainLayout = new FlowLayoutPanel();
            flowLayoutPanel11 = new FlowLayoutPanel();
            flowLayoutPanel12 = new FlowLayoutPanel();
            optionLabel = new LinkLabel();
            optionLayout = new FlowLayoutPanel();
            buttonLayout = new FlowLayoutPanel();
            ignoreButton = new Button();
            noteLabel = new Label();
            booleanLayout.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            flowLayoutPanel4.SuspendLayout();
            encryptionLayout.SuspendLayout();
            flowLayoutPanel5.SuspendLayout();
            flowLayoutPanel6.SuspendLayout();
            lockdownLayout.SuspendLayout();
            flowLayoutPanel8.SuspendLayout();
            flowLayoutPanel9.SuspendLayout();
            otherOptionLayout.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            mainLayout.SuspendLayout();
            flowLayoutPanel11.SuspendLayout();
            flowLayoutPanel12.SuspendLayout();
            optionLayout.SuspendLayout();
            buttonLayout.SuspendLayout();
            SuspendLayout();

            // booleanLayout
            booleanLayout.AutoSize = true;
            booleanLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            booleanLayout.ColumnCount = 1;
            booleanLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            booleanLayout.Controls.Add(downloadFeedbackCheckBox, 0, 0);
            booleanLayout.Controls.Add(deleteFilesAfterDownloadCheckBox, 0, 1);
            booleanLayout.Dock = DockStyle.Fill;
            booleanLayout.Location = new Point(0, 0);
            booleanLayout.Margin = new Padding(0);
            booleanLayout.Name = "booleanLayout";
            booleanLayout.RowCount = 2;
            booleanLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            booleanLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            booleanLayout.Size = new Size(126, 120);
            booleanLayout.TabIndex = 0;

            // downloadFeedbackCheckBox
            downloadFeedbackCheckBox.Anchor = AnchorStyles.Right;
            downloadFeedbackCheckBox.AutoSize = true;
            downloadFeedbackCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            downloadFeedbackCheckBox.Location = new Point(43, 21);
            downloadFeedbackCheckBox.Name = "downloadFeedbackCheckBox";
            downloadFeedbackCheckBox.Size = new Size(80, 17);
            downloadFeedbackCheckBox.TabIndex = 1;
            downloadFeedbackCheckBox.Text = "checkBox1";
            downloadFeedbackCheckBox.TextAlign = ContentAlignment.MiddleRight;
            downloadFeedbackCheckBox.UseVisualStyleBackColor = true;

            // deleteFilesAfterDownloadCheckBox
            deleteFilesAfterDownloadCheckBox.Anchor = AnchorStyles.Right;
            deleteFilesAfterDownloadCheckBox.AutoSize = true;
            deleteFilesAfterDownloadCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            deleteFilesAfterDownloadCheckBox.Location = new Point(43, 81);
            deleteFilesAfterDownloadCheckBox.Name = "deleteFilesAfterDownloadCheckBox";
            deleteFilesAfterDownloadCheckBox.Size = new Size(80, 17);
            deleteFilesAfterDownloadCheckBox.TabIndex = 1;
            deleteFilesAfterDownloadCheckBox.Text = "checkBox1";
            deleteFilesAfterDownloadCheckBox.TextAlign = ContentAlignment.MiddleRight;
            deleteFilesAfterDownloadCheckBox.UseVisualStyleBackColor = true;

            // availablityComboBox
            availablityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            availablityComboBox.FormattingEnabled = true;
            availablityComboBox.Location = new Point(3, 16);
            availablityComboBox.Name = "availablityComboBox";
            availablityComboBox.Size = new Size(121, 21);
            availablityComboBox.TabIndex = 1;

            // availablityLabel
            availablityLabel.AutoSize = true;
            availablityLabel.Location = new Point(3, 0);
            availablityLabel.Name = "availablityLabel";
            availablityLabel.Size = new Size(35, 13);
            availablityLabel.TabIndex = 2;
            availablityLabel.Text = "label1";

            // flowLayoutPanel1
            flowLayoutPanel1.Anchor = AnchorStyles.Left;
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(availablityLabel);
            flowLayoutPanel1.Controls.Add(availablityComboBox);
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(0, 10);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(127, 40);
            flowLayoutPanel1.TabIndex = 3;
            flowLayoutPanel1.WrapContents = false;

            // flowLayoutPanel2
            flowLayoutPanel2.Anchor = AnchorStyles.Left;
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.Controls.Add(sendLifetimeLabel);
            flowLayoutPanel2.Controls.Add(sendLifetimeComboBox);
            flowLayoutPanel2.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel2.Location = new Point(0, 70);
            flowLayoutPanel2.Margin = new Padding(0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(127, 40);
            flowLayoutPanel2.TabIndex = 3;
            flowLayoutPanel2.WrapContents = false;

            // sendLifetimeLabel
            sendLifetimeLabel.AutoSize = true;
            sendLifetimeLabel.Location = new Point(3, 0);
            sendLifetimeLabel.Name = "sendLifetimeLabel";
            sendLifetimeLabel.Size = new Size(35, 13);
            sendLifetimeLabel.TabIndex = 2;
            sendLifetimeLabel.Text = "label1";

            // sendLifetimeComboBox
            sendLifetimeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            sendLifetimeComboBox.FormattingEnabled = true;
            sendLifetimeComboBox.Location = new Point(3, 16);
            sendLifetimeComboBox.Name = "sendLifetimeComboBox";
            sendLifetimeComboBox.Size = new Size(121, 21);
            sendLifetimeComboBox.TabIndex = 1;

            // informationLabel
            informationLabel.Anchor = AnchorStyles.None;
            informationLabel.AutoSize = true;
            informationLabel.Location = new Point(3, 0);
            informationLabel.Name = "informationLabel";
            informationLabel.Size = new Size(35, 13);
            informationLabel.TabIndex = 4;
            informationLabel.Text = "label3";
            informationLabel.TextAlign = ContentAlignment.MiddleCenter;

            // flowLayoutPanel3
            flowLayoutPanel3.Anchor = AnchorStyles.None;
            flowLayoutPanel3.AutoSize = true;
            flowLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel3.Controls.Add(encryptionLabel);
            flowLayoutPanel3.Controls.Add(encryptionComboBox);
            flowLayoutPanel3.Location = new Point(63, 20);
            flowLayoutPanel3.Margin = new Padding(0, 20, 0, 0);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new Size(168, 27);
            flowLayoutPanel3.TabIndex = 6;
            flowLayoutPanel3.WrapContents = false;

            // encryptionLabel
            encryptionLabel.Anchor = AnchorStyles.None;
            encryptionLabel.AutoSize = true;
            encryptionLabel.Location = new Point(3, 7);
            encryptionLabel.Name = "encryptionLabel";
            encryptionLabel.Size = new Size(35, 13);
            encryptionLabel.TabIndex = 0;
            encryptionLabel.Text = "label5";
            encryptionLabel.TextAlign = ContentAlignment.MiddleRight;

            // encryptionComboBox
            encryptionComboBox.Anchor = AnchorStyles.None;
            encryptionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            encryptionComboBox.FormattingEnabled = true;
            encryptionComboBox.Location = new Point(44, 3);
            encryptionComboBox.Name = "encryptionComboBox";
            encryptionComboBox.Size = new Size(121, 21);
            encryptionComboBox.TabIndex = 1;
            encryptionComboBox.SelectedIndexChanged += new EventHandler(encryptionComboBox_SelectedIndexChanged);

            // flowLayoutPanel4
            flowLayoutPanel4.Anchor = AnchorStyles.None;
            flowLayoutPanel4.AutoSize = true;
            flowLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel4.Controls.Add(lockdownLabel);
            flowLayoutPanel4.Controls.Add(lockdownComboBox);
            flowLayoutPanel4.Location = new Point(63, 93);
            flowLayoutPanel4.Margin = new Padding(0, 20, 0, 0);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new Size(168, 27);
            flowLayoutPanel4.TabIndex = 6;
            flowLayoutPanel4.WrapContents = false;

            // lockdownLabel
            lockdownLabel.Anchor = AnchorStyles.None;
            lockdownLabel.AutoSize = true;
            lockdownLabel.Location = new Point(3, 7);
            lockdownLabel.Name = "lockdownLabel";
            lockdownLabel.Size = new Size(35, 13);
            lockdownLabel.TabIndex = 0;
            lockdownLabel.Text = "label5";
            lockdownLabel.TextAlign = ContentAlignment.MiddleRight;

            // lockdownComboBox
            lockdownComboBox.Anchor = AnchorStyles.None;
            lockdownComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            lockdownComboBox.FormattingEnabled = true;
            lockdownComboBox.Location = new Point(44, 3);
            lockdownComboBox.Name = "lockdownComboBox";
            lockdownComboBox.Size = new Size(121, 21);
            lockdownComboBox.TabIndex = 1;
            lockdownComboBox.SelectedIndexChanged += new EventHandler(lockdownComboBox_SelectedIndexChanged);

            // encryptionLayout
            encryptionLayout.Anchor = AnchorStyles.None;
            encryptionLayout.AutoSize = true;
            encryptionLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            encryptionLayout.ColumnCount = 2;
            encryptionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            encryptionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            encryptionLayout.Controls.Add(flowLayoutPanel5, 0, 0);
            encryptionLayout.Controls.Add(flowLayoutPanel6, 1, 0);
            encryptionLayout.Location = new Point(0, 47);
            encryptionLayout.Margin = new Padding(0);
            encryptionLayout.Name = "encryptionLayout";
            encryptionLayout.RowCount = 1;
            encryptionLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            encryptionLayout.Size = new Size(294, 26);
            encryptionLayout.TabIndex = 7;

            // flowLayoutPanel5
            flowLayoutPanel5.Anchor = AnchorStyles.None;
            flowLayoutPanel5.AutoSize = true;
            flowLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel5.Controls.Add(keyLabel);
            flowLayoutPanel5.Controls.Add(keyTextBox);
            flowLayoutPanel5.Location = new Point(0, 0);
            flowLayoutPanel5.Margin = new Padding(0);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new Size(147, 26);
            flowLayoutPanel5.TabIndex = 6;
            flowLayoutPanel5.WrapContents = false;

            // keyLabel
            keyLabel.Anchor = AnchorStyles.None;
            keyLabel.AutoSize = true;
            keyLabel.Location = new Point(3, 6);
            keyLabel.Name = "keyLabel";
            keyLabel.Size = new Size(35, 13);
            keyLabel.TabIndex = 0;
            keyLabel.Text = "label5";
            keyLabel.TextAlign = ContentAlignment.MiddleRight;

            // keyTextBox
            keyTextBox.Location = new Point(44, 3);
            keyTextBox.Name = "keyTextBox";
            keyTextBox.Size = new Size(100, 20);
            keyTextBox.TabIndex = 2;
            keyTextBox.TextAlign = HorizontalAlignment.Center;
            keyTextBox.UseSystemPasswordChar = true;

            // flowLayoutPanel6
            flowLayoutPanel6.Anchor = AnchorStyles.None;
            flowLayoutPanel6.AutoSize = true;
            flowLayoutPanel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel6.Controls.Add(keyConfirmationLabel);
            flowLayoutPanel6.Controls.Add(keyConfirmationTextBox);
            flowLayoutPanel6.Location = new Point(147, 0);
            flowLayoutPanel6.Margin = new Padding(0);
            flowLayoutPanel6.Name = "flowLayoutPanel6";
            flowLayoutPanel6.Size = new Size(147, 26);
            flowLayoutPanel6.TabIndex = 6;
            flowLayoutPanel6.WrapContents = false;

            // keyConfirmationLabel
            keyConfirmationLabel.Anchor = AnchorStyles.None;
            keyConfirmationLabel.AutoSize = true;
            keyConfirmationLabel.Location = new Point(3, 6);
            keyConfirmationLabel.Name = "keyConfirmationLabel";
            keyConfirmationLabel.Size = new Size(35, 13);
            keyConfirmationLabel.TabIndex = 0;
            keyConfirmationLabel.Text = "label5";
            keyConfirmationLabel.TextAlign = ContentAlignment.MiddleRight;

            // keyConfirmationTextBox
            keyConfirmationTextBox.Location = new Point(44, 3);
            keyConfirmationTextBox.Name = "keyConfirmationTextBox";
            keyConfirmationTextBox.Size = new Size(100, 20);
            keyConfirmationTextBox.TabIndex = 2;
            keyConfirmationTextBox.TextAlign = HorizontalAlignment.Center;
            keyConfirmationTextBox.UseSystemPasswordChar = true;

            // lockdownLayout
            lockdownLayout.AutoSize = true;
            lockdownLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            lockdownLayout.ColumnCount = 2;
            lockdownLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            lockdownLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            lockdownLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            lockdownLayout.Controls.Add(flowLayoutPanel8, 0, 0);
            lockdownLayout.Controls.Add(flowLayoutPanel9, 1, 0);
            lockdownLayout.Location = new Point(0, 120);
            lockdownLayout.Margin = new Padding(0);
            lockdownLayout.Name = "lockdownLayout";
            lockdownLayout.RowCount = 1;
            lockdownLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            lockdownLayout.Size = new Size(294, 26);
            lockdownLayout.TabIndex = 7;

            // flowLayoutPanel8
            flowLayoutPanel8.Anchor = AnchorStyles.None;
            flowLayoutPanel8.AutoSize = true;
            flowLayoutPanel8.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel8.Controls.Add(passwordLabel);
            flowLayoutPanel8.Controls.Add(passwordTextBox);
            flowLayoutPanel8.Location = new Point(0, 0);
            flowLayoutPanel8.Margin = new Padding(0);
            flowLayoutPanel8.Name = "flowLayoutPanel8";
            flowLayoutPanel8.Size = new Size(147, 26);
            flowLayoutPanel8.TabIndex = 6;
            flowLayoutPanel8.WrapContents = false;

            // passwordLabel
            passwordLabel.Anchor = AnchorStyles.None;
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new Point(3, 6);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new Size(35, 13);
            passwordLabel.TabIndex = 0;
            passwordLabel.Text = "label5";
            passwordLabel.TextAlign = ContentAlignment.MiddleRight;

            // passwordTextBox
            passwordTextBox.Location = new Point(44, 3);
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.Size = new Size(100, 20);
            passwordTextBox.TabIndex = 2;
            passwordTextBox.TextAlign = HorizontalAlignment.Center;
            passwordTextBox.UseSystemPasswordChar = true;

            // flowLayoutPanel9
            flowLayoutPanel9.Anchor = AnchorStyles.None;
            flowLayoutPanel9.AutoSize = true;
            flowLayoutPanel9.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel9.Controls.Add(passwordConfirmationLabel);
            flowLayoutPanel9.Controls.Add(passwordConfirmationTextBox);
            flowLayoutPanel9.Location = new Point(147, 0);
            flowLayoutPanel9.Margin = new Padding(0);
            flowLayoutPanel9.Name = "flowLayoutPanel9";
            flowLayoutPanel9.Size = new Size(147, 26);
            flowLayoutPanel9.TabIndex = 6;
            flowLayoutPanel9.WrapContents = false;

            // passwordConfirmationLabel
            passwordConfirmationLabel.Anchor = AnchorStyles.None;
            passwordConfirmationLabel.AutoSize = true;
            passwordConfirmationLabel.Location = new Point(3, 6);
            passwordConfirmationLabel.Name = "passwordConfirmationLabel";
            passwordConfirmationLabel.Size = new Size(35, 13);
            passwordConfirmationLabel.TabIndex = 0;
            passwordConfirmationLabel.Text = "label5";
            passwordConfirmationLabel.TextAlign = ContentAlignment.MiddleRight;

            // passwordConfirmationTextBox
            passwordConfirmationTextBox.Location = new Point(44, 3);
            passwordConfirmationTextBox.Name = "passwordConfirmationTextBox";
            passwordConfirmationTextBox.Size = new Size(100, 20);
            passwordConfirmationTextBox.TabIndex = 2;
            passwordConfirmationTextBox.TextAlign = HorizontalAlignment.Center;
            passwordConfirmationTextBox.UseSystemPasswordChar = true;

            // cancelButton
            cancelButton.Anchor = AnchorStyles.Right;
            cancelButton.BackColor = Color.Gainsboro;
            cancelButton.FlatAppearance.BorderColor = Color.Gainsboro;
            cancelButton.FlatStyle = FlatStyle.Flat;
            cancelButton.Location = new Point(3, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(176, 34);
            cancelButton.TabIndex = 8;
            cancelButton.Text = "button1";
            cancelButton.UseVisualStyleBackColor = false;
            cancelButton.Click += new EventHandler(cancelButton_Click);

            // acceptButton
            acceptButton.Anchor = AnchorStyles.Left;
            acceptButton.BackColor = Color.FromArgb(90, 198, 242);
            acceptButton.FlatAppearance.BorderColor = Color.FromArgb(90, 198, 242);
            acceptButton.FlatStyle = FlatStyle.Flat;
            acceptButton.ForeColor = Color.White;
            acceptButton.Location = new Point(367, 3);
            acceptButton.Name = "acceptButton";
            acceptButton.Size = new Size(176, 34);
            acceptButton.TabIndex = 9;
            acceptButton.Text = "button3";
            acceptButton.UseVisualStyleBackColor = false;
            acceptButton.Click += new EventHandler(acceptButton_Click);

            // otherOptionLayout
            otherOptionLayout.Anchor = AnchorStyles.None;
            otherOptionLayout.AutoSize = true;
            otherOptionLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            otherOptionLayout.ColumnCount = 3;
            otherOptionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45.45454F));
            otherOptionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.090909F));
            otherOptionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45.45454F));
            otherOptionLayout.Controls.Add(tableLayoutPanel2, 2, 0);
            otherOptionLayout.Controls.Add(booleanLayout, 0, 0);
            otherOptionLayout.Location = new Point(7, 166);
            otherOptionLayout.Margin = new Padding(0, 20, 0, 0);
            otherOptionLayout.MinimumSize = new Size(0, 120);
            otherOptionLayout.Name = "otherOptionLayout";
            otherOptionLayout.RowCount = 1;
            otherOptionLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 75F));
            otherOptionLayout.Size = new Size(279, 120);
            otherOptionLayout.TabIndex = 10;

            // tableLayoutPanel2
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.Controls.Add(flowLayoutPanel1, 0, 0);
            tableLayoutPanel2.Controls.Add(flowLayoutPanel2, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(151, 0);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.Size = new Size(128, 120);
            tableLayoutPanel2.TabIndex = 11;

            // mainLayout
            mainLayout.AutoSize = true;
            mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mainLayout.Controls.Add(flowLayoutPanel11);
            mainLayout.Controls.Add(flowLayoutPanel12);
            mainLayout.Controls.Add(optionLayout);
            mainLayout.Controls.Add(buttonLayout);
            mainLayout.Controls.Add(noteLabel);
            mainLayout.FlowDirection = FlowDirection.TopDown;
            mainLayout.Location = new Point(0, 0);
            mainLayout.Margin = new Padding(0);
            mainLayout.Name = "mainLayout";
            mainLayout.Padding = new Padding(30, 0, 30, 20);
            mainLayout.Size = new Size(606, 437);
            mainLayout.TabIndex = 11;

            // flowLayoutPanel11
            flowLayoutPanel11.Anchor = AnchorStyles.None;
            flowLayoutPanel11.AutoSize = true;
            flowLayoutPanel11.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel11.Controls.Add(informationLabel);
            flowLayoutPanel11.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel11.Location = new Point(282, 3);
            flowLayoutPanel11.MaximumSize = new Size(600, 0);
            flowLayoutPanel11.Name = "flowLayoutPanel11";
            flowLayoutPanel11.Size = new Size(41, 13);
            flowLayoutPanel11.TabIndex = 13;

            // flowLayoutPanel12
            flowLayoutPanel12.Anchor = AnchorStyles.None;
            flowLayoutPanel12.AutoSize = true;
            flowLayoutPanel12.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel12.Controls.Add(optionLabel);
            flowLayoutPanel12.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel12.Location = new Point(270, 22);
            flowLayoutPanel12.Name = "flowLayoutPanel12";
            flowLayoutPanel12.Size = new Size(65, 13);
            flowLayoutPanel12.TabIndex = 14;

            // optionLabel
            optionLabel.ActiveLinkColor = Color.WhiteSmoke;
            optionLabel.Anchor = AnchorStyles.None;
            optionLabel.AutoSize = true;
            optionLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            optionLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            optionLabel.LinkColor = Color.FromArgb(90, 198, 242);
            optionLabel.Location = new Point(0, 0);
            optionLabel.Margin = new Padding(0);
            optionLabel.Name = "optionLabel";
            optionLabel.Size = new Size(65, 13);
            optionLabel.TabIndex = 15;
            optionLabel.TabStop = true;
            optionLabel.Text = "linkLabel1";
            optionLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(optionLabel_LinkClicked);

            // optionLayout
            optionLayout.Anchor = AnchorStyles.None;
            optionLayout.AutoSize = true;
            optionLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            optionLayout.Controls.Add(flowLayoutPanel3);
            optionLayout.Controls.Add(encryptionLayout);
            optionLayout.Controls.Add(flowLayoutPanel4);
            optionLayout.Controls.Add(lockdownLayout);
            optionLayout.Controls.Add(otherOptionLayout);
            optionLayout.FlowDirection = FlowDirection.TopDown;
            optionLayout.Location = new Point(156, 38);
            optionLayout.Margin = new Padding(0);
            optionLayout.Name = "optionLayout";
            optionLayout.Size = new Size(294, 286);
            optionLayout.TabIndex = 12;
            optionLayout.WrapContents = false;

            // buttonLayout
            buttonLayout.Anchor = AnchorStyles.None;
            buttonLayout.AutoSize = true;
            buttonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonLayout.Controls.Add(cancelButton);
            buttonLayout.Controls.Add(ignoreButton);
            buttonLayout.Controls.Add(acceptButton);
            buttonLayout.Location = new Point(30, 344);
            buttonLayout.Margin = new Padding(0, 20, 0, 0);
            buttonLayout.Name = "buttonLayout";
            buttonLayout.Size = new Size(546, 40);
            buttonLayout.TabIndex = 11;

            // ignoreButton
            ignoreButton.Anchor = AnchorStyles.Right;
            ignoreButton.BackColor = Color.Gainsboro;
            ignoreButton.FlatAppearance.BorderColor = Color.Gainsboro;
            ignoreButton.FlatStyle = FlatStyle.Flat;
            ignoreButton.Location = new Point(185, 3);
            ignoreButton.Name = "ignoreButton";
            ignoreButton.Size = new Size(176, 34);
            ignoreButton.TabIndex = 8;
            ignoreButton.Text = "button2";
            ignoreButton.UseVisualStyleBackColor = false;
            ignoreButton.Click += new EventHandler(ignoreButton_Click);

            // noteLabel
            noteLabel.Anchor = AnchorStyles.None;
            noteLabel.AutoSize = true;
            noteLabel.Location = new Point(285, 404);
            noteLabel.Margin = new Padding(0, 20, 0, 0);
            noteLabel.Name = "noteLabel";
            noteLabel.Size = new Size(35, 13);
            noteLabel.TabIndex = 15;
            noteLabel.Text = "label1";
            noteLabel.TextAlign = ContentAlignment.MiddleCenter;

            // SendUserControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            Controls.Add(mainLayout);
            Margin = new Padding(0);
            Name = "SendUserControl";
            Size = new Size(606, 437);

            booleanLayout.ResumeLayout(false);
            booleanLayout.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            encryptionLayout.ResumeLayout(false);
            encryptionLayout.PerformLayout();
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            flowLayoutPanel6.ResumeLayout(false);
            flowLayoutPanel6.PerformLayout();
            lockdownLayout.ResumeLayout(false);
            lockdownLayout.PerformLayout();
            flowLayoutPanel8.ResumeLayout(false);
            flowLayoutPanel8.PerformLayout();
            flowLayoutPanel9.ResumeLayout(false);
            flowLayoutPanel9.PerformLayout();
            otherOptionLayout.ResumeLayout(false);
            otherOptionLayout.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            mainLayout.ResumeLayout(false);
            mainLayout.PerformLayout();
            flowLayoutPanel11.ResumeLayout(false);
            flowLayoutPanel11.PerformLayout();
            flowLayoutPanel12.ResumeLayout(false);
            flowLayoutPanel12.PerformLayout();
            optionLayout.ResumeLayout(false);
            optionLayout.PerformLayout();
            buttonLayout.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the two key boxes only while the selected item is TrueStr.
        /// </summary>
        private void encryptionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            encryptionLayout.Visible = encryptionComboBox.SelectedItem.Equals(TrueStr);
        }

        /// <summary>
        /// Shows the two password boxes only while the selected item is TrueStr.
        /// </summary>
        private void lockdownComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            lockdownLayout.Visible = lockdownComboBox.SelectedItem.Equals(TrueStr);
        }

        /// <summary>
        /// ParentForm must be non-null: this control has to sit inside a form when a button is
        /// clicked.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            userChoice = UploadChoice.Abort;
            this.ParentForm.Close();
        }

        /// <summary>
        /// For each enabled lock the checks run in order: match, non-blank, no space, at least 8
        /// characters. The first failure throws, its message is shown through Util.ShowError, and
        /// the method returns with the form open and userChoice unchanged. For example, "abc defg"
        /// typed twice passes the first two checks and fails on the space; "abcdefg" fails on
        /// length 7.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e) {
            try {
                // The choices are read from the lists, as GetSendConfigurationData reads them, so
                // the checks also run while optionLayout is collapsed.
                if (encryptionComboBox.SelectedItem.Equals(TrueStr)) {
                    if (!keyTextBox.Text.Equals(keyConfirmationTextBox.Text)) {
                        throw new Exception("Mot de passe de chiffrement des fichiers différent");
                    }
                    // Runs after the match check, so two identical blank entries such as three
                    // spaces each stop here, not earlier.
                    if (string.IsNullOrWhiteSpace(keyTextBox.Text)) {
                        throw new Exception("Mot de passe de chiffrement des fichiers vide");
                    }
                    if (keyTextBox.Text.Contains(" ")) {
                        throw new Exception("Mot de passe de chiffrement des fichiers contient un espace");
                    }
                    if (keyTextBox.Text.Length < 8) {
                        throw new Exception("Mot de passe de chiffrement des fichiers trop court (il doit être supérieur à 7 caractères).");
                    }
                }
                if (lockdownComboBox.SelectedItem.Equals(TrueStr)) {
                    if (!passwordTextBox.Text.Equals(passwordConfirmationTextBox.Text)) {
                        throw new Exception("Mot de passe d'envoi différent");
                    }
                    if (string.IsNullOrWhiteSpace(passwordTextBox.Text)) {
                        throw new Exception("Mot de passe d'envoi vide");
                    }
                    if (passwordTextBox.Text.Contains(" ")) {
                        throw new Exception("Mot de passe d'envoi contient un espace");
                    }
                    if (passwordTextBox.Text.Length < 8) {
                        throw new Exception("Mot de passe d'envoi trop court (il doit être supérieur à 7 caractères).");
                    }
                }
            } catch (Exception err) {
                Util.ShowError(err.Message);
                return;
            }

            // Reached only when every check for the enabled locks has passed.
            userChoice = UploadChoice.Yes;
            ParentForm.Close();
        }

        /// <summary>
        /// Reads the visibility before flipping it: if the options are visible, the label reverts
        /// to showOptionStr and the layout hides, and the reverse when hidden.
        /// </summary>
        private void optionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            optionLabel.Text = optionLayout.Visible ? showOptionStr : hideOptionStr;
            optionLayout.Visible = !optionLayout.Visible;
        }

        /// <summary>
        /// Sets No, closing with neither the option checks nor GetSendConfigurationData involved.
        /// </summary>
        private void ignoreButton_Click(object sender, EventArgs e) {
            userChoice = UploadChoice.No;
            ParentForm.Close();
        }
    }
}
