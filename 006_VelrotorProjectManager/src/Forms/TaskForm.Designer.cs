namespace Velrotor.ProjectManager.Forms
{
    partial class TaskForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed;
        /// otherwise, false.</param>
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.groupGeneral = new System.Windows.Forms.Panel();
            this.editFinish = new System.Windows.Forms.DateTimePicker();
            this.editFinishRO = new System.Windows.Forms.TextBox();
            this.labelFinish = new System.Windows.Forms.Label();
            this.labelLength = new System.Windows.Forms.Label();
            this.editStart = new System.Windows.Forms.DateTimePicker();
            this.editStartRO = new System.Windows.Forms.TextBox();
            this.labelStart = new System.Windows.Forms.Label();
            this.editName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.tabResources = new System.Windows.Forms.TabPage();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.groupNotes = new Velrotor.Forms.Controls.GGroupBox();
            this.editNotes = new System.Windows.Forms.TextBox();
            this.groupDetails = new Velrotor.Forms.Controls.GGroupBox();
            this.editIsCritical = new Velrotor.Forms.Controls.GCheckBox();
            this.editProgress = new Velrotor.Forms.Controls.GNumericUpDown();
            this.labelProgress = new System.Windows.Forms.Label();
            this.editCost = new Velrotor.Forms.Controls.GNumberBox();
            this.labelCost = new System.Windows.Forms.Label();
            this.editWork = new Velrotor.PM.Controls.WorkUpDown();
            this.labelWork = new System.Windows.Forms.Label();
            this.editIsMilestone = new Velrotor.Forms.Controls.GCheckBox();
            this.editLength = new Velrotor.PM.Controls.LengthUpDown();
            this.editAssignments = new Velrotor.Forms.Controls.Grids.GDataGridView();
            this.columnResource = new Velrotor.Forms.Controls.Grids.DGVComboBoxItemColumn();
            this.columnUnits = new Velrotor.Forms.Controls.Grids.DGVNumericUpDownColumn();
            this.columnEstimatedCost = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.columnEstimatedWork = new Velrotor.PM.Controls.WorkColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupGeneral.SuspendLayout();
            this.tabResources.SuspendLayout();
            this.groupNotes.SuspendLayout();
            this.groupDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editAssignments)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.CausesValidation = false;
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 384);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(571, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonHelp.Location = new System.Drawing.Point(12, 6);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(484, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(403, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(7, 7, 7, 0);
            this.panel2.Size = new System.Drawing.Size(571, 384);
            this.panel2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabResources);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(7, 7);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(557, 377);
            this.tabControl1.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabGeneral.Controls.Add(this.groupNotes);
            this.tabGeneral.Controls.Add(this.groupDetails);
            this.tabGeneral.Controls.Add(this.groupGeneral);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(549, 351);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // groupGeneral
            // 
            this.groupGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupGeneral.Controls.Add(this.editFinish);
            this.groupGeneral.Controls.Add(this.editFinishRO);
            this.groupGeneral.Controls.Add(this.labelFinish);
            this.groupGeneral.Controls.Add(this.labelLength);
            this.groupGeneral.Controls.Add(this.editStart);
            this.groupGeneral.Controls.Add(this.editStartRO);
            this.groupGeneral.Controls.Add(this.editLength);
            this.groupGeneral.Controls.Add(this.labelStart);
            this.groupGeneral.Controls.Add(this.editName);
            this.groupGeneral.Controls.Add(this.labelName);
            this.groupGeneral.Location = new System.Drawing.Point(3, 3);
            this.groupGeneral.Name = "groupGeneral";
            this.groupGeneral.Size = new System.Drawing.Size(543, 89);
            this.groupGeneral.TabIndex = 0;
            // 
            // editFinish
            // 
            this.editFinish.CustomFormat = "";
            this.editFinish.Location = new System.Drawing.Point(327, 32);
            this.editFinish.Name = "editFinish";
            this.editFinish.Size = new System.Drawing.Size(155, 20);
            this.editFinish.TabIndex = 5;
            this.editFinish.Value = new System.DateTime(2007, 5, 20, 15, 50, 57, 218);
            // 
            // editFinishRO
            // 
            this.editFinishRO.Location = new System.Drawing.Point(327, 32);
            this.editFinishRO.Name = "editFinishRO";
            this.editFinishRO.ReadOnly = true;
            this.editFinishRO.Size = new System.Drawing.Size(155, 20);
            this.editFinishRO.TabIndex = 7;
            // 
            // labelFinish
            // 
            this.labelFinish.AutoSize = true;
            this.labelFinish.Location = new System.Drawing.Point(266, 36);
            this.labelFinish.Name = "labelFinish";
            this.labelFinish.Size = new System.Drawing.Size(37, 13);
            this.labelFinish.TabIndex = 4;
            this.labelFinish.Text = "Finish:";
            // 
            // labelLength
            // 
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(9, 60);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(43, 13);
            this.labelLength.TabIndex = 11;
            this.labelLength.Text = "Length:";
            // 
            // editStart
            // 
            this.editStart.CustomFormat = "";
            this.editStart.Location = new System.Drawing.Point(76, 32);
            this.editStart.Name = "editStart";
            this.editStart.Size = new System.Drawing.Size(160, 20);
            this.editStart.TabIndex = 3;
            this.editStart.Value = new System.DateTime(2007, 5, 20, 15, 50, 57, 218);
            // 
            // editStartRO
            // 
            this.editStartRO.Location = new System.Drawing.Point(76, 32);
            this.editStartRO.Name = "editStartRO";
            this.editStartRO.ReadOnly = true;
            this.editStartRO.Size = new System.Drawing.Size(160, 20);
            this.editStartRO.TabIndex = 6;
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new System.Drawing.Point(10, 36);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(32, 13);
            this.labelStart.TabIndex = 2;
            this.labelStart.Text = "Start:";
            // 
            // editName
            // 
            this.editName.Location = new System.Drawing.Point(76, 6);
            this.editName.Name = "editName";
            this.editName.Size = new System.Drawing.Size(453, 20);
            this.editName.TabIndex = 9;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(10, 9);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 8;
            this.labelName.Text = "Name:";
            // 
            // tabResources
            // 
            this.tabResources.BackColor = System.Drawing.SystemColors.Control;
            this.tabResources.Controls.Add(this.editAssignments);
            this.tabResources.Location = new System.Drawing.Point(4, 22);
            this.tabResources.Name = "tabResources";
            this.tabResources.Padding = new System.Windows.Forms.Padding(3);
            this.tabResources.Size = new System.Drawing.Size(549, 351);
            this.tabResources.TabIndex = 1;
            this.tabResources.Text = "Resources";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(76, 44);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(146, 20);
            this.textBox2.TabIndex = 13;
            // 
            // groupNotes
            // 
            this.groupNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupNotes.Controls.Add(this.editNotes);
            this.groupNotes.Location = new System.Drawing.Point(3, 216);
            this.groupNotes.Name = "groupNotes";
            this.groupNotes.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupNotes.Size = new System.Drawing.Size(543, 129);
            this.groupNotes.TabIndex = 3;
            this.groupNotes.Text = "Notes";
            // 
            // editNotes
            // 
            this.editNotes.AcceptsReturn = true;
            this.editNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            this.editNotes.Location = new System.Drawing.Point(12, 18);
            this.editNotes.Multiline = true;
            this.editNotes.Name = "editNotes";
            this.editNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editNotes.Size = new System.Drawing.Size(517, 101);
            this.editNotes.TabIndex = 12;
            // 
            // groupDetails
            // 
            this.groupDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDetails.Controls.Add(this.editIsCritical);
            this.groupDetails.Controls.Add(this.editProgress);
            this.groupDetails.Controls.Add(this.labelProgress);
            this.groupDetails.Controls.Add(this.editCost);
            this.groupDetails.Controls.Add(this.labelCost);
            this.groupDetails.Controls.Add(this.editWork);
            this.groupDetails.Controls.Add(this.labelWork);
            this.groupDetails.Controls.Add(this.editIsMilestone);
            this.groupDetails.Location = new System.Drawing.Point(3, 98);
            this.groupDetails.Name = "groupDetails";
            this.groupDetails.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupDetails.Size = new System.Drawing.Size(543, 112);
            this.groupDetails.TabIndex = 2;
            this.groupDetails.Text = "Details";
            // 
            // editIsCritical
            // 
            this.editIsCritical.AutoSize = true;
            this.editIsCritical.Location = new System.Drawing.Point(179, 80);
            this.editIsCritical.Name = "editIsCritical";
            this.editIsCritical.ReadOnly = false;
            this.editIsCritical.Size = new System.Drawing.Size(80, 17);
            this.editIsCritical.TabIndex = 15;
            this.editIsCritical.Text = "Critical task";
            this.editIsCritical.UseVisualStyleBackColor = true;
            this.editIsCritical.Visible = false;
            // 
            // editProgress
            // 
            this.editProgress.AllowNull = false;
            this.editProgress.ErrorMessage = null;
            this.editProgress.Format = "P0";
            this.editProgress.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.editProgress.Location = new System.Drawing.Point(327, 18);
            this.editProgress.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.editProgress.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editProgress.Name = "editProgress";
            this.editProgress.NumberStyle = System.Globalization.NumberStyles.Integer;
            this.editProgress.Size = new System.Drawing.Size(58, 20);
            this.editProgress.TabIndex = 1;
            this.editProgress.Value = null;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(266, 21);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(51, 13);
            this.labelProgress.TabIndex = 14;
            this.labelProgress.Text = "Progress:";
            // 
            // editCost
            // 
            this.editCost.AllowNull = true;
            this.editCost.ErrorMessage = null;
            this.editCost.Format = "C";
            this.editCost.Location = new System.Drawing.Point(76, 44);
            this.editCost.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.editCost.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.editCost.Name = "editCost";
            this.editCost.NumberStyle = System.Globalization.NumberStyles.Currency;
            this.editCost.Size = new System.Drawing.Size(123, 20);
            this.editCost.TabIndex = 2;
            this.editCost.Value = null;
            // 
            // labelCost
            // 
            this.labelCost.AutoSize = true;
            this.labelCost.Location = new System.Drawing.Point(9, 47);
            this.labelCost.Name = "labelCost";
            this.labelCost.Size = new System.Drawing.Size(31, 13);
            this.labelCost.TabIndex = 12;
            this.labelCost.Text = "Cost:";
            // 
            // editWork
            // 
            this.editWork.EditingControlDataGridView = null;
            this.editWork.EditingControlFormattedValue = null;
            this.editWork.EditingControlRowIndex = 0;
            this.editWork.EditingControlValueChanged = false;
            this.editWork.Location = new System.Drawing.Point(76, 18);
            this.editWork.Name = "editWork";
            this.editWork.Size = new System.Drawing.Size(123, 20);
            this.editWork.TabIndex = 0;
            this.editWork.Value = null;
            // 
            // labelWork
            // 
            this.labelWork.AutoSize = true;
            this.labelWork.Location = new System.Drawing.Point(10, 21);
            this.labelWork.Name = "labelWork";
            this.labelWork.Size = new System.Drawing.Size(36, 13);
            this.labelWork.TabIndex = 10;
            this.labelWork.Text = "Work:";
            // 
            // editIsMilestone
            // 
            this.editIsMilestone.AutoSize = true;
            this.editIsMilestone.Location = new System.Drawing.Point(10, 80);
            this.editIsMilestone.Name = "editIsMilestone";
            this.editIsMilestone.ReadOnly = false;
            this.editIsMilestone.Size = new System.Drawing.Size(163, 17);
            this.editIsMilestone.TabIndex = 3;
            this.editIsMilestone.Text = "Mark this task as a Milestone";
            this.editIsMilestone.UseVisualStyleBackColor = true;
            // 
            // editLength
            // 
            this.editLength.EditingControlDataGridView = null;
            this.editLength.EditingControlFormattedValue = null;
            this.editLength.EditingControlRowIndex = 0;
            this.editLength.EditingControlValueChanged = false;
            this.editLength.Location = new System.Drawing.Point(76, 58);
            this.editLength.Name = "editLength";
            this.editLength.Size = new System.Drawing.Size(123, 20);
            this.editLength.TabIndex = 10;
            this.editLength.Value = null;
            // 
            // editAssignments
            // 
            this.editAssignments.AllowUserToOrderColumns = true;
            this.editAssignments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editAssignments.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.editAssignments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnResource,
            this.columnUnits,
            this.columnEstimatedCost,
            this.columnEstimatedWork});
            this.editAssignments.Location = new System.Drawing.Point(6, 6);
            this.editAssignments.Name = "editAssignments";
            this.editAssignments.Size = new System.Drawing.Size(537, 339);
            this.editAssignments.TabIndex = 10;
            // 
            // columnResource
            // 
            this.columnResource.DataPropertyName = "Resource";
            this.columnResource.HeaderText = "Resource";
            this.columnResource.Name = "columnResource";
            this.columnResource.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnResource.Width = 200;
            // 
            // columnUnits
            // 
            this.columnUnits.AllowNull = false;
            this.columnUnits.DataPropertyName = "Units";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnUnits.DefaultCellStyle = dataGridViewCellStyle1;
            this.columnUnits.Format = "P0";
            this.columnUnits.HeaderText = "Units";
            this.columnUnits.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.columnUnits.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.columnUnits.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.columnUnits.Name = "columnUnits";
            this.columnUnits.NumberStyle = System.Globalization.NumberStyles.Integer;
            this.columnUnits.Width = 70;
            // 
            // columnEstimatedCost
            // 
            this.columnEstimatedCost.DataPropertyName = "EstimatedCost";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnEstimatedCost.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnEstimatedCost.Format = "C";
            this.columnEstimatedCost.HeaderText = "Estimated Cost";
            this.columnEstimatedCost.Name = "columnEstimatedCost";
            this.columnEstimatedCost.ReadOnly = true;
            // 
            // columnEstimatedWork
            // 
            this.columnEstimatedWork.DataPropertyName = "EstimatedWork";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnEstimatedWork.DefaultCellStyle = dataGridViewCellStyle3;
            this.columnEstimatedWork.HeaderText = "Estimated Work";
            this.columnEstimatedWork.Name = "columnEstimatedWork";
            this.columnEstimatedWork.ReadOnly = true;
            // 
            // TaskForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 425);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Task";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupGeneral.ResumeLayout(false);
            this.groupGeneral.PerformLayout();
            this.tabResources.ResumeLayout(false);
            this.groupNotes.ResumeLayout(false);
            this.groupNotes.PerformLayout();
            this.groupDetails.ResumeLayout(false);
            this.groupDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editAssignments)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabResources;
        private System.Windows.Forms.DateTimePicker editStart;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelFinish;
        private System.Windows.Forms.DateTimePicker editFinish;
        private System.Windows.Forms.Panel groupGeneral;
        private System.Windows.Forms.Label labelLength;
        private Velrotor.PM.Controls.LengthUpDown editLength;
        private System.Windows.Forms.TextBox editName;
        private System.Windows.Forms.Label labelName;
        private Velrotor.Forms.Controls.GGroupBox groupDetails;
        private Velrotor.Forms.Controls.GCheckBox editIsMilestone;
        private Velrotor.Forms.Controls.GGroupBox groupNotes;
        private System.Windows.Forms.TextBox editNotes;
        private System.Windows.Forms.DataGridView editAssignments;
        private System.Windows.Forms.Button buttonHelp;
        private Velrotor.Forms.Controls.GNumericUpDown editProgress;
        private System.Windows.Forms.Label labelProgress;
        private Velrotor.Forms.Controls.GNumberBox editCost;
        private System.Windows.Forms.Label labelCost;
        private Velrotor.PM.Controls.WorkUpDown editWork;
        private System.Windows.Forms.Label labelWork;
        private System.Windows.Forms.TextBox textBox2;
        private Velrotor.Forms.Controls.GCheckBox editIsCritical;
        private System.Windows.Forms.TextBox editFinishRO;
        private System.Windows.Forms.TextBox editStartRO;
        private Velrotor.Forms.Controls.Grids.DGVComboBoxItemColumn columnResource;
        private Velrotor.Forms.Controls.Grids.DGVNumericUpDownColumn columnUnits;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn columnEstimatedCost;
        private Velrotor.PM.Controls.WorkColumn columnEstimatedWork;
    }
}
