namespace Talnoren {
    partial class LoginUserControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.loginButton = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.controlLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.linkLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.registerLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.helpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.forgetPasswordLinkLabel = new System.Windows.Forms.LinkLabel();
            this.descriptionLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.informationLabel = new System.Windows.Forms.Label();
            this.informationLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.centralLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.mainLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.controlLayout.SuspendLayout();
            this.linkLayout.SuspendLayout();
            this.descriptionLayout.SuspendLayout();
            this.informationLayout.SuspendLayout();
            this.centralLayout.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // loginButton
            // 
            this.loginButton.BackColor = System.Drawing.Color.FromArgb(90, 198, 242);
            this.loginButton.FlatAppearance.BorderSize = 0;
            this.loginButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loginButton.ForeColor = System.Drawing.Color.White;
            this.loginButton.Location = new System.Drawing.Point(3, 55);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(176, 34);
            this.loginButton.TabIndex = 0;
            this.loginButton.Text = "Login text here";
            this.loginButton.UseVisualStyleBackColor = false;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.BackColor = System.Drawing.Color.White;
            this.passwordTextBox.Location = new System.Drawing.Point(3, 29);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(176, 20);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.passwordTextBox.WordWrap = false;
            this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
            this.passwordTextBox.Leave += new System.EventHandler(this.passwordTextBox_Leave);
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.BackColor = System.Drawing.Color.White;
            this.usernameTextBox.Location = new System.Drawing.Point(3, 3);
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(176, 20);
            this.usernameTextBox.TabIndex = 1;
            this.usernameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.usernameTextBox.Enter += new System.EventHandler(this.usernameTextBox_Enter);
            this.usernameTextBox.Leave += new System.EventHandler(this.usernameTextBox_Leave);
            // 
            // controlLayout
            // 
            this.controlLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.controlLayout.AutoSize = true;
            this.controlLayout.Controls.Add(this.usernameTextBox);
            this.controlLayout.Controls.Add(this.passwordTextBox);
            this.controlLayout.Controls.Add(this.loginButton);
            this.controlLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.controlLayout.Location = new System.Drawing.Point(80, 19);
            this.controlLayout.Margin = new System.Windows.Forms.Padding(0);
            this.controlLayout.Name = "controlLayout";
            this.controlLayout.Size = new System.Drawing.Size(182, 92);
            this.controlLayout.TabIndex = 2;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(3, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(104, 13);
            this.descriptionLabel.TabIndex = 3;
            this.descriptionLabel.Text = "Description text here";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLayout
            // 
            this.linkLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.linkLayout.AutoSize = true;
            this.linkLayout.Controls.Add(this.registerLinkLabel);
            this.linkLayout.Controls.Add(this.label2);
            this.linkLayout.Controls.Add(this.helpLinkLabel);
            this.linkLayout.Controls.Add(this.label3);
            this.linkLayout.Controls.Add(this.forgetPasswordLinkLabel);
            this.linkLayout.Location = new System.Drawing.Point(0, 111);
            this.linkLayout.Margin = new System.Windows.Forms.Padding(0);
            this.linkLayout.Name = "linkLayout";
            this.linkLayout.Size = new System.Drawing.Size(342, 13);
            this.linkLayout.TabIndex = 4;
            // 
            // registerLinkLabel
            // 
            this.registerLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.registerLinkLabel.AutoSize = true;
            this.registerLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.registerLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.registerLinkLabel.Location = new System.Drawing.Point(3, 0);
            this.registerLinkLabel.Name = "registerLinkLabel";
            this.registerLinkLabel.Size = new System.Drawing.Size(90, 13);
            this.registerLinkLabel.TabIndex = 0;
            this.registerLinkLabel.TabStop = true;
            this.registerLinkLabel.Text = "Register text here";
            this.registerLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.registerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.registerLinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(99, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "-";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // helpLinkLabel
            // 
            this.helpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.helpLinkLabel.AutoSize = true;
            this.helpLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.helpLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.helpLinkLabel.Location = new System.Drawing.Point(115, 0);
            this.helpLinkLabel.Name = "helpLinkLabel";
            this.helpLinkLabel.Size = new System.Drawing.Size(73, 13);
            this.helpLinkLabel.TabIndex = 2;
            this.helpLinkLabel.TabStop = true;
            this.helpLinkLabel.Text = "Help text here";
            this.helpLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.helpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLinkLabel_LinkClicked);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(194, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "-";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // forgetPasswordLinkLabel
            // 
            this.forgetPasswordLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.forgetPasswordLinkLabel.AutoSize = true;
            this.forgetPasswordLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.forgetPasswordLinkLabel.LinkColor = System.Drawing.Color.Black;
            this.forgetPasswordLinkLabel.Location = new System.Drawing.Point(210, 0);
            this.forgetPasswordLinkLabel.Name = "forgetPasswordLinkLabel";
            this.forgetPasswordLinkLabel.Size = new System.Drawing.Size(129, 13);
            this.forgetPasswordLinkLabel.TabIndex = 4;
            this.forgetPasswordLinkLabel.TabStop = true;
            this.forgetPasswordLinkLabel.Text = "Forgot password text here";
            this.forgetPasswordLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.forgetPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.forgetPasswordLinkLabel_LinkClicked);
            // 
            // descriptionLayout
            // 
            this.descriptionLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.descriptionLayout.AutoSize = true;
            this.descriptionLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.descriptionLayout.Controls.Add(this.descriptionLabel);
            this.descriptionLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.descriptionLayout.Location = new System.Drawing.Point(126, 13);
            this.descriptionLayout.MaximumSize = new System.Drawing.Size(460, 0);
            this.descriptionLayout.Name = "descriptionLayout";
            this.descriptionLayout.Size = new System.Drawing.Size(110, 13);
            this.descriptionLayout.TabIndex = 5;
            // 
            // informationLabel
            // 
            this.informationLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.informationLabel.AutoSize = true;
            this.informationLabel.Location = new System.Drawing.Point(3, 0);
            this.informationLabel.Name = "informationLabel";
            this.informationLabel.Size = new System.Drawing.Size(111, 13);
            this.informationLabel.TabIndex = 6;
            this.informationLabel.Text = "Login information here";
            this.informationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // informationLayout
            // 
            this.informationLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.informationLayout.AutoSize = true;
            this.informationLayout.Controls.Add(this.informationLabel);
            this.informationLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.informationLayout.Location = new System.Drawing.Point(112, 3);
            this.informationLayout.MaximumSize = new System.Drawing.Size(260, 0);
            this.informationLayout.Name = "informationLayout";
            this.informationLayout.Size = new System.Drawing.Size(117, 13);
            this.informationLayout.TabIndex = 7;
            // 
            // centralLayout
            // 
            this.centralLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.centralLayout.AutoSize = true;
            this.centralLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.centralLayout.Controls.Add(this.informationLayout);
            this.centralLayout.Controls.Add(this.controlLayout);
            this.centralLayout.Controls.Add(this.linkLayout);
            this.centralLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.centralLayout.Location = new System.Drawing.Point(10, 29);
            this.centralLayout.Margin = new System.Windows.Forms.Padding(0);
            this.centralLayout.Name = "centralLayout";
            this.centralLayout.Size = new System.Drawing.Size(342, 124);
            this.centralLayout.TabIndex = 8;
            this.centralLayout.WrapContents = false;
            // 
            // mainLayout
            // 
            this.mainLayout.AutoSize = true;
            this.mainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainLayout.Controls.Add(this.descriptionLayout);
            this.mainLayout.Controls.Add(this.centralLayout);
            this.mainLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Padding = new System.Windows.Forms.Padding(10);
            this.mainLayout.Size = new System.Drawing.Size(362, 163);
            this.mainLayout.TabIndex = 9;
            this.mainLayout.WrapContents = false;
            // 
            // LoginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainLayout);
            this.Name = "LoginUserControl";
            this.Size = new System.Drawing.Size(362, 163);
            this.controlLayout.ResumeLayout(false);
            this.controlLayout.PerformLayout();
            this.linkLayout.ResumeLayout(false);
            this.linkLayout.PerformLayout();
            this.descriptionLayout.ResumeLayout(false);
            this.descriptionLayout.PerformLayout();
            this.informationLayout.ResumeLayout(false);
            this.informationLayout.PerformLayout();
            this.centralLayout.ResumeLayout(false);
            this.centralLayout.PerformLayout();
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button loginButton;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TextBox usernameTextBox;
        private System.Windows.Forms.FlowLayoutPanel controlLayout;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.FlowLayoutPanel linkLayout;
        private System.Windows.Forms.LinkLabel registerLinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel helpLinkLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel forgetPasswordLinkLabel;
        private System.Windows.Forms.FlowLayoutPanel descriptionLayout;
        private System.Windows.Forms.Label informationLabel;
        private System.Windows.Forms.FlowLayoutPanel informationLayout;
        private System.Windows.Forms.FlowLayoutPanel centralLayout;
        private System.Windows.Forms.FlowLayoutPanel mainLayout;
    }
}
