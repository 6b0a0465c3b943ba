using System;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.Forms.Controls;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
	/// <summary>
	/// The product, its version and the legal information of the assembly.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private Button buttonOK;
		private PictureBox pictureIcon;
		private Label labelProduct;
		private Label labelVersion;
		private GGroupBox groupLegalInfo;
		private Label labelCopyright;
		private System.ComponentModel.IContainer components = null;

		public AboutForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Translations
			Text = StandardCommandTexts.About + " " + AssemblyInfo.AssemblyProduct;
			groupLegalInfo.Text = Properties.Resources.Text_LegalInfo;
			buttonOK.Text = StandardCommandTexts.OK;

			//Fill controls with data
			pictureIcon.Image = Properties.Resources.Icon_Chart.ToBitmap();
			labelProduct.Text = AssemblyInfo.AssemblyProduct;
			labelVersion.Text = AssemblyInfo.Version;
			AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(AssemblyCopyrightAttribute));
			labelCopyright.Text = copyright.Copyright;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureIcon = new System.Windows.Forms.PictureBox();
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.groupLegalInfo = new Velrotor.Forms.Controls.GGroupBox();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupLegalInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureIcon
			// 
			this.pictureIcon.Location = new System.Drawing.Point(12, 12);
			this.pictureIcon.Name = "pictureIcon";
			this.pictureIcon.Size = new System.Drawing.Size(32, 32);
			this.pictureIcon.TabIndex = 0;
			this.pictureIcon.TabStop = false;
			// 
			// labelProduct
			// 
			this.labelProduct.AutoSize = true;
			this.labelProduct.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DialogFont, System.Drawing.FontStyle.Bold);
			this.labelProduct.Location = new System.Drawing.Point(56, 12);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(150, 13);
			this.labelProduct.TabIndex = 1;
			this.labelProduct.Text = "Velrotor Project Manager";
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(56, 31);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(40, 13);
			this.labelVersion.TabIndex = 2;
			this.labelVersion.Text = "2.2.0.0";
			// 
			// groupLegalInfo
			// 
			this.groupLegalInfo.Controls.Add(this.labelCopyright);
			this.groupLegalInfo.Location = new System.Drawing.Point(12, 56);
			this.groupLegalInfo.Name = "groupLegalInfo";
			this.groupLegalInfo.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupLegalInfo.Size = new System.Drawing.Size(318, 52);
			this.groupLegalInfo.TabIndex = 3;
			this.groupLegalInfo.Text = "Legal Information";
			// 
			// labelCopyright
			// 
			this.labelCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(255, 120);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(342, 155);
			this.Controls.Add(this.pictureIcon);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.groupLegalInfo);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.groupLegalInfo.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
