/*
 * Shows and edits the attachment size threshold, which is stored in bytes through
 * GlobalVariable.DbCtrl and shown to the user in whole megabytes. InitializeComponent builds the
 * layout with placeholder texts. UpdateTexts swaps in the French labels and loads the stored
 * value. The accept handler turns the entry back into bytes, checks it against the link file size
 * threshold, saves it and closes the parent form. Cancel closes it without saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talnoren
{
    public class SettingUserControl : UserControl
    {
        private Button cancelButton;
        private Button acceptButton;
        private Label informationLabel;
        private Label descriptionLabel;
        private Label sizeUnityLabel;
        private TextBox sizeThresholdTextBox;
        private FlowLayoutPanel buttonLayout;
        private FlowLayoutPanel descriptionLayout;
        private FlowLayoutPanel sizeThresholdLayout;
        private FlowLayoutPanel sizeInputLayout;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel mainLayout;
        private Container components;

        public SettingUserControl()
        {
            try
            {
            InitializeComponent();
            }
            catch (System.Exception)
            {
                // If InitializeComponent throws, the base control is disposed before the exception
                // is rethrown to the caller.
                base.Dispose(true);
                throw;
            }
        }


        #region Components Dispose
        private void DisposeComponents()
        {
            if (components != null)
                components.Dispose();
        }

        /// <summary>
        /// With disposing true, the components container is released first and the base is disposed
        /// even if that fails. A finalizer-driven call only reaches the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        

        #region ::Update Function::
        public void UpdateTexts()
        {
            this.Text = "Paramétrage TalnoRen Outlook";
            this.informationLabel.Text =
                     "Poids de déclenchement TalnoRen";
            this.descriptionLabel.Text =
                    "Poids en Mo à partir duquel TalnoRen se substitue à la messagerie pour envoyer les pièces jointes.";
            this.cancelButton.Text = "Annuler";
            this.acceptButton.Text = "Valider";
            this.sizeUnityLabel.Text = "Mo";
            int attachmentSizeThreshold = GlobalVariable.DbCtrl.GetAttachmentSizeThreshold();
            // Integer division truncates, so 5,500,000 bytes shows as 5. Zero and negative values
            // are displayed unchanged.
            if (attachmentSizeThreshold > 0)
                attachmentSizeThreshold = attachmentSizeThreshold / 1048576;
            this.sizeThresholdTextBox.Text = attachmentSizeThreshold.ToString();
        }
        #endregion

        #region Designer Code
        private void InitializeComponent()
        {
            this.cancelButton = new Button();
            this.acceptButton = new Button();
            this.informationLabel = new Label();
            this.descriptionLabel = new Label();
            this.sizeUnityLabel = new Label();
            this.sizeThresholdTextBox = new TextBox();
            this.buttonLayout = new FlowLayoutPanel();
            this.descriptionLayout = new FlowLayoutPanel();
            this.sizeThresholdLayout = new FlowLayoutPanel();
            this.sizeInputLayout = new FlowLayoutPanel();
            this.mainLayout = new FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sizeThresholdLayout.SuspendLayout();
            this.sizeInputLayout.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.BackColor = Color.Gainsboro;
            this.cancelButton.FlatStyle = FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(121, 103);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(176, 24);
            this.cancelButton.TabIndex = 0;            
            this.cancelButton.Text = "Cancel text here";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.acceptButton.BackColor = Color.FromArgb(90, 198,242);
            this.acceptButton.FlatStyle = FlatStyle.Flat;
            this.acceptButton.ForeColor = Color.White;
            this.acceptButton.Location = new System.Drawing.Point(320, 102);
            this.acceptButton.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(176, 25);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Accept text here";
            this.acceptButton.UseVisualStyleBackColor = false;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // informationLabel
            // 
            this.informationLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.informationLabel.AutoSize = true;
            this.informationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.informationLabel.Location = new System.Drawing.Point(155, 6);
            this.informationLabel.Name = "informationLabel";
            this.informationLabel.Size = new System.Drawing.Size(142, 18);
            this.informationLabel.TabIndex = 1;
            this.informationLabel.Text = "Information text here";
            this.informationLabel.TextAlign = ContentAlignment.MiddleRight;

            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Location = new System.Drawing.Point(193, 30);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(104, 13);
            this.descriptionLabel.TabIndex = 1;
            this.descriptionLabel.Text = "Description text here";
            this.descriptionLabel.TextAlign = ContentAlignment.MiddleRight;
            
            // 
            // sizeUnityLabel
            // 
            this.sizeUnityLabel.Anchor = AnchorStyles.None;
            this.sizeUnityLabel.AutoSize = true;
            this.sizeUnityLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sizeUnityLabel.Padding = new Padding(10, 0, 0, 0);
            this.sizeUnityLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.sizeUnityLabel.Location = new System.Drawing.Point(120, 3);            
            this.sizeUnityLabel.Name = "sizeUnityLabel";
            this.sizeUnityLabel.Size = new System.Drawing.Size(114, 18);
            this.sizeUnityLabel.TabIndex = 1;
            this.sizeUnityLabel.Text = "Size unity here";
            this.sizeUnityLabel.TextAlign = ContentAlignment.MiddleCenter;
            
            // 
            // sizeThresholdTextBox
            //
            this.sizeThresholdTextBox.Anchor = AnchorStyles.None;
            this.sizeThresholdTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.sizeThresholdTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.sizeThresholdTextBox.Location = new System.Drawing.Point(0, 0);
            this.sizeThresholdTextBox.MinimumSize = new System.Drawing.Size(120, 4);
            this.sizeThresholdTextBox.Name = "sizeThresholdTextBox";
            this.sizeThresholdTextBox.Size = new System.Drawing.Size(120, 24);
            this.sizeThresholdTextBox.TabIndex = 2;
            this.sizeThresholdTextBox.TextAlign = HorizontalAlignment.Right;
            
            // 
            // buttonLayout
            // 
            this.buttonLayout.Anchor = AnchorStyles.None;
            this.buttonLayout.Margin = new System.Windows.Forms.Padding(0);
            this.buttonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonLayout.AutoSize = true;
            this.buttonLayout.Location = new System.Drawing.Point(273, 20);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(0, 0);
            this.buttonLayout.TabIndex = 3;

            // 
            // descriptionLayout
            // 
            this.descriptionLayout.Anchor = AnchorStyles.None;
            this.descriptionLayout.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.descriptionLayout.AutoSize = true;
            this.descriptionLayout.MaximumSize = new System.Drawing.Size(300, 0);
            this.descriptionLayout.Location = new System.Drawing.Point(0, 0);
            this.descriptionLayout.Name = "descriptionLayout";
            this.descriptionLayout.FlowDirection = FlowDirection.TopDown;
            this.descriptionLayout.Size = new System.Drawing.Size(0, 0);
            this.descriptionLayout.TabIndex = 4;

            // 
            // sizeThresholdLayout
            // 
            this.sizeThresholdLayout.Anchor = AnchorStyles.None;
            this.sizeThresholdLayout.Margin = new System.Windows.Forms.Padding(0);
            this.sizeThresholdLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.sizeThresholdLayout.AutoSize = true;
            this.sizeThresholdLayout.WrapContents = false;
            this.sizeThresholdLayout.Controls.Add(this.descriptionLayout);
            this.sizeThresholdLayout.Location = new System.Drawing.Point(273, 20);
            this.sizeThresholdLayout.Name = "sizeThresholdLayout";
            this.sizeThresholdLayout.Size = new System.Drawing.Size(0, 0);
            this.sizeThresholdLayout.TabIndex = 5;
            
            // 
            // sizeInputLayout
            // 
            this.sizeInputLayout.Anchor = AnchorStyles.Left;
            this.sizeInputLayout.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.sizeInputLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.sizeInputLayout.AutoSize = true;
            this.sizeInputLayout.WrapContents = false;
            this.sizeInputLayout.Controls.Add(this.sizeThresholdTextBox);
            this.sizeInputLayout.Controls.Add(this.sizeUnityLabel);
            this.sizeInputLayout.Location = new System.Drawing.Point(320, 3);
            this.sizeInputLayout.Name = "sizeInputLayout";
            this.sizeInputLayout.Size = new System.Drawing.Size(180, 24);
            this.sizeInputLayout.TabIndex = 7;

            // 
            // mainLayout
            // 
            this.mainLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mainLayout.AutoSize = true;
            this.mainLayout.BackColor = Color.White;
            this.mainLayout.Controls.Add(this.sizeThresholdLayout);
            this.mainLayout.Controls.Add(this.buttonLayout);
            this.mainLayout.Controls.Add(this.tableLayoutPanel1);
            this.mainLayout.FlowDirection = FlowDirection.TopDown;
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Padding = new System.Windows.Forms.Padding(20);
            this.mainLayout.Size = new System.Drawing.Size(546, 176);
            this.mainLayout.TabIndex = 6;

            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.AutoSize = true;
            
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
            
            this.tableLayoutPanel1.Controls.Add(this.acceptButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.descriptionLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.informationLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.sizeInputLayout, 1, 0);
            
            this.tableLayoutPanel1.Location = new System.Drawing.Point(23, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(500, 130);
            this.tableLayoutPanel1.TabIndex = 6;
            
            // 
            // SettingUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.mainLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SettingUserControl";
            this.Size = new System.Drawing.Size(546, 176);
            
            this.sizeThresholdLayout.ResumeLayout(false);
            this.sizeThresholdLayout.PerformLayout();
            this.sizeInputLayout.ResumeLayout(false);
            this.sizeInputLayout.PerformLayout();
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }        
        #endregion
        
        #region EventHandler
        
        #region Button
        private void acceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                // An entry of 3 becomes 3 × 1048576 = 3,145,728 bytes. Text that is not an integer
                // makes Parse throw, which ends in the catch below. A negative entry parses and is
                // rejected by the next check.
                long size = long.Parse(this.sizeThresholdTextBox.Text)*1048576;
                if (size < 0)
                {
                    MessageBox.Show("Le poids saisi n'est pas valide");
                    return;
                }
                // The limit is read from the same DbCtrl, so the maximum shown in the message
                // matches the check.
                if (size > GlobalVariable.DbCtrl.GetLinkFileSizeThreshold())
                {
                    MessageBox.Show("Le poids saisi ne doit pas dépassé le "
                        + Util.GetNormalizedSize((ulong) GlobalVariable.DbCtrl.GetLinkFileSizeThreshold()));
                    return;
                }
                GlobalVariable.DbCtrl.SetAttachmentSizeThreshold((int)size);
                this.ParentForm.Close();
                
            }
            catch (Exception)
            {
                // Every exception in the block ends here, including a failing save, and each one
                // shows the same integer prompt.
                MessageBox.Show("Veuillez saisir un nombre entier", "TalnoRen");
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.ParentForm.Close();
        }
        #endregion
        #endregion
    }
}
