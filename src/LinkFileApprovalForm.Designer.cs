namespace Talnoren
{
	using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

public class LinkFileApprovalForm : UserControl
{
	private System.Windows.Forms.Label informationLabel;
	private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button nextButton;
	private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
	private System.Windows.Forms.FlowLayoutPanel mainLayout;
	private System.ComponentModel.Container components;

	public LinkFileApprovalForm()
	{
		bool callInitializeComponent = false;
		try
		{
			InitializeComponent();
			callInitializeComponent = true;
		}
		finally
		{
			if ( !callInitializeComponent )
				Dispose( true );
		}
	}

	public void UpdateTexts()
	{
		nextButton.Text = "Continuer";
		cancelButton.Text = "Annuler";
		Text = "Information sur vos pièces jointes";

		informationLabel.Text = "Le poids total de vos pièces jointes excède la limite fixée par votre messagerie (20 Mo).\nAu - delà de cette limite, les fichiers sélectionnés ont été ajoutés à votre message sous forme de raccourcis se terminant par «\u00A0" + LinkFileService.LinkFileSuffix + "\u00A0».\n\nAu moment de l’envoi, vous pourrez utiliser TalnoRen pour envoyer automatiquement l’ensemble de vos fichiers sous forme de liens de téléchargement intégrés à votre email.\u000B";
	}

	private void DisposeComponents()
	{
		if ( components != null )
			components.Dispose();
	}
	
	private void InitializeComponent()
	{
		informationLabel = new System.Windows.Forms.Label();
		flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
		cancelButton = new System.Windows.Forms.Button();
		nextButton = new System.Windows.Forms.Button();
		flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
		mainLayout = new System.Windows.Forms.FlowLayoutPanel();
		flowLayoutPanel2.SuspendLayout();
		flowLayoutPanel3.SuspendLayout();
		mainLayout.SuspendLayout();
		this.SuspendLayout();
		// 
		// informationLabel
		// 
		informationLabel.Anchor = AnchorStyles.None;
		informationLabel.AutoSize = true;
		informationLabel.Location = new System.Drawing.Point( 3, 0 );
		informationLabel.Name = "informationLabel";
		informationLabel.Size = new System.Drawing.Size( 108, 13 );
		informationLabel.TabIndex = 2;
		informationLabel.Text = "Information label here";
		informationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// flowLayoutPanel2
		// 
		flowLayoutPanel2.Anchor = AnchorStyles.None;
		flowLayoutPanel2.AutoSize = true;
		flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		flowLayoutPanel2.Controls.Add(informationLabel);
		flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		flowLayoutPanel2.Location = new System.Drawing.Point(145, 3);
		flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(20, 3, 20, 3);
		flowLayoutPanel2.MaximumSize = new System.Drawing.Size(460, 0);
		flowLayoutPanel2.Name = "flowLayoutPanel2";
		flowLayoutPanel2.Size = new System.Drawing.Size(114, 13);
		flowLayoutPanel2.TabIndex = 4;
		// 
		// cancelButton
		// 
		cancelButton.Anchor = AnchorStyles.None;
		cancelButton.BackColor = System.Drawing.Color.LightGray;
		cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.LightGray;
		cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		cancelButton.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ( (byte)(0) ) );
		cancelButton.Location = new System.Drawing.Point(3, 3);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new System.Drawing.Size(176, 34);
		cancelButton.TabIndex = 5;
		cancelButton.Text = "Cancel text here";
		cancelButton.UseVisualStyleBackColor = false;
		cancelButton.Click += new System.EventHandler(cancelButton_Click);
		// 
		// nextButton
		// 
		nextButton.Anchor = AnchorStyles.None;
		nextButton.BackColor = System.Drawing.Color.FromArgb(90, 198, 242);
		nextButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(90, 198, 242);
		nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		nextButton.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ( (byte)(0) ) );
		nextButton.ForeColor = System.Drawing.Color.White;
		nextButton.Location = new System.Drawing.Point( 185, 3 );
		nextButton.Name = "nextButton";
		nextButton.Size = new System.Drawing.Size( 176, 34 );
		nextButton.TabIndex = 6;
		nextButton.Text = "Next text here";
		nextButton.UseVisualStyleBackColor = false;
		nextButton.Click += new System.EventHandler(nextButton_Click);
		// 
		// flowLayoutPanel3
		// 
		flowLayoutPanel3.Anchor = AnchorStyles.None;
		flowLayoutPanel3.AutoSize = true;
		flowLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		flowLayoutPanel3.Controls.Add(cancelButton);
		flowLayoutPanel3.Controls.Add(nextButton);
		flowLayoutPanel3.Location = new System.Drawing.Point( 20, 39 );
		flowLayoutPanel3.Margin = new System.Windows.Forms.Padding( 20 );
		flowLayoutPanel3.Name = "flowLayoutPanel3";
		flowLayoutPanel3.Size = new System.Drawing.Size( 364, 40 );
		flowLayoutPanel3.TabIndex = 7;
		// 
		// mainLayout
		// 
		mainLayout.AutoSize = true;
		mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		mainLayout.Controls.Add(flowLayoutPanel2);
		mainLayout.Controls.Add(flowLayoutPanel3);
		mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		mainLayout.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		mainLayout.Location = new System.Drawing.Point(0, 0);
		mainLayout.Name = "mainLayout";
		mainLayout.Size = new System.Drawing.Size(404, 99);
		mainLayout.TabIndex = 8;
		// 
		// LinkFileApprovalForm
		// 
		AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.Controls.Add( mainLayout );
		this.Name = "LinkFileApprovalForm";
		Size = new System.Drawing.Size(404, 99);
		flowLayoutPanel2.ResumeLayout( false );
		flowLayoutPanel2.PerformLayout();
		flowLayoutPanel3.ResumeLayout( false );
		mainLayout.ResumeLayout( false );
		mainLayout.PerformLayout();
		this.ResumeLayout( false );
		this.PerformLayout();
	
	}

	private void cancelButton_Click( object sender, EventArgs e )
	{
		ParentForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		ParentForm.Close();
	}

	private void nextButton_Click( object sender, EventArgs e )
	{
		ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
		ParentForm.Close();
	}
	
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose( bool disposing )
	{
		if ( disposing )
		{
			try
			{
				DisposeComponents();
			}
			finally
			{
				base.Dispose( true );
			}
		}
		else
		{
			base.Dispose( false );
		}
	}
}
}
