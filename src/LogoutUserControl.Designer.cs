namespace Talnoren {
    partial class LogoutUserControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.logoutButton = new System.Windows.Forms.Button();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.confirmationLabel = new System.Windows.Forms.Label();
            this.centralLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.confirmationLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.mainLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.descriptionLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.centralLayout.SuspendLayout();
            this.confirmationLayout.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.descriptionLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoutButton
            // 
            this.logoutButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.logoutButton.BackColor = System.Drawing.Color.FromArgb(90, 198, 242);
            this.logoutButton.FlatAppearance.BorderSize = 0;
            this.logoutButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.logoutButton.ForeColor = System.Drawing.Color.White;
            this.logoutButton.Location = new System.Drawing.Point(3, 22);
            this.logoutButton.Name = "logoutButton";
            this.logoutButton.Size = new System.Drawing.Size(176, 34);
            this.logoutButton.TabIndex = 0;
            this.logoutButton.Text = "Logout text here";
            this.logoutButton.UseVisualStyleBackColor = false;
            this.logoutButton.Click += new System.EventHandler(this.logoutButton_Click);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(3, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(104, 13);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = "Description text here";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // confirmationLabel
            // 
            this.confirmationLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.confirmationLabel.AutoSize = true;
            this.confirmationLabel.Location = new System.Drawing.Point(3, 0);
            this.confirmationLabel.Name = "confirmationLabel";
            this.confirmationLabel.Size = new System.Drawing.Size(109, 13);
            this.confirmationLabel.TabIndex = 2;
            this.confirmationLabel.Text = "Confirmation text here";
            this.confirmationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // centralLayout
            // 
            this.centralLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.centralLayout.AutoSize = true;
            this.centralLayout.Controls.Add(this.confirmationLayout);
            this.centralLayout.Controls.Add(this.logoutButton);
            this.centralLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.centralLayout.Location = new System.Drawing.Point(103, 32);
            this.centralLayout.Name = "centralLayout";
            this.centralLayout.Size = new System.Drawing.Size(182, 59);
            this.centralLayout.TabIndex = 3;
            // 
            // confirmationLayout
            // 
            this.confirmationLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.confirmationLayout.AutoSize = true;
            this.confirmationLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.confirmationLayout.Controls.Add(this.confirmationLabel);
            this.confirmationLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.confirmationLayout.Location = new System.Drawing.Point(33, 3);
            this.confirmationLayout.MaximumSize = new System.Drawing.Size(260, 0);
            this.confirmationLayout.Name = "confirmationLayout";
            this.confirmationLayout.Size = new System.Drawing.Size(115, 13);
            this.confirmationLayout.TabIndex = 4;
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
            this.mainLayout.Padding = new System.Windows.Forms.Padding(100, 10, 100, 10);
            this.mainLayout.Size = new System.Drawing.Size(388, 104);
            this.mainLayout.TabIndex = 4;
            // 
            // descriptionLayout
            // 
            this.descriptionLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.descriptionLayout.AutoSize = true;
            this.descriptionLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.descriptionLayout.Controls.Add(this.descriptionLabel);
            this.descriptionLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.descriptionLayout.Location = new System.Drawing.Point(139, 13);
            this.descriptionLayout.MaximumSize = new System.Drawing.Size(460, 0);
            this.descriptionLayout.Name = "descriptionLayout";
            this.descriptionLayout.Size = new System.Drawing.Size(110, 13);
            this.descriptionLayout.TabIndex = 4;
            // 
            // LogoutUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainLayout);
            this.Name = "LogoutUserControl";
            this.Size = new System.Drawing.Size(388, 104);
            this.centralLayout.ResumeLayout(false);
            this.centralLayout.PerformLayout();
            this.confirmationLayout.ResumeLayout(false);
            this.confirmationLayout.PerformLayout();
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.descriptionLayout.ResumeLayout(false);
            this.descriptionLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button logoutButton;
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label confirmationLabel;
        private System.Windows.Forms.FlowLayoutPanel confirmationLayout;
        private System.Windows.Forms.FlowLayoutPanel descriptionLayout;
        private System.Windows.Forms.FlowLayoutPanel centralLayout;
        private System.Windows.Forms.FlowLayoutPanel mainLayout;
    }
}
