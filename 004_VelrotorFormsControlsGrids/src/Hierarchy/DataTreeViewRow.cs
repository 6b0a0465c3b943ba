using System.Windows.Forms;
using Velrotor.Data;

namespace Velrotor.Forms.Controls.Grids.Hierarchy
{
	/// <summary>
	/// Row of a GDataTreeView. Its item is an IHierarchicalItem; collapsing the row hides the rows
	/// of the item's descendants without removing them, so row i stays list item i.
	/// </summary>
	public class DataTreeViewRow : DataGridViewRow
	{
		public DataTreeViewRow()
		{
		}

		#region Properties

		public new IHierarchicalItem DataBoundItem
		{
			get { return base.DataBoundItem as IHierarchicalItem; }
		}

		/// <summary>
		/// The state belongs to the item, not to the row position, so it moves with the item when
		/// the list moves or re-parents it. Outside a GDataTreeView a row is never collapsed.
		/// </summary>
		public bool IsCollapsed
		{
			get
			{
				GDataTreeView grid = this.DataGridView as GDataTreeView;
				return grid != null && grid.IsCollapsed(DataBoundItem);
			}
			set
			{
				GDataTreeView grid = this.DataGridView as GDataTreeView;
				if (grid != null)
					grid.SetCollapsed(DataBoundItem, value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// True when the row's item is a filled item with children, the rows that show the
		/// expand/collapse icon. The index is passed because a shared row has none of its own.
		/// </summary>
		public bool IsSummaryRow(int rowIndex)
		{
			// Rows past the last non empty item, the new row included, show no icon; with no list
			// LastNonEmptyRowIndex is -1.
			GDataTreeView grid = (GDataTreeView)this.DataGridView;
			if (rowIndex < 0 || rowIndex > grid.LastNonEmptyRowIndex)
				return false;

			IHierarchicalItem item = grid.DataSource[rowIndex] as IHierarchicalItem;
			return item != null && !item.IsEmpty && item.Childs.Count > 0;
		}

		/// <summary>
		/// Returns the row of the parent of the item at rowIndex, or null for a root item.
		/// </summary>
		public DataTreeViewRow GetParentRow(int rowIndex)
		{
			GDataTreeView grid = (GDataTreeView)this.DataGridView;
			IHierarchicalItem parent = (grid.DataSource[rowIndex] as IHierarchicalItem).Parent;
			return parent == null ? null : grid.Rows[parent.Index] as DataTreeViewRow;
		}

		#endregion
	}
}
