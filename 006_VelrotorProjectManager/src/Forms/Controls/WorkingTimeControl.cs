/*
 * Edits a working day as up to three start/finish time pairs (shifts). Setting Time clears all six
 * boxes and fills one row per shift, in order. Validate reads the boxes back and checks each row
 * with ValidateHours. ValidateWorkingTime then builds a new WorkingTime from the filled rows and
 * enforces the rules across rows. Every rejection shows an alert and returns false. Only a
 * successful Validate replaces the stored time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.Collections;
using Velrotor.Forms.Controls;
using Velrotor.Globalization;
using Velrotor.PM.Model.Time;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Controls
{
    public class WorkingTimeControl : UserControl
    {
        /// <summary>
        /// Holds the last value given to Time or produced by a successful Validate. The control
        /// does not keep this and the boxes in sync while the user edits.
        /// </summary>
        WorkingTime time;
        bool readOnly;
        /// <summary>
        /// When true, three empty rows are accepted as a working time with zero shifts, such as a
        /// nonworking day.
        /// </summary>
        bool allowNonworking;
        private System.ComponentModel.IContainer components;
		private GTimeBox editHourTo3;
		private GTimeBox editHourFrom3;
		private Label labelHoursTo;
		private GTimeBox editHourTo2;
		private GTimeBox editHourFrom2;
		private Label labelHoursFrom;
		private GTimeBox editHourTo1;
		private GTimeBox editHourFrom1;

        public WorkingTimeControl()
        {
            InitializeComponent();

            labelHoursFrom.Text = StandardPrepositions.From + ":";
            labelHoursTo.Text = StandardPrepositions.To + ":";
        }

        public bool AllowNonworking
        {
            get
            {
                return allowNonworking;
            }
            set
            {
                allowNonworking = value;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;

                editHourFrom1.ReadOnly = readOnly;
                editHourFrom2.ReadOnly = readOnly;
                editHourFrom3.ReadOnly = readOnly;
                editHourTo1.ReadOnly = readOnly;
                editHourTo2.ReadOnly = readOnly;
                editHourTo3.ReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Hidden from the designer and never serialized, so it can only be set at runtime. The
        /// setter reads Shifts, so the value must not be null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WorkingTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;

                // Clears every box first, so rows beyond the new shift count do not keep old
                // times.
                editHourFrom1.Value = null;
                editHourFrom2.Value = null;
                editHourFrom3.Value = null;
                editHourTo1.Value = null;
                editHourTo2.Value = null;
                editHourTo3.Value = null;

                // Only the first three shifts are shown. Any further shifts are lost if Validate
                // is called later, because Validate rebuilds only from the boxes.
                if (time.Shifts.Count > 0)
                {
                    editHourFrom1.Value = time.Shifts[0].TimeFrom;
                    editHourTo1.Value = time.Shifts[0].TimeTo;
                }
                if (time.Shifts.Count > 1)
                {
                    editHourFrom2.Value = time.Shifts[1].TimeFrom;
                    editHourTo2.Value = time.Shifts[1].TimeTo;
                }
                if (time.Shifts.Count > 2)
                {
                    editHourFrom3.Value = time.Shifts[2].TimeFrom;
                    editHourTo3.Value = time.Shifts[2].TimeTo;
                }
            }
        }

        /// <summary>
        /// A row counts as empty when both boxes are null; that case succeeds with a null shift. A
        /// row with only one time fails. Non-null values are cast to TimeSpan.
        /// </summary>
        bool ValidateHours(object time1, object time2, out Shift result)
        {
            result = null;
            if (time1 == null && time2 == null)
                return true;
            if (time1 == null || time2 == null)
            {
                FormMessages.Alert(Resources.Text_InvalidWorkingHours_MissingStartOrFinish);
                return false;
            }

            TimeSpan t1 = (TimeSpan)time1;
            TimeSpan t2 = (TimeSpan)time2;
            // A finish of exactly 00:00 is read as the end of the day. For example, 22:00 to 00:00
            // becomes 22:00 to 1.00:00 and passes.
            if (t2.TotalHours == 0)
                t2 = new TimeSpan(1, 0, 0, 0);
            // The test is strict, so equal start and finish give a zero-length shift.
            if (t1 > t2)
            {
                FormMessages.Alert(Resources.Text_InvalidWorkingHours_StartGreaterThanFinish);
                return false;
            }

            result = new Shift(t1, t2);
            return true;
        }

        bool ValidateWorkingTime(out WorkingTime result)
        {
            result = null;

            Shift s1, s2, s3;
            // The checks short-circuit, so at most one row alert appears. Rows after the first bad
            // one are not checked.
            if (!ValidateHours(editHourFrom1.Value, editHourTo1.Value, out s1) ||
                !ValidateHours(editHourFrom2.Value, editHourTo2.Value, out s2) ||
                !ValidateHours(editHourFrom3.Value, editHourTo3.Value, out s3))
            {
                return false;
            }

            // Empty rows are skipped. Filling rows 1 and 3 gives two consecutive shifts.
            ShiftCollection shifts = new ShiftCollection();
            if (s1 != null)
                shifts.Add(s1);
            if (s2 != null)
                shifts.Add(s2);
            if (s3 != null)
                shifts.Add(s3);

            if (shifts.Count == 0 && !allowNonworking)
            {
                FormMessages.Alert(Resources.Text_InvalidWorkingHours_NoShifts);
                return false;
            }

            // Shifts must be entered in ascending order, and each finish may not pass the next
            // start. 08:00–12:00 followed by 12:00–16:00 passes. 08:00–13:00 followed by
            // 12:00–16:00 fails.
            for (int i = 0; i < shifts.Count - 1; i++)
            {
                if (shifts[i].TimeTo > shifts[i + 1].TimeFrom)
                {
                    FormMessages.Alert(Resources.Text_InvalidWorkingHours_NotConsequent);
                    return false;
                }
            }

            result = new WorkingTime();
            foreach (Shift shift in shifts)
                result.Shifts.Add(shift);

            return true;
        }

        /// <summary>
        /// On success the new value is stored, so Time returns it. On failure the previous value
        /// stays unchanged.
        /// </summary>
        public bool Validate(out WorkingTime result)
        {
            result = null;

            if (!ValidateWorkingTime(out result))
                return false;

            time = result;
            return true;
        }
        
        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
			this.editHourTo3 = new Velrotor.Forms.Controls.GTimeBox();
			this.editHourFrom3 = new Velrotor.Forms.Controls.GTimeBox();
			this.labelHoursTo = new System.Windows.Forms.Label();
			this.editHourTo2 = new Velrotor.Forms.Controls.GTimeBox();
			this.editHourFrom2 = new Velrotor.Forms.Controls.GTimeBox();
			this.labelHoursFrom = new System.Windows.Forms.Label();
			this.editHourTo1 = new Velrotor.Forms.Controls.GTimeBox();
			this.editHourFrom1 = new Velrotor.Forms.Controls.GTimeBox();
			this.SuspendLayout();
			// 
			// editHourTo3
			// 
			this.editHourTo3.AllowNull = true;
			this.editHourTo3.Format = "t";
			this.editHourTo3.Location = new System.Drawing.Point(86, 68);
			this.editHourTo3.Name = "editHourTo3";
			this.editHourTo3.Size = new System.Drawing.Size(80, 20);
			this.editHourTo3.TabIndex = 17;
			this.editHourTo3.Value = null;
			// 
			// editHourFrom3
			// 
			this.editHourFrom3.AllowNull = true;
			this.editHourFrom3.Format = "t";
			this.editHourFrom3.Location = new System.Drawing.Point(0, 68);
			this.editHourFrom3.Name = "editHourFrom3";
			this.editHourFrom3.Size = new System.Drawing.Size(80, 20);
			this.editHourFrom3.TabIndex = 16;
			this.editHourFrom3.Value = null;
			// 
			// labelHoursTo
			// 
			this.labelHoursTo.AutoSize = true;
			this.labelHoursTo.Location = new System.Drawing.Point(83, 0);
			this.labelHoursTo.Name = "labelHoursTo";
			this.labelHoursTo.Size = new System.Drawing.Size(23, 13);
			this.labelHoursTo.TabIndex = 15;
			this.labelHoursTo.Text = "To:";
			// 
			// editHourTo2
			// 
			this.editHourTo2.AllowNull = true;
			this.editHourTo2.Format = "t";
			this.editHourTo2.Location = new System.Drawing.Point(86, 42);
			this.editHourTo2.Name = "editHourTo2";
			this.editHourTo2.Size = new System.Drawing.Size(80, 20);
			this.editHourTo2.TabIndex = 14;
			this.editHourTo2.Value = null;
			// 
			// editHourFrom2
			// 
			this.editHourFrom2.AllowNull = true;
			this.editHourFrom2.Format = "t";
			this.editHourFrom2.Location = new System.Drawing.Point(0, 42);
			this.editHourFrom2.Name = "editHourFrom2";
			this.editHourFrom2.Size = new System.Drawing.Size(80, 20);
			this.editHourFrom2.TabIndex = 13;
			this.editHourFrom2.Value = null;
			// 
			// labelHoursFrom
			// 
			this.labelHoursFrom.AutoSize = true;
			this.labelHoursFrom.Location = new System.Drawing.Point(-3, 0);
			this.labelHoursFrom.Name = "labelHoursFrom";
			this.labelHoursFrom.Size = new System.Drawing.Size(33, 13);
			this.labelHoursFrom.TabIndex = 12;
			this.labelHoursFrom.Text = "From:";
			// 
			// editHourTo1
			// 
			this.editHourTo1.AllowNull = true;
			this.editHourTo1.Format = "t";
			this.editHourTo1.Location = new System.Drawing.Point(86, 16);
			this.editHourTo1.Name = "editHourTo1";
			this.editHourTo1.Size = new System.Drawing.Size(80, 20);
			this.editHourTo1.TabIndex = 11;
			this.editHourTo1.Value = null;
			// 
			// editHourFrom1
			// 
			this.editHourFrom1.AllowNull = true;
			this.editHourFrom1.Format = "t";
			this.editHourFrom1.Location = new System.Drawing.Point(0, 16);
			this.editHourFrom1.Name = "editHourFrom1";
			this.editHourFrom1.Size = new System.Drawing.Size(80, 20);
			this.editHourFrom1.TabIndex = 10;
			this.editHourFrom1.Value = null;
			// 
			// WorkingTimeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.editHourTo3);
			this.Controls.Add(this.editHourFrom3);
			this.Controls.Add(this.labelHoursTo);
			this.Controls.Add(this.editHourTo2);
			this.Controls.Add(this.editHourFrom2);
			this.Controls.Add(this.labelHoursFrom);
			this.Controls.Add(this.editHourTo1);
			this.Controls.Add(this.editHourFrom1);
			this.Name = "WorkingTimeControl";
			this.Size = new System.Drawing.Size(168, 90);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
