/*
 * Lets the user edit the ISchedulingCalendar assigned through Calendar, and writes changes
 * straight into that object. On load, every weekday and dated entry in the calendar gets a mark in
 * the calendar control, and the hours of the current selection are shown in the hours editor.
 * Before the selection moves, the shown hours are validated and written back; if they are invalid,
 * the move is cancelled. After it moves, the new item's hours are loaded. OK repeats the
 * write-back and also requires at least one working weekday.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velrotor.Collections;
using Velrotor.PM.Controls;
using Velrotor.PM.Model.Time;
using Velrotor.Globalization;
using Velrotor.ProjectManager.Properties;
using Velrotor.ProjectManager.Forms.Controls;

namespace Velrotor.ProjectManager.Forms.Dialogs
{
    /// <summary>
    /// Provides an interface to the user to edit a working time calendar.
    /// </summary>
    public partial class CalendarForm : Form
    {

        #region construction

        public CalendarForm()
        {
            InitializeComponent();
        }

        #endregion

        #region public interface

        /// <summary>
        /// Must be set before the form loads, because OnLoad and every handler use calendar without
        /// a null check.
        /// </summary>
        internal ISchedulingCalendar Calendar
        {
            get
            {
                return calendar;
            }

            set
            {
                calendar = value;
            }
        }

        #endregion

        #region validation

        /// <summary>
        /// Rebuilds the mark for one date from the calendar's Days entry. Any old mark is removed
        /// first. An entry with hours above zero becomes Working, an entry with zero hours becomes
        /// Nonworking, and a date with no entry gets no mark.
        /// </summary>
        private void UpdateCalendar(DateTime day)
        {
            if (editCalendar.EditedDays.ContainsKey(day))
            {
                editCalendar.EditedDays.Remove(day);
            }

            WorkingTime worktime;

            if (calendar.Days.TryGetValue(day, out worktime))
            {
                if (worktime.TotalHours > 0)
                {
                    editCalendar.EditedDays.Add(day, WorkingTimeType.Working);
                }
                else
                {
                    editCalendar.EditedDays.Add(day, WorkingTimeType.Nonworking);
                }
            }
        }

        /// <summary>
        /// Marks a weekday only where it differs from the control's default for that day. Hours
        /// above zero on a Nonworking default give WorkingDefault. Hours that differ from
        /// DefaultWorkingTime on a working default give Working. Zero hours on a WorkingDefault
        /// default give Nonworking. Every other case, such as zero hours on a Nonworking default,
        /// leaves the day unmarked.
        /// </summary>
        private void UpdateCalendar(DayOfWeek day)
        {
            if (editCalendar.EditedDaysOfWeek.ContainsKey(day))
            {
                editCalendar.EditedDaysOfWeek.Remove(day);
            }

            WorkingTime worktime = calendar.DaysOfWeek[day];
            WorkingTimeType defaultType = editCalendar.DefaultDaysOfWeek[day];

            if (worktime.TotalHours > 0)
            {
                if (defaultType == WorkingTimeType.Nonworking)
                {
                    editCalendar.EditedDaysOfWeek.Add(day, WorkingTimeType.WorkingDefault);
                }
                else if (!WorkingTime.Equals(worktime, calendar.DefaultWorkingTime))
                {
                    editCalendar.EditedDaysOfWeek.Add(day, WorkingTimeType.Working);
                }
            }
            else
            {
                if (defaultType == WorkingTimeType.WorkingDefault)
                {
                    editCalendar.EditedDaysOfWeek.Add(day, WorkingTimeType.Nonworking);
                }
            }
        }

        private void UpdateCalendar()
        {
            // Only the first selected item is refreshed. A selected date takes precedence over a
            // selected weekday.
            if (editCalendar.SelectedDays.Length > 0)
            {
                UpdateCalendar(editCalendar.SelectedDays[0]);
            }
            else if (editCalendar.SelectedDaysOfWeek.Length > 0)
            {
                UpdateCalendar(editCalendar.SelectedDaysOfWeek[0]);
            }
        }

        /// <summary>
        /// Loads the selected item's hours into the editor and sets the nonworking checkbox and
        /// read-only state from them. Unlike the other methods, this checks weekdays first. If no
        /// weekday is selected it reads SelectedDays[0], so one of the two selections must be
        /// non-empty.
        /// </summary>
        private void CopyToControl()
        {
            WorkingTime worktime = null;

            if (editCalendar.SelectedDaysOfWeek.Length > 0)
            {
                DayOfWeek day = editCalendar.SelectedDaysOfWeek[0];
                worktime = calendar.DaysOfWeek[day];
            }
            else
            {
                DateTime day = editCalendar.SelectedDays[0];
                worktime = calendar.GetWorkingTime(day); 
            }

            // A null result from either lookup falls back to the calendar's default hours.
            if (worktime == null)
            {
                worktime = calendar.DefaultWorkingTime;
            }

            editWorkingTime.Time = worktime;

            // Stops checkNonworking_CheckedChanged from replacing the loaded hours with empty or
            // default time while the box is set from code.
            ignoreCheckbox = true;
            checkNonworking.Checked = (worktime.TotalHours == 0);
            ignoreCheckbox = false;


            editWorkingTime.ReadOnly = (worktime.TotalHours == 0);
        }

        /// <summary>
        /// Writes the editor's hours into the calendar for the current selection. Returns false
        /// without touching the calendar when the editor rejects its input.
        /// </summary>
        private bool ValidateWorkingTime()
        {
            WorkingTime worktime;

            if (!editWorkingTime.Validate(out worktime))
            {
                return false;
            }

            if (editCalendar.SelectedDays.Length > 0)
            {
                DateTime day = editCalendar.SelectedDays[0];

                // The date's own entry is removed before comparing, so GetWorkingTime returns what
                // the date gets without it. An entry is added back only when the edited hours
                // differ. For example, entering the same hours the date already inherits leaves no
                // entry, and its mark is cleared.
                if (calendar.Days.ContainsKey(day))
                {
                    calendar.Days.Remove(day);
                }

                if (!WorkingTime.Equals(calendar.GetWorkingTime(day), worktime))
                {
                    calendar.Days.Add(day, worktime);
                }
            }
            else if (editCalendar.SelectedDaysOfWeek.Length > 0)
            {
                DayOfWeek day = editCalendar.SelectedDaysOfWeek[0];
                // A weekday is always stored, even when it equals the default; UpdateCalendar then
                // decides whether it is marked.
                calendar.DaysOfWeek[day] = worktime;
            }

            UpdateCalendar();

            return true;
        }

        #endregion

        #region event handling

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // initialize visual elements

            this.Text = Resources.Text_WorkingTimeEditor;

            // DialogResult is reassigned here alongside the localized texts; OnFormClosing relies
            // on OK's value.
            buttonOK.Text = StandardCommandTexts.OK;
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel.Text = StandardCommandTexts.Cancel;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonHelp.Text = StandardCommandTexts.Help;

            labelHint.Text = Resources.Text_Calendar_ShortHelp;
            labelWorkingHours.Text = Resources.Text_Calendar_HoursForSelectedDays;

            groupCalendar.Text = Resources.Text_Calendar;
            groupWorkingHours.Text = Resources.Text_WorkingHours;

            checkNonworking.Text = Resources.Text_Calendar_MakeDayNonworking;
            buttonReset.Text = Resources.Text_ResetToDefault;

            editCalendar.FirstDayOfWeek = calendar.FirstDayOfWeek;
            // The designer sets this to false; at runtime nonworking input is allowed.
            editWorkingTime.AllowNonworking = true;

            // Marks all weekdays first and then every dated entry, before any hours are shown.
            foreach (DayOfWeek day in calendar.DaysOfWeek.Keys)
            {
                UpdateCalendar(day);
            }
            foreach (DateTime day in calendar.Days.Keys)
            {
                UpdateCalendar(day);
            }

            // Assumes the control already has a selection when the form loads.
            CopyToControl();
        }

        /// <summary>
        /// Only OK validates and stores the current hours before the form can close. Cancel, or
        /// any other close, closes at once and leaves the hours shown unstored.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            // Invalid hours keep the dialog open so the user can correct them.
            if (!ValidateWorkingTime())
            {
                e.Cancel = true;
                return;
            }

            // make sure at least one day of the week is set to working day

            bool nonworking = true;
            // Only weekday entries count; dated entries cannot satisfy the rule. If all seven
            // weekdays have zero hours, the alert is shown and closing is cancelled.
            foreach (WorkingTime worktime in calendar.DaysOfWeek.Values)
            {
                if (worktime.TotalHours > 0)
                {
                    nonworking = false;
                    break;
                }
            }

            if (nonworking)
            {
                FormMessages.Alert(Resources.Text_InvalidWorkingDays_NoWorkingDays);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Cancelling keeps the user on the item whose hours failed validation, so bad input is
        /// never dropped silently.
        /// </summary>
        private void editCalendar_SelectionChanging(object sender, WorkingTimeSelectionEventArgs e)
        {
            if (!ValidateWorkingTime())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs only after SelectionChanging allowed the move, so the previous item's hours are
        /// already stored.
        /// </summary>
        private void editCalendar_SelectionChanged(object sender, EventArgs e)
        {
            CopyToControl();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // remove an individual setting from the calendar
            // the default will be used instead
            // if the current day of week is nonworking by default, reset it to an empty working time

            if (editCalendar.SelectedDays.Length > 0)
            {
                DateTime day = editCalendar.SelectedDays[0];

                if (calendar.Days.ContainsKey(day))
                {
                    calendar.Days.Remove(day);
                }
            }
            else if (editCalendar.SelectedDaysOfWeek.Length > 0)
            {
                DayOfWeek day = editCalendar.SelectedDaysOfWeek[0];

                // A weekday that is nonworking by default is reset to empty hours; any other
                // weekday gets the calendar's default hours.
                if (editCalendar.DefaultDaysOfWeek[day] == WorkingTimeType.Nonworking)
                {
                    calendar.DaysOfWeek[day] = new WorkingTime();
                }
                else
                {
                    calendar.DaysOfWeek[day] = calendar.DefaultWorkingTime;
                }
            }


            // Reloads the editor from the reset calendar first, then refreshes the mark for the
            // selected item.
            CopyToControl();
            UpdateCalendar();
        }

        /// <summary>
        /// Changes only what the editor shows. Nothing reaches the calendar until
        /// ValidateWorkingTime runs on a selection change or on OK.
        /// </summary>
        private void checkNonworking_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreCheckbox)
            {
                return;
            }

            if (checkNonworking.Checked)
            {
                // Ticking the box clears the hours and locks the editor.
                editWorkingTime.Time = new WorkingTime();
                editWorkingTime.ReadOnly = true;
            }
            else
            {
                // Unticking the box loads the calendar's DefaultWorkingTime and unlocks the
                // editor.
                if (editCalendar.SelectedDays.Length > 0)
                {
                    editWorkingTime.Time = calendar.DefaultWorkingTime;
                }
                else
                {
                    editWorkingTime.Time = calendar.DefaultWorkingTime;
                }

                editWorkingTime.ReadOnly = false;
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The help topic is addressed by a path relative to the help content, opened with this
            // form as owner.
            ClientForms.ShowHelp(this, @"Views/Tasks/CustomizedWorkingTime.html");
        }

        #endregion

        #region variables

        private ISchedulingCalendar calendar;
        /// <summary>
        /// True only while CopyToControl sets the checkbox from code.
        /// </summary>
        private bool ignoreCheckbox;

        #endregion
    }
}
