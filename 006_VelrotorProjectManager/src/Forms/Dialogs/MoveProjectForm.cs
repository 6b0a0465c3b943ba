using System;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.PM.Model;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
	/// <summary>
	/// Asks for a new project start; OK moves the project there, its tasks with it.
	/// </summary>
	public class MoveProjectForm : System.Windows.Forms.Form
	{
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelStart;
		private DateTimePicker editStart;
		private Label labelWarning;
		private System.ComponentModel.IContainer components = null;

		//Fields -------------------------------------------
		Project project;

		public MoveProjectForm()
		{
			InitializeComponent();
		}

		internal Project Project
		{
			set { project = value; }
			get { return project; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Translations
			Text = Properties.Resources.Text_MoveProject;
			labelStart.Text = Properties.Resources.Text_NewProjectStart + ":";
			labelWarning.Text = Properties.Resources.Text_MoveProject_Warning;
			buttonOK.Text = StandardCommandTexts.OK;
			buttonCancel.Text = StandardCommandTexts.Cancel;

			editStart.Value = project.Start;
		}

		/// <summary>
		/// Only OK moves the project; the same start moves nothing.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (DialogResult != DialogResult.OK)
				return;
			project.Move(editStart.Value.Date);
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
			this.labelStart = new System.Windows.Forms.Label();
			this.editStart = new System.Windows.Forms.DateTimePicker();
			this.labelWarning = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelStart
			// 
			this.labelStart.AutoSize = true;
			this.labelStart.Location = new System.Drawing.Point(12, 15);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(123, 13);
			this.labelStart.TabIndex = 0;
			this.labelStart.Text = "New Project Start Date:";
			// 
			// editStart
			// 
			this.editStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.editStart.Location = new System.Drawing.Point(150, 12);
			this.editStart.Name = "editStart";
			this.editStart.Size = new System.Drawing.Size(180, 20);
			this.editStart.TabIndex = 1;
			// 
			// labelWarning
			// 
			this.labelWarning.Location = new System.Drawing.Point(12, 42);
			this.labelWarning.Name = "labelWarning";
			this.labelWarning.Size = new System.Drawing.Size(318, 30);
			this.labelWarning.TabIndex = 2;
			this.labelWarning.Text = "Task before project start may cause problems when screen refreshes";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(174, 82);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(255, 82);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// MoveProjectForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(342, 117);
			this.Controls.Add(this.labelStart);
			this.Controls.Add(this.editStart);
			this.Controls.Add(this.labelWarning);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveProjectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Move to";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
