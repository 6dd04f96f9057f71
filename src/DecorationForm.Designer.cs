namespace Talnoren
{
	using System;
	using System.Windows.Forms;
	using System.Runtime.ExceptionServices;

	public class DecorationForm : Form
	{
		private Label headerLabel;
		private TableLayoutPanel mainTableLayout;
		private Label companyLabel;
		private TableLayoutPanel footerTableLayout;
		private Label companyLogo;
		private System.ComponentModel.Container components;

		public DecorationForm()
		{
			try
			{
				InitializeComponent();
				UpdateComponentView();
			}
			catch
			{
				this.Dispose(true);
				throw;
			}
		}

		public void SetCentralControl(UserControl __userCtrl)
		{
			mainTableLayout.Controls.Add(__userCtrl, 0, 1);

			// Default UI
			headerLabel.Text = __userCtrl.Text;
			if (string.IsNullOrEmpty(headerLabel.Text))
			{
				HideHeaderPage();
			}
			__userCtrl.Dock = DockStyle.Fill;
			__userCtrl.Show();
		}

		public void HideFooterPage()
		{
			// to adapt the container height with the content's height
			mainTableLayout.RowStyles[2].Height = 0;

			footerTableLayout.Hide();
		}

		public void HideHeaderPage()
		{
			// to adapt the container height with the content's height
			mainTableLayout.RowStyles[0].Height = 0;

			headerLabel.Hide();
		}

		#region Event management, partial designer class

		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		#endregion Event management, partial designer class

		protected void UpdateComponentView()
		{
			DateTime now = DateTime.Now;
			int year = now.Year;
			companyLabel.Text += (" " + year.ToString());
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecorationForm));
			headerLabel = new System.Windows.Forms.Label();
			mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
			footerTableLayout = new System.Windows.Forms.TableLayoutPanel();
			companyLabel = new System.Windows.Forms.Label();
			companyLogo = new System.Windows.Forms.Label();
			mainTableLayout.SuspendLayout();
			footerTableLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerLabel
			// 
			headerLabel.Anchor = AnchorStyles.None;
			headerLabel.AutoSize = true;
			headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			headerLabel.Location = new System.Drawing.Point(86, 24);
			headerLabel.Name = "headerLabel";
			headerLabel.Size = new System.Drawing.Size(144, 22);
			headerLabel.TabIndex = 0;
			headerLabel.Text = "Header text here";
			headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mainTableLayout
			// 
			mainTableLayout.AutoSize = true;
			mainTableLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			mainTableLayout.ColumnCount = 1;
			mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			mainTableLayout.Controls.Add(footerTableLayout, 0, 2);
			mainTableLayout.Controls.Add(headerLabel, 0, 0);
			mainTableLayout.Location = new System.Drawing.Point(0, 0);
			mainTableLayout.Name = "mainTableLayout";
			mainTableLayout.RowCount = 3;
			mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			mainTableLayout.Size = new System.Drawing.Size(316, 140);
			mainTableLayout.TabIndex = 3;
			// 
			// footerTableLayout
			// 
			footerTableLayout.ColumnCount = 2;
			footerTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			footerTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			footerTableLayout.Controls.Add(companyLabel, 0, 0);
			footerTableLayout.Controls.Add(companyLogo, 1, 0);
			footerTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			footerTableLayout.Location = new System.Drawing.Point(3, 73);
			footerTableLayout.Name = "footerTableLayout";
			footerTableLayout.RowCount = 1;
			footerTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			footerTableLayout.Size = new System.Drawing.Size(310, 64);
			footerTableLayout.TabIndex = 4;
			// 
			// companyLabel
			// 
			companyLabel.Anchor = AnchorStyles.Left;
			companyLabel.AutoSize = true;
			companyLabel.Location = new System.Drawing.Point(3, 25);
			companyLabel.Name = "companyLabel";
			companyLabel.Size = new System.Drawing.Size(87, 13);
			companyLabel.TabIndex = 1;
			companyLabel.Text = "© SELNETEC";
			// 
			// companyLogo
			// 
			companyLogo.Anchor = AnchorStyles.Right;
			companyLogo.Image = ((System.Drawing.Image)(resources.GetObject("companyLogo.Image")));
			companyLogo.Location = new System.Drawing.Point(229, 2);
			companyLogo.Name = "companyLogo";
			companyLogo.Size = new System.Drawing.Size(78, 60);
			companyLogo.TabIndex = 2;
			companyLogo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DecorationForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(318, 143);
			this.Controls.Add(mainTableLayout);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "DecorationForm";
			Text = "TalnoRen";
			mainTableLayout.ResumeLayout(false);
			mainTableLayout.PerformLayout();
			footerTableLayout.ResumeLayout(false);
			footerTableLayout.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[HandleProcessCorruptedStateExceptions]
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
	}

}
