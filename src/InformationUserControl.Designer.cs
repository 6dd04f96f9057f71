namespace Talnoren {
    partial class InformationUserControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.versionLabel = new System.Windows.Forms.Label();
            this.contactLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.offerLabel = new System.Windows.Forms.Label();
            this.expiryDateLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.mainLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.mainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Name = "versionLabel";
            this.contactLabel.AutoSize = true;
            this.contactLabel.Name = "contactLabel";
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Name = "usernameLabel";
            this.offerLabel.AutoSize = true;
            this.offerLabel.Name = "offerLabel";
            this.expiryDateLabel.AutoSize = true;
            this.expiryDateLabel.Name = "expiryDateLabel";
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.FromArgb(90, 198, 242);
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.ForeColor = System.Drawing.Color.White;
            this.closeButton.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(176, 34);
            this.closeButton.Text = "Close text here";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // mainLayout
            // 
            this.mainLayout.AutoSize = true;
            this.mainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainLayout.Controls.Add(this.versionLabel);
            this.mainLayout.Controls.Add(this.contactLabel);
            this.mainLayout.Controls.Add(this.usernameLabel);
            this.mainLayout.Controls.Add(this.offerLabel);
            this.mainLayout.Controls.Add(this.expiryDateLabel);
            this.mainLayout.Controls.Add(this.closeButton);
            this.mainLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.mainLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Padding = new System.Windows.Forms.Padding(100, 10, 100, 10);
            // 
            // InformationUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainLayout);
            this.Name = "InformationUserControl";
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Label contactLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.Label offerLabel;
        private System.Windows.Forms.Label expiryDateLabel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.FlowLayoutPanel mainLayout;
    }
}
