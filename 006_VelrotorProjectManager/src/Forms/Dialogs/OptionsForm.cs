using System;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.Forms.Controls;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
	/// <summary>
	/// The user settings. OK saves them, and saving makes the views apply them at once.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
		private Button buttonCancel;
		private Button buttonOK;
		private GGroupBox groupGeneral;
		private GCheckBox editConfirmDeletes;
		private GGroupBox groupChartSheet;
		private GCheckBox editShowTreeLines;
		private GCheckBox editEnableSheetVisualStyles;
		private GGroupBox groupChart;
		private GCheckBox editShowProjectStartAndFinish;
		private GCheckBox editDrawShadows;
		private GGroupBox groupFormatting;
		private Label labelLengthFormat;
		private ComboBox editLengthFormat;
		private Label labelWorkFormat;
		private ComboBox editWorkFormat;
		private System.ComponentModel.IContainer components = null;

		//Fields -------------------------------------------
		// The format each pattern setting stands for when an example is shown: 0 the short unit,
		// 1 the short unit without a space, 2 the long unit (TasksView.ApplySettings).
		static readonly string[] patterns = new string[] { "s", "#,##0.###s", "l" };

		public OptionsForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Translations
			Text = StandardCommandTexts.Options;
			groupGeneral.Text = StandardCommandTexts.General;
			editConfirmDeletes.Text = Resources.Text_ConfirmDeletes;
			groupChartSheet.Text = Resources.Text_ChartSheet;
			editShowTreeLines.Text = Resources.Text_ShowTreeLines;
			editEnableSheetVisualStyles.Text = Resources.Text_EnableSheetVisualStyles;
			groupChart.Text = Resources.Text_Chart;
			editShowProjectStartAndFinish.Text = Resources.Text_ShowProjectStartAndFinish;
			editDrawShadows.Text = Resources.Text_DrawShadows;
			groupFormatting.Text = Resources.Text_Formatting;
			labelLengthFormat.Text = Resources.Text_LengthFormat + ":";
			labelWorkFormat.Text = Resources.Text_WorkFormat + ":";
			buttonOK.Text = StandardCommandTexts.OK;
			buttonCancel.Text = StandardCommandTexts.Cancel;

			// Items are added in pattern order, so a combo index equals the pattern number.
			foreach (string pattern in patterns)
			{
				editLengthFormat.Items.Add(new Length(LengthUnit.Day, 2).ToString(pattern));
				editWorkFormat.Items.Add(new Work(WorkUnit.Hour, 16).ToString(pattern));
			}

			//Fill controls with data
			editConfirmDeletes.Checked = Settings.Default.ConfirmDeletes;
			editShowTreeLines.Checked = Settings.Default.ShowTreeLines;
			editEnableSheetVisualStyles.Checked = Settings.Default.EnableSheetVisualStyles;
			editShowProjectStartAndFinish.Checked = Settings.Default.ShowProjectStartAndFinish;
			editDrawShadows.Checked = Settings.Default.DrawShadows;
			editLengthFormat.SelectedIndex = Settings.Default.LengthPattern;
			editWorkFormat.SelectedIndex = Settings.Default.WorkPattern;
		}

		/// <summary>
		/// Only OK stores the settings; Save raises SettingsSaving, on which the views re-read them.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (DialogResult != DialogResult.OK)
				return;
			Settings.Default.ConfirmDeletes = editConfirmDeletes.Checked;
			Settings.Default.ShowTreeLines = editShowTreeLines.Checked;
			Settings.Default.EnableSheetVisualStyles = editEnableSheetVisualStyles.Checked;
			Settings.Default.ShowProjectStartAndFinish = editShowProjectStartAndFinish.Checked;
			Settings.Default.DrawShadows = editDrawShadows.Checked;
			Settings.Default.LengthPattern = editLengthFormat.SelectedIndex;
			Settings.Default.WorkPattern = editWorkFormat.SelectedIndex;
			Settings.Default.Save();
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
			this.groupGeneral = new Velrotor.Forms.Controls.GGroupBox();
			this.editConfirmDeletes = new Velrotor.Forms.Controls.GCheckBox();
			this.groupChartSheet = new Velrotor.Forms.Controls.GGroupBox();
			this.editShowTreeLines = new Velrotor.Forms.Controls.GCheckBox();
			this.editEnableSheetVisualStyles = new Velrotor.Forms.Controls.GCheckBox();
			this.groupChart = new Velrotor.Forms.Controls.GGroupBox();
			this.editShowProjectStartAndFinish = new Velrotor.Forms.Controls.GCheckBox();
			this.editDrawShadows = new Velrotor.Forms.Controls.GCheckBox();
			this.groupFormatting = new Velrotor.Forms.Controls.GGroupBox();
			this.labelLengthFormat = new System.Windows.Forms.Label();
			this.editLengthFormat = new System.Windows.Forms.ComboBox();
			this.labelWorkFormat = new System.Windows.Forms.Label();
			this.editWorkFormat = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupGeneral.SuspendLayout();
			this.groupChartSheet.SuspendLayout();
			this.groupChart.SuspendLayout();
			this.groupFormatting.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupGeneral
			// 
			this.groupGeneral.Controls.Add(this.editConfirmDeletes);
			this.groupGeneral.Location = new System.Drawing.Point(12, 12);
			this.groupGeneral.Name = "groupGeneral";
			this.groupGeneral.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupGeneral.Size = new System.Drawing.Size(318, 48);
			this.groupGeneral.TabIndex = 0;
			this.groupGeneral.Text = "General";
			// 
			// editConfirmDeletes
			// 
			this.editConfirmDeletes.Location = new System.Drawing.Point(10, 18);
			this.editConfirmDeletes.Name = "editConfirmDeletes";
			this.editConfirmDeletes.Size = new System.Drawing.Size(298, 20);
			this.editConfirmDeletes.TabIndex = 0;
			this.editConfirmDeletes.Text = "Confirm Deletes";
			// 
			// groupChartSheet
			// 
			this.groupChartSheet.Controls.Add(this.editShowTreeLines);
			this.groupChartSheet.Controls.Add(this.editEnableSheetVisualStyles);
			this.groupChartSheet.Location = new System.Drawing.Point(12, 66);
			this.groupChartSheet.Name = "groupChartSheet";
			this.groupChartSheet.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupChartSheet.Size = new System.Drawing.Size(318, 72);
			this.groupChartSheet.TabIndex = 1;
			this.groupChartSheet.Text = "Chart Sheet";
			// 
			// editShowTreeLines
			// 
			this.editShowTreeLines.Location = new System.Drawing.Point(10, 18);
			this.editShowTreeLines.Name = "editShowTreeLines";
			this.editShowTreeLines.Size = new System.Drawing.Size(298, 20);
			this.editShowTreeLines.TabIndex = 0;
			this.editShowTreeLines.Text = "Show tree lines";
			// 
			// editEnableSheetVisualStyles
			// 
			this.editEnableSheetVisualStyles.Location = new System.Drawing.Point(10, 42);
			this.editEnableSheetVisualStyles.Name = "editEnableSheetVisualStyles";
			this.editEnableSheetVisualStyles.Size = new System.Drawing.Size(298, 20);
			this.editEnableSheetVisualStyles.TabIndex = 1;
			this.editEnableSheetVisualStyles.Text = "Enable visual styles in sheets";
			// 
			// groupChart
			// 
			this.groupChart.Controls.Add(this.editShowProjectStartAndFinish);
			this.groupChart.Controls.Add(this.editDrawShadows);
			this.groupChart.Location = new System.Drawing.Point(12, 144);
			this.groupChart.Name = "groupChart";
			this.groupChart.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupChart.Size = new System.Drawing.Size(318, 72);
			this.groupChart.TabIndex = 2;
			this.groupChart.Text = "Chart";
			// 
			// editShowProjectStartAndFinish
			// 
			this.editShowProjectStartAndFinish.Location = new System.Drawing.Point(10, 18);
			this.editShowProjectStartAndFinish.Name = "editShowProjectStartAndFinish";
			this.editShowProjectStartAndFinish.Size = new System.Drawing.Size(298, 20);
			this.editShowProjectStartAndFinish.TabIndex = 0;
			this.editShowProjectStartAndFinish.Text = "Show Project Start and Finish";
			// 
			// editDrawShadows
			// 
			this.editDrawShadows.Location = new System.Drawing.Point(10, 42);
			this.editDrawShadows.Name = "editDrawShadows";
			this.editDrawShadows.Size = new System.Drawing.Size(298, 20);
			this.editDrawShadows.TabIndex = 1;
			this.editDrawShadows.Text = "Drop shadows";
			// 
			// groupFormatting
			// 
			this.groupFormatting.Controls.Add(this.labelLengthFormat);
			this.groupFormatting.Controls.Add(this.editLengthFormat);
			this.groupFormatting.Controls.Add(this.labelWorkFormat);
			this.groupFormatting.Controls.Add(this.editWorkFormat);
			this.groupFormatting.Location = new System.Drawing.Point(12, 222);
			this.groupFormatting.Name = "groupFormatting";
			this.groupFormatting.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupFormatting.Size = new System.Drawing.Size(318, 76);
			this.groupFormatting.TabIndex = 3;
			this.groupFormatting.Text = "Formatting";
			// 
			// labelLengthFormat
			// 
			this.labelLengthFormat.AutoSize = true;
			this.labelLengthFormat.Location = new System.Drawing.Point(10, 21);
			this.labelLengthFormat.Name = "labelLengthFormat";
			this.labelLengthFormat.Size = new System.Drawing.Size(76, 13);
			this.labelLengthFormat.TabIndex = 0;
			this.labelLengthFormat.Text = "Length format:";
			// 
			// editLengthFormat
			// 
			this.editLengthFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.editLengthFormat.Location = new System.Drawing.Point(130, 18);
			this.editLengthFormat.Name = "editLengthFormat";
			this.editLengthFormat.Size = new System.Drawing.Size(120, 21);
			this.editLengthFormat.TabIndex = 1;
			// 
			// labelWorkFormat
			// 
			this.labelWorkFormat.AutoSize = true;
			this.labelWorkFormat.Location = new System.Drawing.Point(10, 48);
			this.labelWorkFormat.Name = "labelWorkFormat";
			this.labelWorkFormat.Size = new System.Drawing.Size(68, 13);
			this.labelWorkFormat.TabIndex = 2;
			this.labelWorkFormat.Text = "Work format:";
			// 
			// editWorkFormat
			// 
			this.editWorkFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.editWorkFormat.Location = new System.Drawing.Point(130, 45);
			this.editWorkFormat.Name = "editWorkFormat";
			this.editWorkFormat.Size = new System.Drawing.Size(120, 21);
			this.editWorkFormat.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(174, 310);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(255, 310);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(342, 345);
			this.Controls.Add(this.groupGeneral);
			this.Controls.Add(this.groupChartSheet);
			this.Controls.Add(this.groupChart);
			this.Controls.Add(this.groupFormatting);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.groupGeneral.ResumeLayout(false);
			this.groupChartSheet.ResumeLayout(false);
			this.groupChart.ResumeLayout(false);
			this.groupFormatting.ResumeLayout(false);
			this.groupFormatting.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
