/*
 * Shows the project's resources in an editable grid. Below a collapsible splitter, it shows the
 * current resource's assignments in a read-only grid and a usage chart. Moving the current cell
 * calls UpdateAssignmentsDataSource, which feeds one assignment list to both the grid and the
 * chart. OnViewShow and OnViewHide pair a subscription to the resource list, tracked in
 * shownResources, so warning icons for over-used human resources are rebuilt as resources change.
 * Document New and Load replay that pair to move to the new project. The desktop's cut, copy and
 * paste actions go to a DGVSupport bound to the resources grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Velrotor.Forms.Controls.Grids;
using Velrotor.PM;
using Velrotor.PM.Controls;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Resources;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Services;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Views
{
    public class ResourcesView : ViewControl
    {
        /// <summary>
        /// Gives the inherited TaskInfoIcons the task behind each assignment row, so the
        /// assignments grid's info column shows that task's icons.
        /// </summary>
        private class AssignmentInfoIcons : TaskInfoIcons
        {
            protected override Task GetTask(int index)
            {
                // A row whose item is not an Assignment yields null here instead of throwing a
                // cast exception.
                Assignment assignment = this.List[index] as Assignment;
                if (assignment != null)
                {
                    return assignment.Task;
                }
                return null;
            }
        }

        /// <summary>
        /// Mono's combo cell shows and parses its value without its codelist: it shows "Human" and
        /// fails to parse "Human Resource", which leaves the cell in edit. Its editor also starts on
        /// the list's first item whatever the value. This cell goes through the codelist's Text and
        /// Value, and starts the editor on the cell's text.
        /// </summary>
        private class CodelistCell : DataGridViewComboBoxCell
        {
            /// <summary>
            /// Shows the Text of the codelist item whose Value equals the cell value; for example,
            /// ResourceType.Human shows the Text_HumanResource string. A value not in the list
            /// falls back to the base formatting. DataSource must be the Codelist, or the cast
            /// throws.
            /// </summary>
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                CodelistItem item = ((Codelist)DataSource).FirstOrDefault(i => Equals(i.Value, value));
                return item != null ? item.Text : base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }

            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // Matches the exact text. If two items share a text, the first one wins.
                CodelistItem item = ((Codelist)DataSource).FirstOrDefault(i => i.Text == (string)formattedValue);
                return item != null ? item.Value : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                // The base call must come first. It sets up the combo and selects the list's first
                // item, and the Text set after it overrides that choice with the cell's own text.
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                ((ComboBox)DataGridView.EditingControl).Text = (string)initialFormattedValue;
            }
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView resourcesGrid;
        private System.Windows.Forms.Panel panel1;
        private Velrotor.Forms.Controls.GCollapsibleSplitter splitter;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabAssignments;
        private System.Windows.Forms.TabPage tabUtilization;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView assignmentsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn dgvNumberColumn1;
        private Velrotor.PM.Controls.RateColumn columnRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private Velrotor.PM.Controls.ResourceUsage.GResourceUsageChart capacityChart;
        private Velrotor.PM.Controls.InfoColumn columnResourceInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnResourceType;
        private Velrotor.Forms.Controls.Grids.DGVNumericUpDownColumn columnAvailableUnits;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn columnPerUseCost;
        private Velrotor.PM.Controls.RateColumn columnStandardRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNotes;
        private Velrotor.PM.Controls.InfoColumn columnTaskInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTaskName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnResourceId;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnResource;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn columnUnits;
        private Velrotor.Forms.Controls.Grids.DGVDateTimeColumn columnStart;
        private Velrotor.Forms.Controls.Grids.DGVDateTimeColumn columnFinish;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnEstimatedWork;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn columnEstimatedCost;
        private Velrotor.Forms.Controls.Grids.DGVNumberColumn columnProgress;

        /// <summary>
        /// The handler is kept so the same delegate instance can be removed in OnViewHide.
        /// </summary>
        private ListChangedEventHandler resourceChanged;
        /// <summary>
        /// Non-null only between OnViewShow and OnViewHide, so the document handlers also use it to
        /// tell whether the view is shown.
        /// </summary>
        private ResourceList shownResources;
        private Velrotor.ProjectManager.Documents.IDocument document;
        private IUndoService undoService;
        private DGVSupport support;
        private DGVContextMenuSupport contextMenuSupport;
        private Codelist resourceTypes;
        private TimelineContextMenuSupport timelineMenuSupport;

        /// <summary>
        /// Binds the assignments grid's info column to the tasks behind its rows.
        /// </summary>
        private ResourcesView.AssignmentInfoIcons taskInfoIcons;

        /// <summary>
        /// The shared warning bitmap, made transparent once in the constructor and reused for every
        /// warning icon.
        /// </summary>
        private Bitmap imageWarning;

        /// <summary>
        /// Disposes the designer container's components before the base control's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking order sets the layout: panel2 fills the space left above the bottom splitter and
        /// panel1. The splitter's ControlToHide is panel1, so collapsing it hides the Assignments
        /// and Utilization tabs.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.capacityChart = new Velrotor.PM.Controls.ResourceUsage.GResourceUsageChart();
            this.resourcesGrid = new Velrotor.Forms.Controls.Grids.GDataGridView();
            this.columnResourceInfo = new Velrotor.PM.Controls.InfoColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnResourceType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnAvailableUnits = new Velrotor.Forms.Controls.Grids.DGVNumericUpDownColumn();
            this.columnPerUseCost = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.columnStandardRate = new Velrotor.PM.Controls.RateColumn();
            this.columnEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabAssignments = new System.Windows.Forms.TabPage();
            this.assignmentsGrid = new System.Windows.Forms.DataGridView();
            this.columnTaskInfo = new Velrotor.PM.Controls.InfoColumn();
            this.columnTaskName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnResourceId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnResource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnUnits = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.columnStart = new Velrotor.Forms.Controls.Grids.DGVDateTimeColumn();
            this.columnFinish = new Velrotor.Forms.Controls.Grids.DGVDateTimeColumn();
            this.columnEstimatedWork = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnEstimatedCost = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.columnProgress = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.tabUtilization = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvNumberColumn1 = new Velrotor.Forms.Controls.Grids.DGVNumberColumn();
            this.columnRate = new Velrotor.PM.Controls.RateColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter = new Velrotor.Forms.Controls.GCollapsibleSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.resourcesGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabAssignments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.assignmentsGrid)).BeginInit();
            this.tabUtilization.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // capacityChart
            // 
            this.capacityChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.capacityChart.Location = new System.Drawing.Point(3, 3);
            this.capacityChart.Name = "capacityChart";
            this.capacityChart.Size = new System.Drawing.Size(489, 168);
            this.capacityChart.TabIndex = 2;
            // 
            // resourcesGrid
            // 
            this.resourcesGrid.AllowUserToOrderColumns = true;
            this.resourcesGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.resourcesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.resourcesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnResourceInfo,
            this.columnName,
            this.columnResourceType,
            this.columnAvailableUnits,
            this.columnPerUseCost,
            this.columnStandardRate,
            this.columnEmail,
            this.columnNotes});
            this.resourcesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourcesGrid.Location = new System.Drawing.Point(0, 0);
            this.resourcesGrid.Name = "resourcesGrid";
            this.resourcesGrid.Size = new System.Drawing.Size(503, 119);
            this.resourcesGrid.TabIndex = 0;
            this.resourcesGrid.CurrentCellChanged += new System.EventHandler(this.gridView_CurrentCellChanged);
            // 
            // columnResourceInfo
            // 
            this.columnResourceInfo.HeaderText = "";
            this.columnResourceInfo.Name = "columnResourceInfo";
            this.columnResourceInfo.ReadOnly = true;
            this.columnResourceInfo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnResourceInfo.Width = 50;
            // 
            // columnName
            // 
            this.columnName.DataPropertyName = "Name";
            this.columnName.HeaderText = "Resource Name";
            this.columnName.Name = "columnName";
            this.columnName.Width = 150;
            // 
            // columnResourceType
            // 
            this.columnResourceType.DataPropertyName = "ResourceType";
            this.columnResourceType.HeaderText = "Resource Type";
            this.columnResourceType.Name = "columnResourceType";
            this.columnResourceType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnResourceType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // columnAvailableUnits
            // 
            this.columnAvailableUnits.AllowNull = false;
            this.columnAvailableUnits.DataPropertyName = "AvailableUnits";
            this.columnAvailableUnits.Format = "P0";
            this.columnAvailableUnits.HeaderText = "Available Units";
            this.columnAvailableUnits.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.columnAvailableUnits.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.columnAvailableUnits.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.columnAvailableUnits.Name = "columnAvailableUnits";
            this.columnAvailableUnits.NumberStyle = System.Globalization.NumberStyles.Integer;
            this.columnAvailableUnits.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // columnPerUseCost
            // 
            this.columnPerUseCost.AllowNull = false;
            this.columnPerUseCost.DataPropertyName = "PerUseCost";
            this.columnPerUseCost.Format = "C";
            this.columnPerUseCost.HeaderText = "Per Use Cost";
            this.columnPerUseCost.Name = "columnPerUseCost";
            this.columnPerUseCost.NumberStyle = System.Globalization.NumberStyles.Currency;
            // 
            // columnStandardRate
            // 
            this.columnStandardRate.DataPropertyName = "StandardRate";
            this.columnStandardRate.HeaderText = "Standard Rate";
            this.columnStandardRate.Name = "columnStandardRate";
            // 
            // columnEmail
            // 
            this.columnEmail.DataPropertyName = "Email";
            this.columnEmail.HeaderText = "Email";
            this.columnEmail.Name = "columnEmail";
            this.columnEmail.Width = 150;
            // 
            // columnNotes
            // 
            this.columnNotes.DataPropertyName = "Notes";
            this.columnNotes.HeaderText = "Notes";
            this.columnNotes.Name = "columnNotes";
            this.columnNotes.Width = 400;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(7, 134);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(503, 200);
            this.panel1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabAssignments);
            this.tabControl1.Controls.Add(this.tabUtilization);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(503, 200);
            this.tabControl1.TabIndex = 0;
            // 
            // tabAssignments
            // 
            this.tabAssignments.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabAssignments.Controls.Add(this.assignmentsGrid);
            this.tabAssignments.Location = new System.Drawing.Point(4, 22);
            this.tabAssignments.Name = "tabAssignments";
            this.tabAssignments.Padding = new System.Windows.Forms.Padding(3);
            this.tabAssignments.Size = new System.Drawing.Size(495, 174);
            this.tabAssignments.TabIndex = 0;
            this.tabAssignments.Text = "Assignments";
            // 
            // assignmentsGrid
            // 
            this.assignmentsGrid.AllowUserToAddRows = false;
            this.assignmentsGrid.AllowUserToDeleteRows = false;
            this.assignmentsGrid.AllowUserToOrderColumns = true;
            this.assignmentsGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.assignmentsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.assignmentsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnTaskInfo,
            this.columnTaskName,
            this.columnResourceId,
            this.columnResource,
            this.columnUnits,
            this.columnStart,
            this.columnFinish,
            this.columnEstimatedWork,
            this.columnEstimatedCost,
            this.columnProgress});
            this.assignmentsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assignmentsGrid.Location = new System.Drawing.Point(3, 3);
            this.assignmentsGrid.Name = "assignmentsGrid";
            this.assignmentsGrid.ReadOnly = true;
            this.assignmentsGrid.Size = new System.Drawing.Size(489, 168);
            this.assignmentsGrid.TabIndex = 0;
            // 
            // columnTaskInfo
            // 
            this.columnTaskInfo.HeaderText = "";
            this.columnTaskInfo.Name = "columnTaskInfo";
            this.columnTaskInfo.ReadOnly = true;
            this.columnTaskInfo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnTaskInfo.Width = 50;
            // 
            // columnTaskName
            // 
            this.columnTaskName.DataPropertyName = "Task";
            this.columnTaskName.HeaderText = "Task Name";
            this.columnTaskName.Name = "columnTaskName";
            this.columnTaskName.ReadOnly = true;
            this.columnTaskName.Width = 150;
            // 
            // columnResourceId
            // 
            this.columnResourceId.DataPropertyName = "ResourceId";
            this.columnResourceId.HeaderText = "Resource ID";
            this.columnResourceId.Name = "columnResourceId";
            this.columnResourceId.ReadOnly = true;
            this.columnResourceId.Visible = false;
            // 
            // columnResource
            // 
            this.columnResource.DataPropertyName = "Resource";
            this.columnResource.HeaderText = "Resource Name";
            this.columnResource.Name = "columnResource";
            this.columnResource.ReadOnly = true;
            this.columnResource.Width = 130;
            // 
            // columnUnits
            // 
            this.columnUnits.DataPropertyName = "Units";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnUnits.DefaultCellStyle = dataGridViewCellStyle1;
            this.columnUnits.Format = "P0";
            this.columnUnits.HeaderText = "Units";
            this.columnUnits.Name = "columnUnits";
            this.columnUnits.ReadOnly = true;
            this.columnUnits.Width = 60;
            // 
            // columnStart
            // 
            this.columnStart.DataPropertyName = "Start";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnStart.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnStart.HeaderText = "Start";
            this.columnStart.Name = "columnStart";
            this.columnStart.ReadOnly = true;
            this.columnStart.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnStart.Width = 70;
            // 
            // columnFinish
            // 
            this.columnFinish.DataPropertyName = "Finish";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnFinish.DefaultCellStyle = dataGridViewCellStyle3;
            this.columnFinish.HeaderText = "Finish";
            this.columnFinish.Name = "columnFinish";
            this.columnFinish.ReadOnly = true;
            this.columnFinish.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnFinish.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnFinish.Width = 70;
            // 
            // columnEstimatedWork
            // 
            this.columnEstimatedWork.DataPropertyName = "EstimatedWork";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnEstimatedWork.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnEstimatedWork.HeaderText = "Estimated Work";
            this.columnEstimatedWork.Name = "columnEstimatedWork";
            this.columnEstimatedWork.ReadOnly = true;
            this.columnEstimatedWork.Width = 80;
            // 
            // columnEstimatedCost
            // 
            this.columnEstimatedCost.DataPropertyName = "EstimatedCost";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnEstimatedCost.DefaultCellStyle = dataGridViewCellStyle5;
            this.columnEstimatedCost.Format = "C";
            this.columnEstimatedCost.HeaderText = "Estimated Cost";
            this.columnEstimatedCost.Name = "columnEstimatedCost";
            this.columnEstimatedCost.ReadOnly = true;
            this.columnEstimatedCost.Width = 80;
            // 
            // columnProgress
            // 
            this.columnProgress.DataPropertyName = "Progress";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnProgress.DefaultCellStyle = dataGridViewCellStyle6;
            this.columnProgress.Format = "P0";
            this.columnProgress.HeaderText = "Progress";
            this.columnProgress.Name = "columnProgress";
            this.columnProgress.ReadOnly = true;
            this.columnProgress.Width = 70;
            // 
            // tabUtilization
            // 
            this.tabUtilization.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabUtilization.Controls.Add(this.capacityChart);
            this.tabUtilization.Location = new System.Drawing.Point(4, 22);
            this.tabUtilization.Name = "tabUtilization";
            this.tabUtilization.Padding = new System.Windows.Forms.Padding(3);
            this.tabUtilization.Size = new System.Drawing.Size(495, 174);
            this.tabUtilization.TabIndex = 1;
            this.tabUtilization.Text = "Utilization";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.resourcesGrid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(7, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(503, 119);
            this.panel2.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "ResourceType";
            this.dataGridViewComboBoxColumn1.HeaderText = "Resource Type";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Email";
            this.dataGridViewTextBoxColumn2.HeaderText = "Email";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dgvNumberColumn1
            // 
            this.dgvNumberColumn1.AllowNull = false;
            this.dgvNumberColumn1.DataPropertyName = "PerUseCost";
            this.dgvNumberColumn1.Format = "C";
            this.dgvNumberColumn1.HeaderText = "Per Use Cost";
            this.dgvNumberColumn1.Name = "dgvNumberColumn1";
            this.dgvNumberColumn1.NumberStyle = System.Globalization.NumberStyles.Currency;
            // 
            // columnRate
            // 
            this.columnRate.DataPropertyName = "StandardRate";
            this.columnRate.HeaderText = "Standard Rate";
            this.columnRate.Name = "columnRate";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Notes";
            this.dataGridViewTextBoxColumn3.HeaderText = "Notes";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 400;
            // 
            // splitter
            // 
            this.splitter.AnimationDelay = 20;
            this.splitter.AnimationStep = 20;
            this.splitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.splitter.ControlToHide = this.panel1;
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.ExpandParentForm = false;
            this.splitter.Location = new System.Drawing.Point(7, 126);
            this.splitter.Name = "splitter";
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            this.splitter.UseAnimations = false;
            this.splitter.VisualStyle = Velrotor.Forms.Controls.VisualStyles.Encarta;
            // 
            // ResourcesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panel1);
            this.Name = "ResourcesView";
            this.Padding = new System.Windows.Forms.Padding(7);
            this.Size = new System.Drawing.Size(517, 341);
            ((System.ComponentModel.ISupportInitialize)(this.resourcesGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabAssignments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.assignmentsGrid)).EndInit();
            this.tabUtilization.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public ResourcesView()
        {
            // Must run first, because every later step uses the controls it creates.
            this.InitializeComponent();
            // Without this, binding a list would add a column for each public property beside the
            // designer's columns.
            this.resourcesGrid.AutoGenerateColumns = false;
            this.assignmentsGrid.AutoGenerateColumns = false;
            this.document = ClientContext.Document;
            // These handlers stay attached for the control's lifetime, hidden or shown, so the
            // grid is rebound whenever a document is created or opened.
            this.document.Load += new EventHandler(document_Load);
            this.document.New += new EventHandler(document_New);

            this.support = new DGVSupport();
            this.support.DataGridView = this.resourcesGrid;
            this.support.ConfirmDelete = true;

            this.contextMenuSupport = new DGVContextMenuSupport();
            this.contextMenuSupport.DataGridView = this.resourcesGrid;
            this.contextMenuSupport.Support = this.support;
            // Row insertion is turned off in the context menu.
            this.contextMenuSupport.AllowUserToInsertRows = false;

            this.timelineMenuSupport = new TimelineContextMenuSupport();
            this.timelineMenuSupport.Timeline = this.capacityChart;

            // Initialize the resource types codelist
            this.resourceTypes = new Codelist();
            // Maps each ResourceType value to its localized text. The type column shows and parses
            // through these pairs, under Mono by way of CodelistCell.
            this.resourceTypes.Add(new CodelistItem(ResourceType.Human, Velrotor.ProjectManager.Properties.Resources.Text_HumanResource));
            this.resourceTypes.Add(new CodelistItem(ResourceType.Material, Velrotor.ProjectManager.Properties.Resources.Text_Material));
            // Mono's column binds only its template cell, not the cells of the rows made before
            // OnLoad, so under Mono the codelist cell is bound here, before the grid has rows.
            if (Type.GetType("Mono.Runtime") != null)
            {
                this.columnResourceType.CellTemplate = new CodelistCell();
                this.columnResourceType.DataSource = this.resourceTypes;
                this.columnResourceType.DisplayMember = "Text";
                this.columnResourceType.ValueMember = "Value";
            }

            this.taskInfoIcons = new AssignmentInfoIcons();
            this.taskInfoIcons.InfoColumn = this.columnTaskInfo;
            this.taskInfoIcons.DataGridView = this.assignmentsGrid;

            this.imageWarning = Velrotor.ProjectManager.Properties.Resources.Image_Warning;
            // Pixels of pure magenta in the bitmap draw as transparent from here on.
            this.imageWarning.MakeTransparent(Color.Magenta);

            // One delegate is created here so that adding it in OnViewShow and removing it in
            // OnViewHide use the same instance.
            this.resourceChanged = new ListChangedEventHandler(resources_ListChanged);

            // Subscribe to the SettingChanging event of the default settings object
            Velrotor.ProjectManager.Properties.Settings.Default.SettingChanging += new SettingChangingEventHandler(Default_SettingChanging);
        }

        private void UpdateResourcesInfoIcons()
        {
            // With no data source there are no bound rows to check. A row whose bound item is not
            // a Resource, such as a new-row placeholder, ends with an empty info cell.
            if (this.resourcesGrid.DataSource != null)
            {
                foreach (DataGridViewRow row in this.resourcesGrid.Rows)
                {
                    UpdateResourceInfoIcons(row.Index);
                }
            }
        }

        /// <summary>
        /// Rebuilds one row's info cell: first every icon is cleared, then at most one warning is
        /// added. The cell must be an InfoCell, or the as-cast leaves null and the loop throws.
        /// </summary>
        private void UpdateResourceInfoIcons(int rowIndex)
        {
            DataGridViewRow row = this.resourcesGrid.Rows[rowIndex];

            InfoCell infoCell = (row.Cells[columnResourceInfo.Index] as InfoCell);
            while (infoCell.Items.Count > 0)
            {
                infoCell.Items.RemoveAt(0);
            }

            Resource resource = row.DataBoundItem as Resource;
            // Material resources never get a warning. Only human resources are checked against
            // their available units.
            if (resource != null && resource.ResourceType == ResourceType.Human)
            {
                // Add an icon for over-utilization

                UtilizationList resourceUtilization = new UtilizationBuilder().GetUtilizationList(ClientContext.Project.Calendar, ClientContext.Project.GetResourceAssignments(resource), TimeUnit.Day);
                // Utilization is built per day from the project calendar and this resource's
                // assignments. A null maximum adds no icon.
                Utilization maxUtilization = resourceUtilization.GetMaximumUtilization();

                // The test is strictly greater. If the maximum day has Units 1.5 and
                // AvailableUnits is 1, a warning carrying that day's short date is added; at
                // exactly 1 there is none.
                if (maxUtilization != null && maxUtilization.Units > resource.AvailableUnits)
                {
                    InfoIcon icon = new InfoIcon("Warning", String.Format(Velrotor.ProjectManager.Properties.Resources.Text_ResourceIsOverloaded, maxUtilization.Start.ToShortDateString()), this.imageWarning);
                    infoCell.Items.Add(icon);
                }
            }
        }

        private void UpdateAssignmentsDataSource()
        {
            // Checking CurrentRow for null first keeps the later IsNewRow test from running on a
            // null row. That test runs only when a Resource was found.
            Resource selectedResource = (resourcesGrid.CurrentRow == null || resourcesGrid.CurrentRow.DataBoundItem == null) ? null : resourcesGrid.CurrentRow.DataBoundItem as Resource;
            if (ClientContext.Project == null || selectedResource == null || resourcesGrid.CurrentRow.IsNewRow)
            {
                // With no project, no resource or the new row current, the chart gets no
                // assignments and a neutral capacity of 1. The grid gets an empty list rather than
                // null, so it keeps its columns and shows no rows.
                this.capacityChart.Assignments = null;
                this.capacityChart.AvailableUnits = 1;

                this.assignmentsGrid.DataSource = new List<Assignment>();
            }
            else
            {
                this.capacityChart.Assignments = ClientContext.Project.GetResourceAssignments(selectedResource);
                this.capacityChart.AvailableUnits = selectedResource.AvailableUnits;

                // The grid and the chart share one assignment list object for the selected
                // resource.
                this.assignmentsGrid.DataSource = this.capacityChart.Assignments;
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);

            // The designer also runs OnInit, and it has no ClientContext desktop or services to
            // reach.
            if (this.DesignMode)
                return;

            // DGVSupport stays disabled until OnViewShow enables it.
            this.support.Enabled = false;

            IAction cutAction = ClientContext.Desktop.Actions[ActionNames.Cut];
            IAction copyAction = ClientContext.Desktop.Actions[ActionNames.Copy];
            IAction pasteAction = ClientContext.Desktop.Actions[ActionNames.Paste];
            // The desktop actions are looked up once and subscribed for the control's lifetime.
            cutAction.Execute += new System.EventHandler(cutAction_Execute);
            copyAction.Execute += new System.EventHandler(copyAction_Execute);
            pasteAction.Execute += new System.EventHandler(pasteAction_Execute);

            this.undoService = ClientServices.GetService(typeof(IUndoService)) as IUndoService;

            StandardActions.Print.Execute += new EventHandler(printAction_Execute);
            StandardActions.PrintPreview.Execute += new EventHandler(printPreviewAction_Execute);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Localize texts

            this.columnName.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_ResourceName;
            this.columnResourceType.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_ResourceType;
            this.columnAvailableUnits.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_AvailableUnits;
            this.columnEmail.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Email;
            this.columnPerUseCost.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_PerUseCost;
            this.columnStandardRate.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_StandardRate;
            this.columnNotes.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Notes;

            // Outside Mono, the combo column is bound to the codelist here. Setting ValueType to
            // ResourceType keeps parsed cell values of the enum type, not strings.
            this.columnResourceType.DataSource = this.resourceTypes;
            this.columnResourceType.DisplayMember = "Text";
            this.columnResourceType.ValueMember = "Value";
            this.columnResourceType.ValueType = typeof(ResourceType);

            this.columnTaskName.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_TaskName;
            this.columnResource.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_ResourceName;
            // The header is built by appending " ID" to the localized word for a resource.
            this.columnResourceId.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Resource + " ID";
            this.columnUnits.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Units;
            this.columnStart.HeaderText = Velrotor.Globalization.StandardNouns.Start;
            this.columnFinish.HeaderText = Velrotor.Globalization.StandardNouns.Finish;
            this.columnProgress.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Progress;
            this.columnEstimatedCost.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_EstimatedCost;
            this.columnEstimatedWork.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_EstimatedWork;

            this.tabAssignments.Text = Velrotor.ProjectManager.Properties.Resources.Text_Assignments;
            this.tabUtilization.Text = Velrotor.ProjectManager.Properties.Resources.Text_Utilization;
        }

        protected override void OnViewShow(System.EventArgs e)
        {
            base.OnViewShow(e);
            // This subscription is paired with the removal in OnViewHide, so resource changes
            // update icons only while the view is shown. The list is kept, because a new or
            // opened document replaces it while the view is shown.
            this.shownResources = ClientContext.Project.Resources;
            // Subscribes to the project's resource list, which OnViewHide later leaves through the
            // stored shownResources reference.
            this.shownResources.ListChanged += this.resourceChanged;

            this.support.Enabled = true;

            // The grid is rebound before the assignments are refreshed, so CurrentRow refers to a
            // row of this list. Icons are rebuilt last, once the rows exist.
            this.resourcesGrid.DataSource = ClientContext.Resources;
            // Reads the setting as it stands now. Default_SettingChanging keeps it current after
            // that.
            this.resourcesGrid.EnableHeadersVisualStyles = Velrotor.ProjectManager.Properties.Settings.Default.EnableSheetVisualStyles;

            this.capacityChart.Calendar = ClientContext.Project.Calendar;
            this.capacityChart.ProjectStart = ClientContext.Project.Start;
            this.capacityChart.ProjectFinish = ClientContext.Project.Finish;

            this.UpdateAssignmentsDataSource();
            this.UpdateResourcesInfoIcons();
        }

        protected override void OnViewHide(System.EventArgs e)
        {
            // Removes the handler from the list it was added to, even if the project's list has
            // since been replaced.
            this.shownResources.ListChanged -= this.resourceChanged;
            this.shownResources = null;
            this.support.Enabled = false;
            base.OnViewHide(e);
        }

        private void document_New(object sender, System.EventArgs e)
        {
            // Rebinds even while hidden. When shown, the hide-then-show pair moves the
            // subscription and the chart's calendar and dates to the new project.
            this.resourcesGrid.DataSource = ClientContext.Resources;
            // While shown, the view moves its subscription and chart to the new project.
            if (this.shownResources != null)
            {
                this.OnViewHide(e);
                this.OnViewShow(e);
            }
        }

        private void document_Load(object sender, System.EventArgs e)
        {
            // Behaves the same as document_New for an opened document: rebind, then re-show if the
            // view is shown.
            this.resourcesGrid.DataSource = ClientContext.Resources;
            if (this.shownResources != null)
            {
                this.OnViewHide(e);
                this.OnViewShow(e);
            }
        }

        #region Action Event Handling

        private void printPreviewAction_Execute(object sender, EventArgs e)
        {
            if (!this.Visible)
                return;
        }

        private void printAction_Execute(object sender, EventArgs e)
        {
            if (!this.Visible)
                return;
        }

        private void pasteAction_Execute(object sender, EventArgs e)
        {
            // Cut, copy and paste on the resources grid are all handled by the shared DGVSupport.
            this.support.PasteRows();
        }

        private void copyAction_Execute(object sender, EventArgs e)
        {
            this.support.CopyRows();
        }

        private void cutAction_Execute(object sender, EventArgs e)
        {
            this.support.CutRows();
        }

        #endregion

        #region Setting Changed Event Handling

        /// <summary>
        /// The setting still holds its old value while it is changing, so the new one is taken
        /// from the event.
        /// </summary>
        void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            // Only this setting name is handled, matched exactly. The new value is cast to bool,
            // because the stored setting still holds the old one.
            if (e.SettingName == "EnableSheetVisualStyles")
            {
                this.resourcesGrid.EnableHeadersVisualStyles = (bool)e.NewValue;
            }
        }

        #endregion

        #region Grid Event Handling

        private void gridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Any move of the current cell, even within the same row, reloads the assignments and
            // the chart.
            this.UpdateAssignmentsDataSource();
        }

        #endregion

        #region Model Event Handling

        void resources_ListChanged(object sender, ListChangedEventArgs e)
        {
            // NewIndex is used as a grid row index, so this relies on the grid showing the list's
            // rows in the same order. Other change types, such as deletions and moves, leave the
            // icons alone.
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
            {
                UpdateResourceInfoIcons(e.NewIndex);
            }
            else if (e.ListChangedType == ListChangedType.Reset)
            {
                // A Reset may change any row, so every row's icons are rebuilt.
                UpdateResourcesInfoIcons();
            }
        }
        #endregion
    }
}
