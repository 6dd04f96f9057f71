/*
 * Shows a confirmation panel with an information line, a scrollable preview of text, and Cancel
 * and Accept buttons. Either button records the choice in isAccepted and closes the form that
 * hosts the control; the caller then reads IsAccepted. The texts set in InitializeComponent are
 * placeholders until UpdateTexts replaces them with French strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talnoren
{
  public class SendConfirmationUserControl : UserControl
  {
        private FlowLayoutPanel previewContentLayout;
        private Label previewContentLabel;
        /// <summary>
        /// False until Accept is clicked; Cancel sets it back to false.
        /// </summary>
        protected Boolean isAccepted;
        private Label globalInformationLabel;
        private Label previewInformationLabel;
        private Button cancelButton;
        private FlowLayoutPanel globalInformationLayout;
        private FlowLayoutPanel previewLayout;
        private FlowLayoutPanel mainLayout;
        private FlowLayoutPanel buttonLayout;
        private Button acceptButton;
        private System.ComponentModel.Container components;

        public SendConfirmationUserControl()
        {
            InitializeComponent();
            isAccepted = false;
        }

        public void UpdateTexts()
        {

            this.Text = "Envoi des fichiers par TalnoRen Outlook";
            globalInformationLabel.Text = "Les pièces jointes sont en cours de téléchargement.\n" +
                "L’email sera envoyé à l’issue du téléchargement des fichiers vers TalnoRen.";

            previewInformationLabel.Text = "Le texte ci-dessous et les liens de téléchargement TalnoRen seront insérés au début de votre message :";
            cancelButton.Text = "Annuler";
            acceptButton.Text = "Valider";
        }


       //__contents : Textual representation of preview email content
       public void SetPreviewContent(string __contents)
        {
            // Long text wraps at the label's 500-pixel maximum width, and the bordered panel
            // around it scrolls.
            previewContentLabel.Text = __contents;
        }

        public Boolean IsAccepted()
        {
            return isAccepted;
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
          // Only an explicit dispose frees the designer components; the finally still lets the
          // base control dispose if that step throws.
          if (disposing)
          {
            try
            {
              this.DisposeComponents();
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

        private void InitializeComponent()
        {
            this.globalInformationLabel = new Label();
            this.previewInformationLabel = new Label();
            this.cancelButton = new Button();
            this.globalInformationLayout = new FlowLayoutPanel();
            this.previewLayout = new FlowLayoutPanel();
            this.previewContentLayout = new FlowLayoutPanel();
            this.previewContentLabel = new Label();
            this.mainLayout = new FlowLayoutPanel();
            this.buttonLayout = new FlowLayoutPanel();
            this.acceptButton = new Button();
            this.globalInformationLayout.SuspendLayout();
            this.previewLayout.SuspendLayout();
            this.previewContentLayout.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.buttonLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // globalInformationLabel
            // 
            this.globalInformationLabel.Anchor = AnchorStyles.None;
            this.globalInformationLabel.AutoSize = true;
            this.globalInformationLabel.Location = new Point(3, 0);
            this.globalInformationLabel.Name = "globalInformationLabel";
            this.globalInformationLabel.Size = new Size(135, 13);
            this.globalInformationLabel.TabIndex = 0;
            this.globalInformationLabel.Text = "Global information text here";
            this.globalInformationLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // previewInformationLabel
            // 
            this.previewInformationLabel.Anchor = AnchorStyles.None;
            this.previewInformationLabel.AutoSize = true;
            this.previewInformationLabel.Location = new Point(188, 0);
            this.previewInformationLabel.Name = "previewInformationLabel";
            this.previewInformationLabel.Size = new Size(123, 13);
            this.previewInformationLabel.TabIndex = 1;
            this.previewInformationLabel.Text = "Preview information here";
            this.previewInformationLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.None;
            this.cancelButton.Location = new Point(3, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(140, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel text here";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // globalInformationLayout
            // 
            this.globalInformationLayout.Anchor = AnchorStyles.None;
            this.globalInformationLayout.AutoSize = true;
            this.globalInformationLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.globalInformationLayout.Controls.Add(this.globalInformationLabel);
            this.globalInformationLayout.FlowDirection = FlowDirection.TopDown;
            this.globalInformationLayout.Location = new Point(199, 23);
            this.globalInformationLayout.Name = "globalInformationLayout";
            this.globalInformationLayout.Size = new Size(141, 13);
            this.globalInformationLayout.TabIndex = 4;
            // 
            // previewLayout
            // 
            this.previewLayout.Anchor = AnchorStyles.None;
            this.previewLayout.AutoSize = true;
            this.previewLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.previewLayout.Controls.Add(this.previewInformationLabel);
            this.previewLayout.Controls.Add(this.previewContentLayout);
            this.previewLayout.FlowDirection = FlowDirection.TopDown;
            this.previewLayout.Location = new Point(20, 59);
            this.previewLayout.Margin = new Padding(0, 20, 0, 0);
            this.previewLayout.Name = "previewLayout";
            this.previewLayout.Size = new Size(500, 123);
            this.previewLayout.TabIndex = 5;
            // 
            // previewContentLayout
            // 
            this.previewContentLayout.Anchor = AnchorStyles.None;
            this.previewContentLayout.AutoScroll = true;
            this.previewContentLayout.AutoScrollMinSize = new Size(0, 150);
            this.previewContentLayout.BorderStyle = BorderStyle.Fixed3D;
            this.previewContentLayout.Controls.Add(this.previewContentLabel);
            this.previewContentLayout.FlowDirection = FlowDirection.TopDown;
            this.previewContentLayout.Location = new Point(0, 23);
            this.previewContentLayout.Margin = new Padding(0, 10, 0, 0);
            this.previewContentLayout.Name = "previewContentLayout";
            this.previewContentLayout.Size = new Size(500, 100);
            this.previewContentLayout.TabIndex = 8;
            // 
            // previewContentLabel
            // 
            this.previewContentLabel.Anchor = AnchorStyles.None;
            this.previewContentLabel.AutoSize = true;
            this.previewContentLabel.Location = new Point(3, 0);
            this.previewContentLabel.MaximumSize = new Size(500, 0);
            this.previewContentLabel.Name = "previewContentLabel";
            this.previewContentLabel.Size = new Size(128, 13);
            this.previewContentLabel.TabIndex = 0;
            this.previewContentLabel.Text = "Preview content text here";
            this.previewContentLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // mainLayout
            // 
            this.mainLayout.AutoSize = true;
            this.mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.mainLayout.Controls.Add(this.globalInformationLayout);
            this.mainLayout.Controls.Add(this.previewLayout);
            this.mainLayout.Controls.Add(this.buttonLayout);
            this.mainLayout.FlowDirection = FlowDirection.TopDown;
            this.mainLayout.Location = new Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Padding = new Padding(20);
            this.mainLayout.Size = new Size(540, 251);
            this.mainLayout.TabIndex = 6;
            // 
            // buttonLayout
            // 
            this.buttonLayout.Anchor = AnchorStyles.None;
            this.buttonLayout.AutoSize = true;
            this.buttonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonLayout.Controls.Add(this.cancelButton);
            this.buttonLayout.Controls.Add(this.acceptButton);
            this.buttonLayout.Location = new Point(124, 202);
            this.buttonLayout.Margin = new Padding(0, 20, 0, 0);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new Size(292, 29);
            this.buttonLayout.TabIndex = 6;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = AnchorStyles.None;
            this.acceptButton.BackColor = Color.FromArgb(90, 198, 242);
            this.acceptButton.FlatStyle = FlatStyle.Flat;
            this.acceptButton.ForeColor = Color.White;
            this.acceptButton.Location = new Point(149, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new Size(140, 23);
            this.acceptButton.TabIndex = 3;
            this.acceptButton.Text = "Accept text here";
            this.acceptButton.UseVisualStyleBackColor = false;
            this.acceptButton.Click += new EventHandler(this.acceptButton_Click);
            // 
            // SendConfirmationUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.White;
            this.Controls.Add(this.mainLayout);
            this.Name = "SendConfirmationUserControl";
            this.Size = new Size(543, 254);
            this.globalInformationLayout.ResumeLayout(false);
            this.globalInformationLayout.PerformLayout();
            this.previewLayout.ResumeLayout(false);
            this.previewLayout.PerformLayout();
            this.previewContentLayout.ResumeLayout(false);
            this.previewContentLayout.PerformLayout();
            this.mainLayout.ResumeLayout(false);
            this.mainLayout.PerformLayout();
            this.buttonLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void cancelButton_Click(object sender, EventArgs e)
        {
            isAccepted = false;
            // Requires the control to be placed on a form, since ParentForm is used directly.
            this.ParentForm.Close();
        }
        private void acceptButton_Click(object sender, EventArgs e)
        {
            isAccepted = true;
            this.ParentForm.Close();
        }
    }
}
