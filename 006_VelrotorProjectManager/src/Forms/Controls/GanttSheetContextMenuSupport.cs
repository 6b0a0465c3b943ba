/*
 * Extends the grid context-menu support for the Gantt task sheet. It appends indent, outdent and
 * task-properties items to the inherited row menu and adds a separate cell menu with a Properties
 * item. A right-click on a data cell of a non-empty hierarchical item makes that cell current and
 * opens the cell menu. A left double-click on a non-empty Task opens the task form. The row and
 * column where a menu opened are saved in rowIndex and columnIndex, because the click handlers run
 * later and need them to find the task.
 */
using System;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Properties;
using Globalization = Velrotor.Globalization;

namespace Velrotor.ProjectManager.Forms.Controls
{
  internal class GanttSheetContextMenuSupport : DGVContextMenuSupport
  {

    private ContextMenuStrip cellContextMenu;
    /// <summary>
    /// Set by both the row menu and the cell menu. It is read later by the click handlers.
    /// </summary>
    private int rowIndex;
    private int columnIndex;

    private ToolStripMenuItem indentTask;
    private ToolStripMenuItem outdentTask;
    private ToolStripMenuItem taskProperties;

    public GanttSheetContextMenuSupport()
    {
      indentTask = new ToolStripMenuItem(Resources.Text_IndentTask, StandardImages.Indent);
      outdentTask = new ToolStripMenuItem(Resources.Text_OutdentTask, StandardImages.Outdent);
      taskProperties = new ToolStripMenuItem(Globalization.StandardCommandTexts.Properties + "...", StandardImages.Properties);

      // Added after the base constructor has built the row menu, so these items appear below
      // Insert and Delete.
      RowContextMenu.Items.Add(new ToolStripSeparator());
      RowContextMenu.Items.Add(indentTask);
      RowContextMenu.Items.Add(outdentTask);
      RowContextMenu.Items.Add(new ToolStripSeparator());
      RowContextMenu.Items.Add(taskProperties);

      indentTask.Click += new EventHandler(indentTask_Click);
      outdentTask.Click += new EventHandler(outdentTask_Click);
      taskProperties.Click += new EventHandler(taskProperties_Click);

      CreateCellContextMenu();
    }


    #region Public Properties

    /// <summary>
    /// Returns null if the assigned support is not a GDataTreeViewSupport. Indent, outdent and task
    /// properties all need that type.
    /// </summary>
    public new GDataTreeViewSupport Support
    {
      get { return base.Support as GDataTreeViewSupport; }
      set { base.Support = value; }
    }

    public ContextMenuStrip CellContextMenu
    {
      get { return cellContextMenu; }
    }

    #endregion

    private void CreateCellContextMenu()
    {
      cellContextMenu = new ContextMenuStrip();
      ToolStripMenuItem item = new ToolStripMenuItem(Velrotor.Globalization.StandardCommandTexts.Properties + "...", Velrotor.Forms.StandardImages.Properties);
      cellContextMenu.Items.Add(item);
      item.Click += new EventHandler(propertiesItem_Click);
    }

    private void ShowTask(Task task, int columnIndex)
    {
      DataGridViewColumn column = DataGridView.Columns[columnIndex];
      // The "ResourceNames" column opens the task form with an extra argument of 1. Every other
      // column uses the plain call.
      if ("ResourceNames" == column.Name)
      {
        ClientForms.ShowTask(task, 1);
        return;
      }
      ClientForms.ShowTask(task);
    }

    protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
    {
      // The base handles header clicks. This branch needs both indices to be at least 0, so it
      // only handles data cells and never overlaps the base.
      base.OnCellMouseClick(e);
      if ((e.Button & MouseButtons.Right) != 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0)
      {
        IHierarchicalList list = DataGridView.DataSource as IHierarchicalList;
        // Skips rows past the end of the list. For example, with 5 items, row index 5, such as a
        // new-row placeholder, gets no menu.
        if (list != null && list.Count > e.RowIndex)
        {
          IHierarchicalItem item = list[e.RowIndex] as IHierarchicalItem;
          if (item != null && !item.IsEmpty)
          {
            if (SelectCell(e.RowIndex, e.ColumnIndex))
            {
              OnShowCellContextMenu(e);
            }
          }
        }
      }
    }

    protected bool SelectCell(int rowIndex, int columnIndex)
    {
      DataGridViewRow dataGridViewRow = DataGridView.Rows[rowIndex];
      if (dataGridViewRow.IsNewRow)
      {
        return false;
      }
      // Every selected row is cleared, not only others. Index 0 is read each time, so the
      // collection is never enumerated while it changes.
      while (DataGridView.SelectedRows.Count > 0)
      {
        DataGridView.SelectedRows[0].Selected = false;
      }
      DataGridViewCell cell = dataGridViewRow.Cells[columnIndex];
      if (DataGridView.CurrentCell != cell)
      {
        DataGridView.CurrentCell = cell;
      }
      // Returns false if the grid did not move the current cell to the requested cell.
      return DataGridView.CurrentCell == cell;
    }

    protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
    {
      // Ignored while a cell editor is open, so a double-click inside an editing cell does not
      // open the task form.
      if (DataGridView.EditingControl != null)
      {
        return;
      }
      if ((e.Button & MouseButtons.Left) != 0 && e.ColumnIndex >= 0 && e.RowIndex >= 0)
      {
        IHierarchicalList list = DataGridView.DataSource as IHierarchicalList;
        if (list != null && list.Count > e.RowIndex)
        {
          Task item = list[e.RowIndex] as Task;
          if (item != null && !item.IsEmpty)
          {
            if (SelectCell(e.RowIndex, e.ColumnIndex))
            {
              ShowTask(item, e.ColumnIndex);
            }
          }
        }
      }
    }


    protected override void OnShowRowContextMenu(DataGridViewCellMouseEventArgs e)
    {
      // Saves the row for taskProperties_Click before the base positions and shows the menu.
      rowIndex = e.RowIndex;
      indentTask.Enabled = !DataGridView.ReadOnly;
      outdentTask.Enabled = indentTask.Enabled;
      base.OnShowRowContextMenu(e);
    }

    private void OnShowCellContextMenu(DataGridViewCellMouseEventArgs e)
    {
      System.Drawing.Rectangle cellRect = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
      cellRect.Offset(e.Location);
      rowIndex = e.RowIndex;
      columnIndex = e.ColumnIndex;
      if (cellContextMenu != null)
      {
        cellContextMenu.Show(DataGridView.PointToScreen(cellRect.Location));
      }
    }

    private void taskProperties_Click(object sender, EventArgs e)
    {
      if (Support.Enabled && DataGridView.DataSource != null)
      {
        // Reads the row's bound item, while propertiesItem_Click looks up the same saved index in
        // the hierarchical list.
        Task task = DataGridView.Rows[rowIndex].DataBoundItem as Task;
        if (task != null && !task.IsEmpty)
        {
          ClientForms.ShowTask(task);
        }
      }
    }

    private void outdentTask_Click(object sender, EventArgs e)
    {
      Support.OutdentSelectedRows();
    }

    private void indentTask_Click(object sender, EventArgs e)
    {
      Support.IndentSelectedRows();
    }

    private void propertiesItem_Click(object sender, EventArgs e)
    {
      IHierarchicalList hierarchicalList = DataGridView.DataSource as IHierarchicalList;
      if (hierarchicalList != null)
      {
        // rowIndex and columnIndex were saved when the cell menu opened.
        Task task = hierarchicalList[rowIndex] as Task;
        if (task != null)
        {
          ShowTask(task, columnIndex);
        }
      }
    }
  }

}
