using System;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.PM.Model;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
	/// <summary>
	/// Link properties: the two tasks, read-only, and the link type, which OK applies to the link
	/// so that the successor moves.
	/// </summary>
	public class LinkForm : System.Windows.Forms.Form
	{
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelPredecessor;
		private TextBox editPredecessor;
		private Label labelSuccessor;
		private TextBox editSuccessor;
		private Label labelType;
		private ComboBox editType;
		private System.ComponentModel.IContainer components = null;

		//Fields -------------------------------------------
		Link link;
		// The order of the entries in the type combo.
		static readonly LinkType[] types = new LinkType[] { LinkType.FinishToStart, LinkType.StartToStart, LinkType.FinishToFinish };

		public LinkForm()
		{
			InitializeComponent();
		}

		internal Link Link
		{
			set { link = value; }
			get { return link; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Translations
			Text = Properties.Resources.Text_Link;
			labelPredecessor.Text = Properties.Resources.Text_Predecessor + ":";
			labelSuccessor.Text = Properties.Resources.Text_Successor + ":";
			labelType.Text = Properties.Resources.Text_LinkType + ":";
			buttonOK.Text = StandardCommandTexts.OK;
			buttonCancel.Text = StandardCommandTexts.Cancel;

			editType.Items.Add(Properties.Resources.Text_LinkType_FinishToStart);
			editType.Items.Add(Properties.Resources.Text_LinkType_StartToStart);
			editType.Items.Add(Properties.Resources.Text_LinkType_FinishToFinish);

			editPredecessor.Text = link.Predecessor != null ? link.Predecessor.Name : string.Empty;
			editSuccessor.Text = link.Successor != null ? link.Successor.Name : string.Empty;
			editType.SelectedIndex = Array.IndexOf(types, link.Type);
		}

		/// <summary>
		/// Only OK changes the link; setting the same type again changes nothing.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (DialogResult != DialogResult.OK)
				return;
			link.Type = types[editType.SelectedIndex];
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
			this.labelPredecessor = new System.Windows.Forms.Label();
			this.editPredecessor = new System.Windows.Forms.TextBox();
			this.labelSuccessor = new System.Windows.Forms.Label();
			this.editSuccessor = new System.Windows.Forms.TextBox();
			this.labelType = new System.Windows.Forms.Label();
			this.editType = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPredecessor
			// 
			this.labelPredecessor.AutoSize = true;
			this.labelPredecessor.Location = new System.Drawing.Point(12, 15);
			this.labelPredecessor.Name = "labelPredecessor";
			this.labelPredecessor.Size = new System.Drawing.Size(67, 13);
			this.labelPredecessor.TabIndex = 0;
			this.labelPredecessor.Text = "Predecessor:";
			// 
			// editPredecessor
			// 
			this.editPredecessor.Location = new System.Drawing.Point(110, 12);
			this.editPredecessor.Name = "editPredecessor";
			this.editPredecessor.ReadOnly = true;
			this.editPredecessor.Size = new System.Drawing.Size(220, 20);
			this.editPredecessor.TabIndex = 1;
			// 
			// labelSuccessor
			// 
			this.labelSuccessor.AutoSize = true;
			this.labelSuccessor.Location = new System.Drawing.Point(12, 41);
			this.labelSuccessor.Name = "labelSuccessor";
			this.labelSuccessor.Size = new System.Drawing.Size(57, 13);
			this.labelSuccessor.TabIndex = 2;
			this.labelSuccessor.Text = "Successor:";
			// 
			// editSuccessor
			// 
			this.editSuccessor.Location = new System.Drawing.Point(110, 38);
			this.editSuccessor.Name = "editSuccessor";
			this.editSuccessor.ReadOnly = true;
			this.editSuccessor.Size = new System.Drawing.Size(220, 20);
			this.editSuccessor.TabIndex = 3;
			// 
			// labelType
			// 
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(12, 67);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(34, 13);
			this.labelType.TabIndex = 4;
			this.labelType.Text = "Type:";
			// 
			// editType
			// 
			this.editType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.editType.Location = new System.Drawing.Point(110, 64);
			this.editType.Name = "editType";
			this.editType.Size = new System.Drawing.Size(220, 21);
			this.editType.TabIndex = 5;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(174, 100);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(255, 100);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			// 
			// LinkForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(342, 135);
			this.Controls.Add(this.labelPredecessor);
			this.Controls.Add(this.editPredecessor);
			this.Controls.Add(this.labelSuccessor);
			this.Controls.Add(this.editSuccessor);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.editType);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LinkForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Link";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
