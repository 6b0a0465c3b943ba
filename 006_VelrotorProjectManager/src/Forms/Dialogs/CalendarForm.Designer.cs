namespace Velrotor.ProjectManager.Forms.Dialogs
{
    public partial class CalendarForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private Velrotor.Forms.Controls.GHorizRule horizRule;
        private System.Windows.Forms.Label labelHint;
        private Velrotor.Forms.Controls.GGroupBox groupCalendar;
        private Velrotor.Forms.Controls.GGroupBox groupWorkingHours;
        private Velrotor.PM.Controls.GWorkingTimeEditor editCalendar;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelWorkingHours;
        private Velrotor.ProjectManager.Forms.Controls.WorkingTimeControl editWorkingTime;
        private System.Windows.Forms.CheckBox checkNonworking;
        private System.Windows.Forms.Button buttonReset;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.horizRule = new Velrotor.Forms.Controls.GHorizRule();
            this.labelHint = new System.Windows.Forms.Label();
            this.groupCalendar = new Velrotor.Forms.Controls.GGroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.editCalendar = new Velrotor.PM.Controls.GWorkingTimeEditor();
            this.groupWorkingHours = new Velrotor.Forms.Controls.GGroupBox();
            this.checkNonworking = new System.Windows.Forms.CheckBox();
            this.editWorkingTime = new Velrotor.ProjectManager.Forms.Controls.WorkingTimeControl();
            this.buttonReset = new System.Windows.Forms.Button();
            this.labelWorkingHours = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupCalendar.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupWorkingHours.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.CausesValidation = false;
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 310);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(534, 42);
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
            this.buttonCancel.Location = new System.Drawing.Point(447, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(366, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.horizRule);
            this.panel2.Controls.Add(this.labelHint);
            this.panel2.Controls.Add(this.groupCalendar);
            this.panel2.Controls.Add(this.groupWorkingHours);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(534, 310);
            this.panel2.TabIndex = 0;
            // 
            // horizRule
            // 
            this.horizRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.horizRule.Location = new System.Drawing.Point(12, 305);
            this.horizRule.Name = "horizRule";
            this.horizRule.Size = new System.Drawing.Size(506, 2);
            this.horizRule.TabIndex = 7;
            // 
            // labelHint
            // 
            this.labelHint.AutoSize = true;
            this.labelHint.Location = new System.Drawing.Point(12, 9);
            this.labelHint.Name = "labelHint";
            this.labelHint.Size = new System.Drawing.Size(389, 13);
            this.labelHint.TabIndex = 4;
            this.labelHint.Text = "Select a day or a day of week from the calendar and customize its working hours.";
            // 
            // groupCalendar
            // 
            this.groupCalendar.Controls.Add(this.panel3);
            this.groupCalendar.Location = new System.Drawing.Point(12, 40);
            this.groupCalendar.Name = "groupCalendar";
            this.groupCalendar.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupCalendar.Size = new System.Drawing.Size(230, 250);
            this.groupCalendar.TabIndex = 0;
            this.groupCalendar.Text = "Calendar";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.editCalendar);
            this.panel3.Location = new System.Drawing.Point(10, 18);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(213, 211);
            this.panel3.TabIndex = 1;
            // 
            // editCalendar
            // 
            this.editCalendar.Location = new System.Drawing.Point(3, 3);
            this.editCalendar.MultiSelect = false;
            this.editCalendar.Name = "editCalendar";
            this.editCalendar.Size = new System.Drawing.Size(203, 201);
            this.editCalendar.TabIndex = 0;
            this.editCalendar.SelectionChanging += new Velrotor.PM.Controls.WorkingTimeSelectionEventHandler(this.editCalendar_SelectionChanging);
            this.editCalendar.SelectionChanged += new System.EventHandler(this.editCalendar_SelectionChanged);
            // 
            // groupWorkingHours
            // 
            this.groupWorkingHours.Controls.Add(this.checkNonworking);
            this.groupWorkingHours.Controls.Add(this.editWorkingTime);
            this.groupWorkingHours.Controls.Add(this.buttonReset);
            this.groupWorkingHours.Controls.Add(this.labelWorkingHours);
            this.groupWorkingHours.Location = new System.Drawing.Point(248, 40);
            this.groupWorkingHours.Name = "groupWorkingHours";
            this.groupWorkingHours.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupWorkingHours.Size = new System.Drawing.Size(274, 250);
            this.groupWorkingHours.TabIndex = 1;
            this.groupWorkingHours.Text = "Working hours";
            // 
            // checkNonworking
            // 
            this.checkNonworking.AutoSize = true;
            this.checkNonworking.Location = new System.Drawing.Point(13, 143);
            this.checkNonworking.Name = "checkNonworking";
            this.checkNonworking.Size = new System.Drawing.Size(179, 17);
            this.checkNonworking.TabIndex = 3;
            this.checkNonworking.Text = "Make this day a nonworking day";
            this.checkNonworking.UseVisualStyleBackColor = true;
            this.checkNonworking.CheckedChanged += new System.EventHandler(this.checkNonworking_CheckedChanged);
            // 
            // editWorkingTime
            // 
            this.editWorkingTime.AllowNonworking = false;
            this.editWorkingTime.Location = new System.Drawing.Point(13, 40);
            this.editWorkingTime.Name = "editWorkingTime";
            this.editWorkingTime.ReadOnly = false;
            this.editWorkingTime.Size = new System.Drawing.Size(178, 97);
            this.editWorkingTime.TabIndex = 2;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(10, 176);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(127, 23);
            this.buttonReset.TabIndex = 4;
            this.buttonReset.Text = "Reset to default";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // labelWorkingHours
            // 
            this.labelWorkingHours.AutoSize = true;
            this.labelWorkingHours.Location = new System.Drawing.Point(10, 15);
            this.labelWorkingHours.Name = "labelWorkingHours";
            this.labelWorkingHours.Size = new System.Drawing.Size(178, 13);
            this.labelWorkingHours.TabIndex = 0;
            this.labelWorkingHours.Text = "Set working hours for selected days:";
            // 
            // CalendarForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(534, 352);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalendarForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customize working time";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupCalendar.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupWorkingHours.ResumeLayout(false);
            this.groupWorkingHours.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
