/*
 * Builds the task grid for the Gantt view. The constructor creates the bound columns, adds them in
 * display order and attaches an info-icon helper. Each column's DataPropertyName picks the
 * property read from the row's bound item, Name is the key used for lookups in Columns, and header
 * and tooltip texts mostly come from resources. The actual work, actual cost and notes columns
 * start hidden. Double-clicking an info icon opens the task's form when the row is bound to a
 * Task.
 */
namespace Velrotor.ProjectManager.Forms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Velrotor.Data;
    using Velrotor.Excel;
    using Velrotor.Forms.Controls.Grids;
    using Velrotor.Forms.Controls.Grids.Hierarchy;
    using Velrotor.Globalization;
    using Velrotor.PM.Controls;
    using Velrotor.PM.Model;
    using Velrotor.ProjectManager.Properties;
    using Velrotor.PM.Controls.GanttChart;

    public class PGanttSheet : GGanttSheet
    {
        /// <summary>
        /// Container created by InitializeComponent and released when the grid is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private InfoColumn columnInfo;
        private DataTreeViewTextBoxColumn columnName;
        private LengthColumn columnLength;
        private DGVDateTimeColumn columnStart;
        private DGVDateTimeColumn columnFinish;
        private WorkColumn columnWork;
        private DGVNumberColumn columnCost;
        private DGVNumberColumn columnProgress;
        private WorkColumn columnActualWork;
        private DGVNumberColumn columnActualCost;
        private DataGridViewTextBoxColumn columnResourceNames;
        private DataGridViewTextBoxColumn columnNotes;
        private DataGridViewTextBoxColumn columnText1;
        private DataGridViewTextBoxColumn columnText2;
        private DataGridViewTextBoxColumn columnText3;

        private TaskInfoIcons icons;

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal; the finalizer path skips
            // them and goes straight to the base.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// InitializeComponent runs first, so components exists before the columns are built.
        /// </summary>
        public PGanttSheet()
        {
            this.InitializeComponent();
            // The info column shows per-task icons. Its header text and name are fixed strings
            // rather than resources, and a 3-pixel left padding insets the icons in the cell.
            this.columnInfo = new InfoColumn();
            this.columnInfo.HeaderText = "Info";
            this.columnInfo.Name = "Info";
            this.columnInfo.Width = 45;
            this.columnInfo.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // Single-click icon events reach a handler that does nothing; double-click opens the
            // task.
            this.columnInfo.InfoIconClick += new InfoCellEventHandler(columnInfo_InfoIconClick);
            this.columnInfo.InfoIconDoubleClick += new InfoCellEventHandler(columnInfo_InfoIconDoubleClick);
            this.columnInfo.ToolTipText = Resources.Text_Sheet_Tooltip_Info;

            // Name is both the bound property and the column key, so Cells["Name"] on a row finds
            // this column.
            this.columnName = new DataTreeViewTextBoxColumn();
            this.columnName.DataPropertyName = "Name";
            this.columnName.HeaderText = Resources.Text_TaskName;
            this.columnName.Name = "Name";
            this.columnName.Width = 150;

            this.columnLength = new LengthColumn();
            this.columnLength.DataPropertyName = "Length";
            this.columnLength.Name = "Length";
            this.columnLength.HeaderText = Resources.Text_Length;
            // Numeric, length and date columns are right-aligned so their values line up at the
            // right edge.
            this.columnLength.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnLength.Width = 50;

            // Start and Finish share the same column type, alignment and width; only their
            // binding, key and texts differ.
            this.columnStart = new DGVDateTimeColumn();
            this.columnStart.DataPropertyName = "Start";
            this.columnStart.Name = "Start";
            this.columnStart.HeaderText = StandardNouns.Start;
            this.columnStart.ToolTipText = Resources.Text_Sheet_Tooltip_Start;
            this.columnStart.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnStart.Width = 70;

            this.columnFinish = new DGVDateTimeColumn();
            this.columnFinish.DataPropertyName = "Finish";
            this.columnFinish.Name = "Finish";
            this.columnFinish.HeaderText = StandardNouns.Finish;
            this.columnFinish.ToolTipText = Resources.Text_Sheet_Tooltip_Finish;
            this.columnFinish.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnFinish.Width = 70;

            // The Work column uses WorkColumn for display and editing, with the same right
            // alignment as the numbers.
            this.columnWork = new WorkColumn();
            this.columnWork.DataPropertyName = "Work";
            this.columnWork.Name = "Work";
            this.columnWork.HeaderText = Resources.Text_Work;
            this.columnWork.ToolTipText = Resources.Text_Sheet_Tooltip_Work;
            this.columnWork.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnWork.Width = 50;

            this.columnCost = new DGVNumberColumn();
            this.columnCost.DataPropertyName = "Cost";
            this.columnCost.Name = "Cost";
            this.columnCost.HeaderText = Resources.Text_Cost;
            this.columnCost.ToolTipText = Resources.Text_Sheet_Tooltip_Cost;
            // The "C" format shows the value in the current culture's currency.
            // NumberStyles.Currency is the style the column uses to parse typed text back into a
            // number.
            this.columnCost.Format = "C";
            this.columnCost.NumberStyle = System.Globalization.NumberStyles.Currency;
            this.columnCost.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnCost.Width = 90;

            this.columnProgress = new DGVNumberColumn();
            this.columnProgress.DataPropertyName = "Progress";
            this.columnProgress.Name = "Progress";
            this.columnProgress.HeaderText = Resources.Text_Progress;
            this.columnProgress.ToolTipText = Resources.Text_Sheet_Tooltip_Progress;
            // P0 multiplies by 100 and shows no decimals, so a stored 0.42 appears as 42 with the
            // culture's percent sign.
            this.columnProgress.Format = "P0";
            // With a "P" format the cell reads typed text as a percentage, so this style is not
            // used on input.
            this.columnProgress.NumberStyle = System.Globalization.NumberStyles.Integer;
            this.columnProgress.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnProgress.Width = 60;
            this.columnProgress.Visible = true;

            // Actual work and actual cost match Work and Cost in column type, format and
            // alignment, but they start hidden.
            this.columnActualWork = new WorkColumn();
            this.columnActualWork.DataPropertyName = "ActualWork";
            this.columnActualWork.Name = "ActualWork";
            this.columnActualWork.HeaderText = Resources.Text_ActualWork;
            this.columnActualWork.ToolTipText = Resources.Text_Sheet_Tooltip_ActualWork;
            this.columnActualWork.Visible = false;
            this.columnActualWork.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnActualWork.Width = 70;

            this.columnActualCost = new DGVNumberColumn();
            this.columnActualCost.DataPropertyName = "ActualCost";
            this.columnActualCost.Name = "ActualCost";
            this.columnActualCost.HeaderText = Resources.Text_ActualCost;
            this.columnActualCost.ToolTipText = Resources.Text_Sheet_Tooltip_ActualCost;
            this.columnActualCost.Format = "C";
            this.columnActualCost.NumberStyle = System.Globalization.NumberStyles.Currency;
            this.columnActualCost.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.columnActualCost.Width = 90;
            this.columnActualCost.Visible = false;

            // The resource names column sets no width or alignment, so it takes the grid defaults.
            this.columnResourceNames = new DataGridViewTextBoxColumn();
            this.columnResourceNames.DataPropertyName = "ResourceNames";
            this.columnResourceNames.Name = "ResourceNames";
            this.columnResourceNames.HeaderText = Resources.Text_ResourceNames;

            // The notes column is wide at 200 pixels and starts hidden.
            this.columnNotes = new DataGridViewTextBoxColumn();
            this.columnNotes.DataPropertyName = "Notes";
            this.columnNotes.Name = "Notes";
            this.columnNotes.HeaderText = Resources.Text_Notes;
            this.columnNotes.Visible = false;
            this.columnNotes.Width = 200;

            // Three further text columns are bound to Text1 to Text3, use the property name as
            // their header, and start hidden.
            this.columnText1 = new DataGridViewTextBoxColumn();
            this.columnText1.DataPropertyName = "Text1";
            this.columnText1.Name = "Text1";
            this.columnText1.HeaderText = "Text1";
            this.columnText1.Visible = false;

            this.columnText2 = new DataGridViewTextBoxColumn();
            this.columnText2.DataPropertyName = "Text2";
            this.columnText2.Name = "Text2";
            this.columnText2.HeaderText = "Text2";
            this.columnText2.Visible = false;

            this.columnText3 = new DataGridViewTextBoxColumn();
            this.columnText3.DataPropertyName = "Text3";
            this.columnText3.Name = "Text3";
            this.columnText3.HeaderText = "Text3";
            this.columnText3.Visible = false;

            // The order of these Add calls sets the initial column order on screen, starting with
            // Info and ending with Notes.
            this.Columns.Add(this.columnInfo);
            this.Columns.Add(this.columnName);
            this.Columns.Add(this.columnLength);
            this.Columns.Add(this.columnStart);
            this.Columns.Add(this.columnFinish);
            this.Columns.Add(this.columnWork);
            this.Columns.Add(this.columnCost);
            this.Columns.Add(this.columnProgress);
            this.Columns.Add(this.columnActualWork);
            this.Columns.Add(this.columnActualCost);
            this.Columns.Add(this.columnResourceNames);
            this.Columns.Add(this.columnNotes);

            // The icon helper is created after the columns are in the grid and is given both the
            // info column and this grid.
            this.icons = new TaskInfoIcons();
            this.icons.InfoColumn = this.columnInfo;
            this.icons.DataGridView = this;
        }

        private void columnInfo_InfoIconClick(object sender, InfoCellEventArgs e)
        {
        }

        /// <summary>
        /// The row comes from the event's RowIndex; rows with no Task bound to them are ignored.
        /// </summary>
        private void columnInfo_InfoIconDoubleClick(object sender, InfoCellEventArgs e)
        {
            Task t = Rows[e.RowIndex].DataBoundItem as Task;
            if(t != null)
            {
                ClientForms.ShowTask(t);
            }
        }
    }
}
