/*
 * Adapts the base grid-support behaviour to a tree grid whose data source is a hierarchical list.
 * Copying a row puts its item and that item's descendants into the clip. Pasting and inserting
 * place the item under the parent of the row at the target index. Indent, outdent and move
 * operations act only while Enabled and hand the work to the data source. The typed view is cached
 * in a field by the DataGridView setter, and the copy, paste, insert and current-row methods read
 * that field, so the setter must run first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Velrotor.Data;

namespace Velrotor.Forms.Controls.Grids.Hierarchy
{

	public class GDataTreeViewSupport : DGVSupport
	{
        private IContainer components;
        /// <summary>
        /// Set only by the DataGridView setter and read by the methods that use the field rather
        /// than the property.
        /// </summary>
        private GDataTreeView dataGridView;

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
            components = new Container();
        }

        public GDataTreeViewSupport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The instance is registered with the container before its own components are created.
        /// </summary>
        public GDataTreeViewSupport(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        protected override String RowsFormatName
        {
            get
            {
                return "GDataTreeViewRows";
            }
        }

		/// <summary>
		/// Hides the base property with a typed one; the getter yields null when the base view is
		/// not a GDataTreeView.
		/// </summary>
		public new GDataTreeView DataGridView
		{
			get{  return base.DataGridView as GDataTreeView;  }
			set{ 
				if(null != value && null==value)
					throw new ArgumentException();

				// Both assignments keep the base view and the cached field pointing at the same
				// grid.
				base.DataGridView = value;
				dataGridView = value;
			}
		}

		/// <summary>
		/// Uses FindAll with the Descendant and Next flags, and checks Contains before each add so
		/// no item enters the clip twice.
		/// </summary>
		void AddChilds(DGVRowsClip clip, IHierarchicalItem item)
		{
			IHierarchicalList list = dataGridView.DataSource;
			IHierarchicalItem [] childs = list.FindAll(item, HierarchicalSearchFlag.Descendant | HierarchicalSearchFlag.Next);
			foreach(IHierarchicalItem child in childs)
			{
				if(!clip.Rows.Contains(child))
					clip.Rows.Add(child);

				// FindAll already returns every descendant in list order, so each parent is added
				// before its children and the recursion adds nothing new.
				AddChilds(clip, child);
			}
		}

		private void IndentOutdentSelectedRows(bool indent)
		{
			if(DataGridView.SelectedRows.Count > 0)
			{
				// The selection is copied into an array because IndentRows and OutdentRows take
				// arrays, and a subclass may override them.
				DataGridViewRow [] selectedRows = new DataGridViewRow[DataGridView.SelectedRows.Count];
				DataGridView.SelectedRows.CopyTo(selectedRows, 0);
				if(indent)
					IndentRows(selectedRows);
				else
					OutdentRows(selectedRows);
			}
		}

		private void IndentOutdentRows(DataGridViewRow [] rows, bool indent)
		{
			if(null == DataGridView.DataSource)
				return;

			ArrayList list = new ArrayList ();
			foreach(DataGridViewRow row in rows)
			{
				// This cast throws InvalidCastException for a row that is not a DataTreeViewRow;
				// rows with no bound item are skipped.
				DataTreeViewRow treeViewRow = (DataTreeViewRow)row;
				if(null != treeViewRow.DataBoundItem)
					list.Add(treeViewRow.DataBoundItem );
			}
			// ToArray with a type throws InvalidCastException if any bound item is not an
			// IHierarchicalItem.
			IHierarchicalItem [] items = list.ToArray(typeof(IHierarchicalItem)) as IHierarchicalItem [];
			if(indent)DataGridView.DataSource.Indent(items);
			else      DataGridView.DataSource.Outdent(items);

			// Repaints the grid so the changed levels show.
			DataGridView.Invalidate();
		}

		/// <summary>
		/// A row whose bound item is not hierarchical adds nothing to the clip.
		/// </summary>
		protected override void CopyRow(DataGridViewRow row, DGVRowsClip clip)
		{
			IHierarchicalItem item = row.DataBoundItem as IHierarchicalItem;
			if(null != item)
			{
				if(!clip.Rows.Contains(item))
					clip.Rows.Add(item);

				AddChilds(clip, item);
			}
		}

		protected override void PasteRow(int index, System.Object row)
		{
			if(null == dataGridView)
				return;
			IHierarchicalList list = dataGridView.DataSource;
			IHierarchicalItem item = row as IHierarchicalItem;
			if(null == list || null == item)
				return;

			// An item still in the list is not pasted again.
			if(list.Contains(row))
				return;

			// For example, with Count 5 an index of 2 inserts under the parent of item 2, and an
			// index of 5 falls through to the base paste.
			if(list.Count > index)
			{
				IHierarchicalItem parent = (list[index] as IHierarchicalItem).Parent;
				list.Insert(index, item, parent);
			}
			else
				base.PasteRow (index, row);
		}

		protected override void InsertRow(Int32 index)
		{
			// Insertion needs the source to be both an IDynamicList, which creates the item, and a
			// hierarchical list, which places it.
			IDynamicList list = dataGridView.DataSource as IDynamicList;
			IHierarchicalList hList = dataGridView.DataSource;
			if(null == list || null == hList)
				return;

			IHierarchicalItem newItem = list.CreateNew () as IHierarchicalItem ;
			// The new item gets the same parent as the row at that index; past the end it is a
			// root item.
			IHierarchicalItem parent = hList.Count > index ? (hList[index] as IHierarchicalItem).Parent : null;
			hList.Insert(index, newItem, parent);
		}

		public virtual void IndentRows(DataGridViewRow[] rows)
		{
			if(Enabled)
				IndentOutdentRows(rows, true);
		}
		
		public virtual void OutdentRows(DataGridViewRow[] rows)
		{
			if(Enabled)
				IndentOutdentRows(rows, false);
		}
		
		public void IndentSelectedRows()
		{
			if(Enabled)
				IndentOutdentSelectedRows(true);
		}

		public void OutdentSelectedRows()
		{
			if(Enabled)
				IndentOutdentSelectedRows(false);
		}
		
		public void IndentCurrentRow()
		{
			if(Enabled && dataGridView.CurrentRow != null)
				IndentRows(new DataGridViewRow[]{dataGridView.CurrentRow});
		}

		public void OutdentCurrentRow()
		{
			if(Enabled && dataGridView.CurrentRow != null)
				OutdentRows(new DataGridViewRow[]{dataGridView.CurrentRow});
		}


		public void MoveUpCurrentRow()
		{
			MoveUpDownCore(true);
		}
		
		private void MoveUpDownCore(bool up)
		{
			if(Enabled)
			{
				if(null == DataGridView.DataSource || null == DataGridView.CurrentRow)
					return;

				IHierarchicalItem item = DataGridView.CurrentRow.DataBoundItem;
				if(null == item)
					return;

				// The column is saved before the move so the focus can return to the same cell
				// afterwards.
				int cell = DataGridView.CurrentCell.ColumnIndex;
				if(up)DataGridView.DataSource.MoveUp(item);
				else  DataGridView.DataSource.MoveDown(item);

				// After the move, item.Index is used to find the item's new row, so the current
				// cell follows the moved item.
				DataGridViewRow row = DataGridView.Rows[item.Index];
				DataGridView.CurrentCell = row.Cells[cell];
			}
		}

		public void MoveDownCurrentRow()
		{
			MoveUpDownCore(false);
		}
    }
}
