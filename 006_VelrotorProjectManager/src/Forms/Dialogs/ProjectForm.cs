/*
 * Runs a modal dialog that edits a project's name, its scheduling calendar and the document's
 * currency settings. OnLoad fills the controls and clones the project's calendar into newCalendar,
 * so every calendar edit, including those made in the calendar customization dialog, lands on that
 * copy. When the dialog closes with OK, OnFormClosing validates the currency symbol, the time
 * conversions and the default working time, and cancels the close on any failure; otherwise it
 * writes the values into the copy. OnFormClosed then hands the name and the copy to the project
 * and replaces the document's national settings. Project must be set before the form loads.
 */
using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.Forms.Controls;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.PM;
using Velrotor.PM.Utils;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;
using System.Globalization;
using Velrotor.ProjectManager.Documents;
using Velrotor.ProjectManager.Util;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
	public class ProjectForm : System.Windows.Forms.Form
	{
		private Panel panel1;
		private Button buttonCancel;
		private Button buttonOK;
		private TabControl tabControl1;
		private TabPage tabGeneral;
		private TabPage tabTime;
		private TabPage tabNational;
		private GGroupBox groupFormats;
		private TextBox editCurrencySymbol;
		private ComboBox editCurrencyPositivePattern;
		private Label labelCurrencySymbol;
		private Label labelCurrencyPositivePattern;
		private TextBox editName;
		private Label labelName;
		private GGroupBox groupTimeConversions;
		private GGroupBox groupWorkingHours;
		private GGroupBox groupDetails;
		private TextBox editCost;
		private Label labelCost;
		private TextBox editWork;
		private Label labelWork;
		private GGroupBox groupDates;
		private TextBox editFinish;
		private Label labelFinish;
		private Label labelDaysInMonth;
		private Label labelDaysInWeek;
		private GNumberBox editDaysInMonth;
		private GNumberBox editDaysInWeek;
		private GNumberBox editHourInDay;
		private Label labelHoursInDay;
		private IContainer components = null;
		private TextBox editStart;
		private Label labelStart;
		private Panel panel2;
		private WorkingTimeControl editDefaultWorkingTime;
		private Button buttonHelp;
		private ComboBox editFirstDayInWeek;
		private Label labelFirstDayInWeek;
		private Button buttonCalendar;
	
		//Fields -------------------------------------------
		Project project;
		/// <summary>
		/// Working copy of the project's calendar. The calendar dialog may replace it, and it
		/// reaches the project only after an OK close.
		/// </summary>
		Velrotor.PM.Model.Time.ISchedulingCalendar newCalendar;

        public ProjectForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The project being edited. OnLoad dereferences it, and only its name and calendar are
		/// written back.
		/// </summary>
		internal Project Project
		{
			set { project = value; }
			get { return project; }
		}
		/// <summary>
		/// An empty box becomes -1, so it fails the positive check. Accepted ranges are hours in
		/// (0, 24], days in month (0, 30] and days in week (0, 7]. For example, 8/20/5 passes,
		/// while 25 hours shows the alert and returns false. The out values are assigned even when
		/// validation fails.
		/// </summary>
		private bool ValidateTimeConversions(out decimal hoursInDay, out decimal daysInMonth, out decimal daysInWeek)
		{
			hoursInDay  = (editHourInDay.Value == null ? (decimal)-1 : Convert.ToDecimal(editHourInDay.Value));
			daysInMonth =  (editDaysInMonth.Value == null ? (decimal)-1 : Convert.ToDecimal(editDaysInMonth.Value));
			daysInWeek =  (editDaysInWeek.Value == null ? (decimal)-1 : Convert.ToDecimal(editDaysInWeek.Value));
			 
			if (hoursInDay <= 0 || daysInMonth <= 0 || daysInWeek <= 0 ||
				hoursInDay > 24 || daysInMonth > 30 || daysInWeek > 7)
			{
				FormMessages.Alert(Properties.Resources.Text_InvalidTimeConversionValue);
				return false;
			}
			
			return true;
		}
		
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);                           
			
			// Translations
			tabGeneral.Text = StandardCommandTexts.General;
			tabTime.Text = Properties.Resources.Text_Time;			
			buttonOK.Text = StandardCommandTexts.OK;		
			// These results let the buttons close the dialog, and the closing handlers act only on
			// OK. The help button has no result, so it leaves the dialog open.
			buttonOK.DialogResult = DialogResult.OK;	
			buttonCancel.Text = StandardCommandTexts.Cancel;
			buttonCancel.DialogResult = DialogResult.Cancel;	
			buttonHelp.Text = StandardCommandTexts.Help;
            buttonCalendar.Text = StandardCommandTexts.Customize + "...";	

			Text = Properties.Resources.Text_Project;
			labelName.Text = Properties.Resources.Text_ProjectName + ":";
			labelStart.Text = StandardNouns.Start + ":";
			labelFinish.Text = StandardNouns.Finish + ":";
			labelCost.Text = Properties.Resources.Text_TotalCost + ":";
			labelWork.Text = Properties.Resources.Text_TotalWork  + ":";
			labelFirstDayInWeek.Text = Properties.Resources.Text_FirstDayOfWeek + ":";
			groupWorkingHours.Text = Properties.Resources.Text_DefaultWorkingHours;
			groupTimeConversions.Text = Properties.Resources.Text_TimeConversions;
			labelDaysInMonth.Text = Properties.Resources.Text_DaysInMonth + ":";
			labelDaysInWeek.Text = Properties.Resources.Text_DaysInWeek + ":";
			labelHoursInDay.Text = Properties.Resources.Text_HoursInDay + ":";
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Monday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Tuesday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Wednesday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Thursday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Friday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Saturday));
			editFirstDayInWeek.Items.Add(format.GetDayName(DayOfWeek.Sunday));
			tabNational.Text = Properties.Resources.Text_NationalSettings;
			groupFormats.Text = Properties.Resources.Text_Formats;
			labelCurrencySymbol.Text = Properties.Resources.Text_CurrencySymbol + ":";
			labelCurrencyPositivePattern.Text = Properties.Resources.Text_CurrencyPositivePattern + ":";
			
			//Fill controls with data
			newCalendar = project.Calendar.Clone() as ISchedulingCalendar;
			editName.Text = project.Name;
			// A start of DateTime.MinValue is treated as unset, and the read-only date, work and
			// cost boxes then stay empty.
			if (project.Start != DateTime.MinValue)
			{
				editStart.Text = DateTimeFormat.ToLongDateString (project.Start);
				editFinish.Text = DateTimeFormat.ToLongDateString (project.Finish);
				editWork.Text = project.TotalWork.ToString ();
				editCost.Text = project.TotalCost.ToString ("C");
			}
			// DayOfWeek numbers Sunday as 0 and Monday as 1, so subtracting 1 gives the list
			// index. For example, Saturday (6) becomes 5, and Sunday's -1 wraps to 6.
			int first =(int)newCalendar.FirstDayOfWeek - 1; 
			editFirstDayInWeek.SelectedIndex = (first < 0 ? 6 : first);
			editHourInDay.Value = newCalendar.HoursInDay;
			editDaysInWeek.Value = newCalendar.DaysInWeek;
			editDaysInMonth.Value = newCalendar.DaysInMonth;
			editDefaultWorkingTime.AllowNonworking = false;
			editDefaultWorkingTime.Time = newCalendar.DefaultWorkingTime;
			editCurrencySymbol.Text = ClientContext.Document.NationalSettings.CurrencySymbol;
			FillCurrencyPositive();
		}


		/// <summary>
		/// Formats 123.45 in the current culture under each currency positive pattern 0 to 3, so
		/// each item's index equals its pattern number. The culture's format is cloned because the
		/// current culture's NumberFormatInfo can be read-only.
		/// </summary>
		private void FillCurrencyPositive()
		{
			decimal defaultValue = (decimal)123.45;
			NumberFormatInfo format1 = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
			for (int i = 0; i < 4; i++)
			{
				format1.CurrencyPositivePattern = i;
				editCurrencyPositivePattern.Items.Add (defaultValue.ToString ("C", format1));
			}
			// The stored pattern is used directly as an index, so it must lie within 0 to 3, the
			// items added above.
			editCurrencyPositivePattern.SelectedIndex = ClientContext.Document.NationalSettings.CurrencyPositivePattern;
		}

		/// <summary>
		/// Setting e.Cancel keeps the dialog open so the entry can be corrected. newCalendar is
		/// changed only after all three checks pass, so a rejected close leaves the copy untouched.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing (e);
			if (DialogResult != DialogResult.OK)
				return;
			if (editCurrencySymbol.Text == null || editCurrencySymbol.Text.Trim () == string.Empty)
			{
				FormMessages.Alert(Properties.Resources.Text_InvalidCurrencySymbol);
				e.Cancel  = true;
				return;
			}
			decimal hoursInDay;
			decimal daysInMonth;
			decimal daysInWeek;
			if (ValidateTimeConversions(out hoursInDay,out daysInMonth,out daysInWeek) == false)
			{
				e.Cancel = true;
				return;
			}
			WorkingTime workTime;
			if (editDefaultWorkingTime.Validate (out workTime) == false)
			{
				e.Cancel = true;
				return;
			}
			// first day in week
			int day = editFirstDayInWeek.SelectedIndex + 1;
			newCalendar.DefaultWorkingTime = workTime;
			// This reverses the load mapping: index + 1 gives Monday = 1 through Saturday = 6,
			// matching DayOfWeek, and Sunday's index 6 + 1 = 7 becomes DayOfWeek.Sunday (0).
			newCalendar.FirstDayOfWeek = (day == 7 ? DayOfWeek.Sunday : (DayOfWeek) day);
			newCalendar.HoursInDay = hoursInDay;
			newCalendar.DaysInWeek = daysInWeek;
			newCalendar.DaysInMonth = daysInMonth;
		}
		/// <summary>
		/// Runs only after OnFormClosing has let the close proceed. A new NationalSettings object
		/// replaces the document's instance instead of changing it, and the project receives the
		/// newCalendar reference itself.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed (e);
			if (DialogResult != DialogResult.OK)
				return;
			NationalSettings nationalsettings = new NationalSettings ();
			nationalsettings.CurrencySymbol = editCurrencySymbol.Text;
			nationalsettings.CurrencyPositivePattern = editCurrencyPositivePattern.SelectedIndex;
 			project.Name  = editName.Text;
			project.Calendar = newCalendar;
			ClientContext.Document.NationalSettings = nationalsettings;
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			ClientForms.ShowHelp (this, "Views/Tasks/ProjectProperties.html");
		}

		/// <summary>
		/// The working time typed so far is stored in newCalendar first, so the calendar dialog
		/// starts from it; an invalid entry aborts without opening the dialog. The dialog gets a
		/// clone, so cancelling it leaves newCalendar as it was, while OK replaces it with the
		/// dialog's calendar.
		/// </summary>
		private void buttonCalendar_Click(object sender, System.EventArgs e)
		{
			WorkingTime workTime;
			if (!editDefaultWorkingTime.Validate (out workTime))
				return;
			newCalendar.DefaultWorkingTime = workTime;
			using (CalendarForm form = new CalendarForm ())
			{
				form.Calendar = newCalendar.Clone () as ISchedulingCalendar;
				if (form.ShowDialog () == DialogResult.OK)
					newCalendar = form.Calendar;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-created components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.editName = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.tabTime = new System.Windows.Forms.TabPage();
			this.editFirstDayInWeek = new System.Windows.Forms.ComboBox();
			this.labelFirstDayInWeek = new System.Windows.Forms.Label();
			this.tabNational = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupDetails = new Velrotor.Forms.Controls.GGroupBox();
			this.editCost = new System.Windows.Forms.TextBox();
			this.labelCost = new System.Windows.Forms.Label();
			this.editWork = new System.Windows.Forms.TextBox();
			this.labelWork = new System.Windows.Forms.Label();
			this.groupDates = new Velrotor.Forms.Controls.GGroupBox();
			this.editFinish = new System.Windows.Forms.TextBox();
			this.labelFinish = new System.Windows.Forms.Label();
			this.editStart = new System.Windows.Forms.TextBox();
			this.labelStart = new System.Windows.Forms.Label();
			this.groupWorkingHours = new Velrotor.Forms.Controls.GGroupBox();
			this.editDefaultWorkingTime = new Velrotor.ProjectManager.Forms.Controls.WorkingTimeControl();
			this.buttonCalendar = new System.Windows.Forms.Button();
			this.groupTimeConversions = new Velrotor.Forms.Controls.GGroupBox();
			this.labelDaysInMonth = new System.Windows.Forms.Label();
			this.labelHoursInDay = new System.Windows.Forms.Label();
			this.editHourInDay = new Velrotor.Forms.Controls.GNumberBox();
			this.labelDaysInWeek = new System.Windows.Forms.Label();
			this.editDaysInWeek = new Velrotor.Forms.Controls.GNumberBox();
			this.editDaysInMonth = new Velrotor.Forms.Controls.GNumberBox();
			this.groupFormats = new Velrotor.Forms.Controls.GGroupBox();
			this.editCurrencyPositivePattern = new System.Windows.Forms.ComboBox();
			this.labelCurrencyPositivePattern = new System.Windows.Forms.Label();
			this.editCurrencySymbol = new System.Windows.Forms.TextBox();
			this.labelCurrencySymbol = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabTime.SuspendLayout();
			this.tabNational.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupDetails.SuspendLayout();
			this.groupDates.SuspendLayout();
			this.groupWorkingHours.SuspendLayout();
			this.groupTimeConversions.SuspendLayout();
			this.groupFormats.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.CausesValidation = false;
			this.panel1.Controls.Add(this.buttonHelp);
			this.panel1.Controls.Add(this.buttonCancel);
			this.panel1.Controls.Add(this.buttonOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 373);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(525, 42);
			this.panel1.TabIndex = 1;
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonHelp.Location = new System.Drawing.Point(12, 7);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 0;
			this.buttonHelp.Text = "Help";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(438, 7);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonOK.Location = new System.Drawing.Point(357, 7);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabGeneral);
			this.tabControl1.Controls.Add(this.tabTime);
			this.tabControl1.Controls.Add(this.tabNational);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(7, 7);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(511, 366);
			this.tabControl1.TabIndex = 1;
			// 
			// tabGeneral
			// 
			this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;

			this.tabGeneral.Controls.Add(this.groupDetails);
			this.tabGeneral.Controls.Add(this.groupDates);
			this.tabGeneral.Controls.Add(this.editName);
			this.tabGeneral.Controls.Add(this.labelName);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabGeneral.Size = new System.Drawing.Size(503, 340);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// editName
			// 
			this.editName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.editName.Location = new System.Drawing.Point(112, 6);
			this.editName.Name = "editName";
			this.editName.Size = new System.Drawing.Size(383, 20);
			this.editName.TabIndex = 6;
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(16, 9);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(35, 13);
			this.labelName.TabIndex = 5;
			this.labelName.Text = "Name";
			// 
			// tabTime
			// 
			this.tabTime.BackColor = System.Drawing.SystemColors.Control;
			this.tabTime.Controls.Add(this.editFirstDayInWeek);
			this.tabTime.Controls.Add(this.labelFirstDayInWeek);
			this.tabTime.Controls.Add(this.groupWorkingHours);
			this.tabTime.Controls.Add(this.groupTimeConversions);
			this.tabTime.Location = new System.Drawing.Point(4, 22);
			this.tabTime.Name = "tabTime";
			this.tabTime.Padding = new System.Windows.Forms.Padding(3);
			this.tabTime.Size = new System.Drawing.Size(503, 340);
			this.tabTime.TabIndex = 1;
			this.tabTime.Text = "Time";
			// 
			// editFirstDayInWeek
			// 
			this.editFirstDayInWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.editFirstDayInWeek.FormattingEnabled = true;
			this.editFirstDayInWeek.Location = new System.Drawing.Point(114, 6);
			this.editFirstDayInWeek.Name = "editFirstDayInWeek";
			this.editFirstDayInWeek.Size = new System.Drawing.Size(120, 21);
			this.editFirstDayInWeek.TabIndex = 0;
			// 
			// labelFirstDayInWeek
			// 
			this.labelFirstDayInWeek.AutoSize = true;
			this.labelFirstDayInWeek.Location = new System.Drawing.Point(16, 9);
			this.labelFirstDayInWeek.Name = "labelFirstDayInWeek";
			this.labelFirstDayInWeek.Size = new System.Drawing.Size(87, 13);
			this.labelFirstDayInWeek.TabIndex = 5;
			this.labelFirstDayInWeek.Text = "First day of week";
			// 
			// tabNational
			// 
			this.tabNational.BackColor = System.Drawing.SystemColors.Control;

			this.tabNational.Controls.Add(this.groupFormats);
			this.tabNational.Location = new System.Drawing.Point(4, 22);
			this.tabNational.Name = "tabNational";
			this.tabNational.Padding = new System.Windows.Forms.Padding(3);
			this.tabNational.Size = new System.Drawing.Size(503, 340);
			this.tabNational.TabIndex = 2;
			this.tabNational.Text = "National setting";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tabControl1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(7, 7, 7, 0);
			this.panel2.Size = new System.Drawing.Size(525, 373);
			this.panel2.TabIndex = 0;
			// 
			// groupDetails
			// 
			this.groupDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupDetails.Controls.Add(this.editCost);
			this.groupDetails.Controls.Add(this.labelCost);
			this.groupDetails.Controls.Add(this.editWork);
			this.groupDetails.Controls.Add(this.labelWork);
			this.groupDetails.Location = new System.Drawing.Point(6, 110);
			this.groupDetails.Name = "groupDetails";
			this.groupDetails.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupDetails.Size = new System.Drawing.Size(491, 72);
			this.groupDetails.TabIndex = 8;
			this.groupDetails.Text = "Details";
			// 
			// editCost
			// 
			this.editCost.Location = new System.Drawing.Point(106, 44);
			this.editCost.Name = "editCost";
			this.editCost.ReadOnly = true;
			this.editCost.Size = new System.Drawing.Size(148, 20);
			this.editCost.TabIndex = 3;
			// 
			// labelCost
			// 
			this.labelCost.AutoSize = true;
			this.labelCost.Location = new System.Drawing.Point(10, 47);
			this.labelCost.Name = "labelCost";
			this.labelCost.Size = new System.Drawing.Size(54, 13);
			this.labelCost.TabIndex = 2;
			this.labelCost.Text = "Total cost";
			// 
			// editWork
			// 
			this.editWork.Location = new System.Drawing.Point(106, 18);
			this.editWork.Name = "editWork";
			this.editWork.ReadOnly = true;
			this.editWork.Size = new System.Drawing.Size(148, 20);
			this.editWork.TabIndex = 1;
			// 
			// labelWork
			// 
			this.labelWork.AutoSize = true;
			this.labelWork.Location = new System.Drawing.Point(10, 21);
			this.labelWork.Name = "labelWork";
			this.labelWork.Size = new System.Drawing.Size(57, 13);
			this.labelWork.TabIndex = 0;
			this.labelWork.Text = "Total work";
			// 
			// groupDates
			// 
			this.groupDates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupDates.Controls.Add(this.editFinish);
			this.groupDates.Controls.Add(this.labelFinish);
			this.groupDates.Controls.Add(this.editStart);
			this.groupDates.Controls.Add(this.labelStart);
			this.groupDates.Location = new System.Drawing.Point(6, 32);
			this.groupDates.Name = "groupDates";
			this.groupDates.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupDates.Size = new System.Drawing.Size(491, 72);
			this.groupDates.TabIndex = 7;
			this.groupDates.Text = "Dates";
			// 
			// editFinish
			// 
			this.editFinish.Location = new System.Drawing.Point(106, 44);
			this.editFinish.Name = "editFinish";
			this.editFinish.ReadOnly = true;
			this.editFinish.Size = new System.Drawing.Size(148, 20);
			this.editFinish.TabIndex = 3;
			// 
			// labelFinish
			// 
			this.labelFinish.AutoSize = true;
			this.labelFinish.Location = new System.Drawing.Point(10, 47);
			this.labelFinish.Name = "labelFinish";
			this.labelFinish.Size = new System.Drawing.Size(34, 13);
			this.labelFinish.TabIndex = 2;
			this.labelFinish.Text = "Finish";
			// 
			// editStart
			// 
			this.editStart.Location = new System.Drawing.Point(106, 18);
			this.editStart.Name = "editStart";
			this.editStart.ReadOnly = true;
			this.editStart.Size = new System.Drawing.Size(148, 20);
			this.editStart.TabIndex = 1;
			// 
			// labelStart
			// 
			this.labelStart.AutoSize = true;
			this.labelStart.Location = new System.Drawing.Point(10, 21);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(29, 13);
			this.labelStart.TabIndex = 0;
			this.labelStart.Text = "Start";
			// 
			// groupWorkingHours
			// 
			this.groupWorkingHours.Controls.Add(this.editDefaultWorkingTime);
			this.groupWorkingHours.Controls.Add(this.buttonCalendar);
			this.groupWorkingHours.Location = new System.Drawing.Point(6, 134);
			this.groupWorkingHours.Name = "groupWorkingHours";
			this.groupWorkingHours.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupWorkingHours.Size = new System.Drawing.Size(491, 151);
			this.groupWorkingHours.TabIndex = 2;
			this.groupWorkingHours.Text = "Default working hours";
			// 
			// editDefaultWorkingTime
			// 
			this.editDefaultWorkingTime.AllowNonworking = false;
			this.editDefaultWorkingTime.Location = new System.Drawing.Point(13, 18);
			this.editDefaultWorkingTime.Name = "editDefaultWorkingTime";
			this.editDefaultWorkingTime.ReadOnly = false;
			this.editDefaultWorkingTime.Size = new System.Drawing.Size(172, 93);
			this.editDefaultWorkingTime.TabIndex = 11;
			// 
			// buttonCalendar
			// 
			this.buttonCalendar.Location = new System.Drawing.Point(10, 117);
			this.buttonCalendar.Name = "buttonCalendar";
			this.buttonCalendar.Size = new System.Drawing.Size(87, 23);
			this.buttonCalendar.TabIndex = 10;
			this.buttonCalendar.Text = "Customize...";
			this.buttonCalendar.UseVisualStyleBackColor = true;
			this.buttonCalendar.Click += new System.EventHandler(this.buttonCalendar_Click);
			// 
			// groupTimeConversions
			// 
			this.groupTimeConversions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupTimeConversions.Controls.Add(this.labelDaysInMonth);
			this.groupTimeConversions.Controls.Add(this.labelHoursInDay);
			this.groupTimeConversions.Controls.Add(this.editHourInDay);
			this.groupTimeConversions.Controls.Add(this.labelDaysInWeek);
			this.groupTimeConversions.Controls.Add(this.editDaysInWeek);
			this.groupTimeConversions.Controls.Add(this.editDaysInMonth);
			this.groupTimeConversions.Location = new System.Drawing.Point(6, 33);
			this.groupTimeConversions.Name = "groupTimeConversions";
			this.groupTimeConversions.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupTimeConversions.Size = new System.Drawing.Size(491, 95);
			this.groupTimeConversions.TabIndex = 1;
			this.groupTimeConversions.Text = "Time conversions";
			// 
			// labelDaysInMonth
			// 
			this.labelDaysInMonth.AutoSize = true;
			this.labelDaysInMonth.Location = new System.Drawing.Point(10, 73);
			this.labelDaysInMonth.Name = "labelDaysInMonth";
			this.labelDaysInMonth.Size = new System.Drawing.Size(77, 13);
			this.labelDaysInMonth.TabIndex = 5;
			this.labelDaysInMonth.Text = "Days in month:";
			// 
			// labelHoursInDay
			// 
			this.labelHoursInDay.AutoSize = true;
			this.labelHoursInDay.Location = new System.Drawing.Point(10, 21);
			this.labelHoursInDay.Name = "labelHoursInDay";
			this.labelHoursInDay.Size = new System.Drawing.Size(69, 13);
			this.labelHoursInDay.TabIndex = 0;
			this.labelHoursInDay.Text = "Hours in day:";
			// 
			// editHourInDay
			// 
			this.editHourInDay.AllowNull = true;
			this.editHourInDay.ErrorMessage = null;
			this.editHourInDay.Format = "G";
			this.editHourInDay.Location = new System.Drawing.Point(108, 18);
			this.editHourInDay.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.editHourInDay.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.editHourInDay.Name = "editHourInDay";
			this.editHourInDay.NumberStyle = System.Globalization.NumberStyles.None;
			this.editHourInDay.Size = new System.Drawing.Size(61, 20);
			this.editHourInDay.TabIndex = 1;
			this.editHourInDay.Value = null;
			// 
			// labelDaysInWeek
			// 
			this.labelDaysInWeek.AutoSize = true;
			this.labelDaysInWeek.Location = new System.Drawing.Point(10, 47);
			this.labelDaysInWeek.Name = "labelDaysInWeek";
			this.labelDaysInWeek.Size = new System.Drawing.Size(74, 13);
			this.labelDaysInWeek.TabIndex = 4;
			this.labelDaysInWeek.Text = "Days in week:";
			// 
			// editDaysInWeek
			// 
			this.editDaysInWeek.AllowNull = true;
			this.editDaysInWeek.ErrorMessage = null;
			this.editDaysInWeek.Format = "G";
            this.editDaysInWeek.Location = new System.Drawing.Point(108, 44);
            this.editDaysInWeek.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.editDaysInWeek.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.editDaysInWeek.Name = "editDaysInWeek";
			this.editDaysInWeek.NumberStyle = System.Globalization.NumberStyles.None;
			this.editDaysInWeek.Size = new System.Drawing.Size(61, 20);
			this.editDaysInWeek.TabIndex = 2;
			this.editDaysInWeek.Value = null;
			// 
			// editDaysInMonth
			// 
			this.editDaysInMonth.AllowNull = true;
			this.editDaysInMonth.ErrorMessage = null;
			this.editDaysInMonth.Format = "G";
            this.editDaysInMonth.Location = new System.Drawing.Point(108, 70);
            this.editDaysInMonth.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.editDaysInMonth.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.editDaysInMonth.Name = "editDaysInMonth";
			this.editDaysInMonth.NumberStyle = System.Globalization.NumberStyles.None;
			this.editDaysInMonth.Size = new System.Drawing.Size(61, 20);
			this.editDaysInMonth.TabIndex = 3;
			this.editDaysInMonth.Value = null;
			// 
			// groupFormats
			// 
            this.groupFormats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupFormats.Controls.Add(this.editCurrencyPositivePattern);
			this.groupFormats.Controls.Add(this.labelCurrencyPositivePattern);
			this.groupFormats.Controls.Add(this.editCurrencySymbol);
			this.groupFormats.Controls.Add(this.labelCurrencySymbol);
			this.groupFormats.Location = new System.Drawing.Point(6, 6);
			this.groupFormats.Name = "groupFormats";
			this.groupFormats.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
			this.groupFormats.Size = new System.Drawing.Size(491, 110);
			this.groupFormats.TabIndex = 8;
			this.groupFormats.Text = "Formats";
			// 
			// editCurrencyPositivePattern
			// 
			this.editCurrencyPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.editCurrencyPositivePattern.FormattingEnabled = true;
			this.editCurrencyPositivePattern.Location = new System.Drawing.Point(149, 44);
			this.editCurrencyPositivePattern.Name = "editCurrencyPositivePattern";
			this.editCurrencyPositivePattern.Size = new System.Drawing.Size(102, 21);
			this.editCurrencyPositivePattern.TabIndex = 3;
			// 
			// labelCurrencyPositivePattern
			// 
			this.labelCurrencyPositivePattern.AutoSize = true;
			this.labelCurrencyPositivePattern.Location = new System.Drawing.Point(10, 47);
			this.labelCurrencyPositivePattern.Name = "labelCurrencyPositivePattern";
			this.labelCurrencyPositivePattern.Size = new System.Drawing.Size(124, 13);
			this.labelCurrencyPositivePattern.TabIndex = 2;
			this.labelCurrencyPositivePattern.Text = "Currency positive pattern";
			// 
			// editCurrencySymbol
			// 
			this.editCurrencySymbol.Location = new System.Drawing.Point(149, 18);
			this.editCurrencySymbol.Name = "editCurrencySymbol";
			this.editCurrencySymbol.Size = new System.Drawing.Size(102, 20);
			this.editCurrencySymbol.TabIndex = 1;
			// 
			// labelCurrencySymbol
			// 
			this.labelCurrencySymbol.AutoSize = true;
			this.labelCurrencySymbol.Location = new System.Drawing.Point(10, 21);
			this.labelCurrencySymbol.Name = "labelCurrencySymbol";
			this.labelCurrencySymbol.Size = new System.Drawing.Size(84, 13);
			this.labelCurrencySymbol.TabIndex = 0;
			this.labelCurrencySymbol.Text = "Currency symbol";
			// 
			// ProjectForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(525, 415);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProjectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Project";
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			this.tabTime.ResumeLayout(false);
			this.tabTime.PerformLayout();
			this.tabNational.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupDetails.ResumeLayout(false);
			this.groupDetails.PerformLayout();
			this.groupDates.ResumeLayout(false);
			this.groupDates.PerformLayout();
			this.groupWorkingHours.ResumeLayout(false);
			this.groupTimeConversions.ResumeLayout(false);
			this.groupTimeConversions.PerformLayout();
			this.groupFormats.ResumeLayout(false);
			this.groupFormats.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
