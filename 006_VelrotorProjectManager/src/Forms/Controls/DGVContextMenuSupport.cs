/*
 * Adds right-click context menus to a DataGridView: a column-header menu to hide a column, freeze
 * columns or pick visible columns, and a row-header menu to cut, copy, paste, insert and delete
 * rows. Setting DataGridView moves the mouse handlers from the old grid to the new one. Each click
 * passes through the virtual OnCellMouseClick, which picks the menu from where the click landed: a
 * row index below zero means a column header, and a column index below zero means a row header.
 * Row commands are passed to the Support object, so Support must be set before those items are
 * clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Globalization;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Controls
{
  /// <summary>
  /// Column and Row Context Menu Support
  /// </summary>
  internal class DGVContextMenuSupport
  {

    private DataGridView dataGridView;
    private bool allowUserToInsertRows;

    private DGVSupport support;
    private ContextMenuStrip columnContextMenu;
    private ContextMenuStrip rowContextMenu;
    /// <summary>
    /// Column whose header was last right-clicked with non-blank header text. The hide and freeze
    /// handlers act on it, so it stays null until the first such click.
    /// </summary>
    private DataGridViewColumn contextColumn;
    private ToolStripItem hideColumnMenuItem;
    private ToolStripMenuItem freezeColumnMenuItem;
    private ToolStripItem selectColumnsMenuItem;
    private ToolStripMenuItem insertRowItem;
    private ToolStripMenuItem deleteRowItem;
    private ToolStripMenuItem cutRowItem;
    private ToolStripMenuItem copyRowItem;
    private ToolStripMenuItem pasteRowItem;

    /// <summary>
    /// The delegates are created once and kept in fields so the DataGridView setter can remove the
    /// same instances it added.
    /// </summary>
    private DataGridViewCellMouseEventHandler cellMouseClick;
    private DataGridViewCellMouseEventHandler cellMouseDoubleClick;


    /// <summary>
    /// Both menus are built here, in the base constructor, so a derived constructor can already
    /// append items to RowContextMenu.
    /// </summary>
    public DGVContextMenuSupport()
    {
      cellMouseClick = new DataGridViewCellMouseEventHandler(dataGridView_CellMouseClick);
      cellMouseDoubleClick = new DataGridViewCellMouseEventHandler(dataGridView_CellMouseDoubleClick);
      // Defaults to true. The Insert item appears only when this flag and the grid's
      // AllowUserToAddRows are both true.
      allowUserToInsertRows = true;

      CreateColumnContextMenu();
      CreateRowHeaderContextMenu();
    }


    #region Public Properties

    public bool AllowUserToInsertRows
    {
      get { return allowUserToInsertRows; }
      set { allowUserToInsertRows = value; }
    }

    public ContextMenuStrip RowContextMenu
    {
      get { return rowContextMenu; }
    }


    public ContextMenuStrip ColumnContextMenu
    {
      get { return columnContextMenu; }
    }

    public DataGridView DataGridView
    {
      get { return dataGridView; }
      set 
      { 
        // Detaches from the previous grid so it no longer calls into this object. Assigning null
        // only detaches.
        if(null!=dataGridView)
        {
          dataGridView.CellMouseClick -= cellMouseClick;
          dataGridView.CellMouseDoubleClick -= cellMouseDoubleClick;
        }
        dataGridView = value;
        if (null != dataGridView)
        {
          dataGridView.CellMouseClick += cellMouseClick;
          dataGridView.CellMouseDoubleClick += cellMouseDoubleClick;
        }
      }
    }

    public DGVSupport Support
    {
      get { return support; }
      set { support = value; }
    }

    #endregion

    private void CreateRowHeaderContextMenu()
    {
      rowContextMenu = new ContextMenuStrip();
      insertRowItem = new ToolStripMenuItem(StandardCommandTexts.InsertNew);
      deleteRowItem = new ToolStripMenuItem(StandardCommandTexts.Delete);
      cutRowItem = new ToolStripMenuItem(StandardCommandTexts.Cut, Velrotor.Forms.StandardImages.Cut);
      copyRowItem = new ToolStripMenuItem(StandardCommandTexts.Copy, Velrotor.Forms.StandardImages.Copy);
      pasteRowItem = new ToolStripMenuItem(StandardCommandTexts.Paste, Velrotor.Forms.StandardImages.Paste);

      insertRowItem.Click += new EventHandler(insertItem_Click);
      insertRowItem.Name = "Insert";
      deleteRowItem.Click += new EventHandler(deleteItem_Click);
      deleteRowItem.Name = "Delete";
      cutRowItem.Click += new EventHandler(cutItem_Click);
      cutRowItem.Name = "Cut";
      copyRowItem.Click += new EventHandler(copyItem_Click);
      copyRowItem.Name = "Copy";
      pasteRowItem.Click += new EventHandler(pasteItem_Click);
      pasteRowItem.Name = "Paste";
      RowContextMenu.Items.Add(cutRowItem);
      RowContextMenu.Items.Add(copyRowItem);
      RowContextMenu.Items.Add(pasteRowItem);
      RowContextMenu.Items.Add(new ToolStripSeparator());
      RowContextMenu.Items.Add(insertRowItem);
      RowContextMenu.Items.Add(deleteRowItem);
    }

    private void CreateColumnContextMenu()
    {
      columnContextMenu = new ContextMenuStrip();
      hideColumnMenuItem = columnContextMenu.Items.Add(Resources.Text_HideColumn);
      // Holds the unformatted resource text for now. Before each show it is replaced by formatting
      // that resource with the clicked column's header text, and it needs the ToolStripMenuItem
      // type for its Checked mark.
      freezeColumnMenuItem = columnContextMenu.Items.Add(Resources.Text_AnchorAt) as ToolStripMenuItem;
      selectColumnsMenuItem = columnContextMenu.Items.Add(Resources.Text_SelectColumns + "...");

      hideColumnMenuItem.Click += new EventHandler(hideColumnMenuItem_Click);
      freezeColumnMenuItem.Click += new EventHandler(freezeColumnMenuItem_Click);
      selectColumnsMenuItem.Click += new EventHandler(selectColumnsMenuItem_Click);
    }


    protected virtual void OnShowRowContextMenu(DataGridViewCellMouseEventArgs e)
    {
      // Positions the menu at the mouse: e.Location is relative to the cell. For example, a cell
      // displayed at (0,40) and clicked at (10,5) opens the menu at (10,45) in grid coordinates,
      // which is then converted to screen coordinates.
      Rectangle cellRect = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
      cellRect.Offset(e.Location);
      // Visibility follows what the grid allows. Enabled state depends only on ReadOnly, and every
      // row command reuses the value computed for insertRowItem.
      insertRowItem.Visible = dataGridView.AllowUserToAddRows && allowUserToInsertRows;
      deleteRowItem.Visible = dataGridView.AllowUserToDeleteRows;

      insertRowItem.Enabled = !dataGridView.ReadOnly;
      deleteRowItem.Enabled = insertRowItem.Enabled;
      copyRowItem.Enabled = insertRowItem.Enabled;
      cutRowItem.Enabled = insertRowItem.Enabled;
      pasteRowItem.Enabled = insertRowItem.Enabled;
      rowContextMenu.Show(dataGridView.PointToScreen(cellRect.Location));
    }

    protected virtual void OnShowColumnContextMenu(DataGridViewCellMouseEventArgs e)
    {
      Rectangle cellRect = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
      cellRect.Offset(e.Location);
      // contextColumn is updated even when the header is blank and no menu appears.
      contextColumn = dataGridView.Columns[e.ColumnIndex];
      string columnName = contextColumn.HeaderText;

      if (columnName == null || columnName.Trim() == string.Empty)
      {
        return;
      }

      freezeColumnMenuItem.Text = string.Format(Properties.Resources.Text_AnchorAt, columnName);
      freezeColumnMenuItem.Checked = contextColumn.Frozen;
      columnContextMenu.Show(dataGridView.PointToScreen(cellRect.Location));
    }

    protected virtual void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
    {
      // Row index -1 is a column header and column index -1 is a row header. The top-left corner
      // cell has both at -1, so it matches neither branch.
      if (e.RowIndex < 0 && e.ColumnIndex >= 0 && columnContextMenu != null)
      {
        if ((e.Button & MouseButtons.Right) != 0)
        {
          OnShowColumnContextMenu(e);
        }
      }
      if (e.ColumnIndex < 0 && e.RowIndex >= 0 && rowContextMenu != null)
      {
        // The row is selected before the menu opens so the row commands act on it. A false result,
        // such as on the new-row placeholder, shows no menu.
        if ((e.Button & MouseButtons.Right) != 0 && SelectRow(e.RowIndex))
        {
          OnShowRowContextMenu(e);
        }
      }
    }

    protected virtual void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
    {
    }


    /// <summary>
    /// If the clicked row is already selected, the whole selection is kept so commands can work on
    /// several rows. Otherwise the other rows are deselected and only this row is selected. The
    /// return value reports whether the row actually ended up selected.
    /// </summary>
    protected bool SelectRow(int rowIndex)
    {
      DataGridViewRow dataGridViewRow = dataGridView.Rows[rowIndex];
      if (dataGridViewRow.IsNewRow)
      {
        return false;
      }

      if (!dataGridView.SelectedRows.Contains(dataGridViewRow))
      {
        foreach (DataGridViewRow row in dataGridView.SelectedRows)
        {
          row.Selected = false;
        }
        dataGridViewRow.Selected = true;
        return dataGridViewRow.Selected;
      }
      return true;
    }

    private void dataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      OnCellMouseClick(e);
    }

    private void dataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      OnCellMouseDoubleClick(e);
    }

    /// <summary>
    /// The dialog is disposed by the using block once it closes.
    /// </summary>
    private void selectColumnsMenuItem_Click(object sender, EventArgs e)
    {
      using (DGVColumnSelector selector = new DGVColumnSelector())
      {
        selector.DataGridView = dataGridView;
        selector.ShowDialog();
      }
    }

    /// <summary>
    /// Toggle: if the clicked column is frozen, every column is unfrozen. Otherwise it is frozen,
    /// and by DataGridView rules the columns displayed before it freeze too.
    /// </summary>
    private void freezeColumnMenuItem_Click(object sender, EventArgs e)
    {
      if (contextColumn.Frozen)
      {
        foreach (DataGridViewColumn column in dataGridView.Columns)
        {
          column.Frozen = false;
        }
      }
      else
      {
        contextColumn.Frozen = true;
      }
    }

    private void hideColumnMenuItem_Click(object sender, EventArgs e)
    {
      // Toggles visibility. A hidden column's header can no longer be right-clicked.
      contextColumn.Visible = !contextColumn.Visible;
    }

    /// <summary>
    /// The row command handlers call support directly, so Support must be assigned before these
    /// menu items are used.
    /// </summary>
    private void pasteItem_Click(object sender, EventArgs e)
    {
      this.support.PasteRows();
    }

    private void copyItem_Click(object sender, EventArgs e)
    {
      this.support.CopyRows();
    }

    private void cutItem_Click(object sender, EventArgs e)
    {
      this.support.CutRows();
    }

    private void deleteItem_Click(object sender, EventArgs e)
    {
      this.support.DeleteSelectedRows();
    }

    private void insertItem_Click(object sender, EventArgs e)
    {
      this.support.InsertSelectedRows();
    }

  }
}
