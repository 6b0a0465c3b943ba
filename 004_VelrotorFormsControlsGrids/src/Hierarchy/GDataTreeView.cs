using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.Data;

namespace Velrotor.Forms.Controls.Grids.Hierarchy
{
	/// <summary>
	/// A DataGridView bound to an IHierarchicalList that shows the list as a tree. Row i is always
	/// list item i: collapsing a row hides the rows of its descendants instead of removing them.
	/// </summary>
	public class GDataTreeView : GDataGridView
	{
		#region Fields

		private bool showLines;

		/// <summary>
		/// The collapsed items. The state is kept by item, not by row, because the list moves and
		/// re-parents items under the positional rows.
		/// </summary>
		private Dictionary<IHierarchicalItem, bool> collapsedItems;

		/// <summary>
		/// The list whose ListChanged is handled, so the handler can be removed when the data
		/// source changes.
		/// </summary>
		private IBindingList boundList;

		#endregion

		#region Constructors

		public GDataTreeView()
		{
			collapsedItems = new Dictionary<IHierarchicalItem, bool>();
			showLines = true;

			// The columns are built in code; binding the list must not add one per item property.
			this.AutoGenerateColumns = false;
			// Every row is cloned from the template, so every row is a DataTreeViewRow.
			this.RowTemplate = new DataTreeViewRow();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The bound list. It is base.DataSource itself, so code that reads DataGridView.DataSource
		/// sees the same list.
		/// </summary>
		public new IHierarchicalList DataSource
		{
			get { return base.DataSource as IHierarchicalList; }
			set { base.DataSource = value; }
		}

		public new DataTreeViewRow CurrentRow
		{
			get { return base.CurrentRow as DataTreeViewRow; }
		}

		/// <summary>
		/// The row of the list's last non empty item, or -1 when there is no list or no such item.
		/// </summary>
		public int LastNonEmptyRowIndex
		{
			get
			{
				IHierarchicalList list = DataSource;
				if (list == null || list.LastNonEmptyItem == null)
					return -1;
				return list.LastNonEmptyItem.Index;
			}
		}

		/// <summary>
		/// Whether the dotted tree lines are drawn. The default value is true.
		/// </summary>
		public bool ShowLines
		{
			get { return showLines; }
			set
			{
				if (showLines != value)
				{
					showLines = value;
					Invalidate();
				}
			}
		}

		#endregion

		#region Collapse

		internal bool IsCollapsed(IHierarchicalItem item)
		{
			return item != null && collapsedItems.ContainsKey(item);
		}

		internal void SetCollapsed(IHierarchicalItem item, bool collapsed)
		{
			if (item == null || collapsed == IsCollapsed(item))
				return;

			if (collapsed)
				collapsedItems[item] = true;
			else
				collapsedItems.Remove(item);

			UpdateRowsVisible();
			// The icon of the row changes.
			InvalidateRow(item.Index);
		}

		/// <summary>
		/// Shows each row whose item has no collapsed ancestor and hides the others. Items that
		/// left the list or have no children left are no longer collapsed. Nothing is done while
		/// the rows do not match the list yet; the grid's RowsAdded or RowsRemoved comes next. The
		/// current row is never hidden.
		/// </summary>
		private void UpdateRowsVisible()
		{
			IHierarchicalList list = DataSource;
			if (list == null || Rows.Count - (NewRowIndex >= 0 ? 1 : 0) != list.Count)
				return;

			List<IHierarchicalItem> expired = new List<IHierarchicalItem>();
			foreach (IHierarchicalItem item in collapsedItems.Keys)
			{
				if (item.Childs.Count == 0 || !list.Contains(item))
					expired.Add(item);
			}
			foreach (IHierarchicalItem item in expired)
				collapsedItems.Remove(item);

			int currentRowIndex = CurrentCell != null ? CurrentCell.RowIndex : -1;
			for (int i = 0; i < list.Count; i++)
			{
				bool visible = i == currentRowIndex || !HasCollapsedAncestor((IHierarchicalItem)list[i]);
				DataGridViewRow row = Rows[i];
				if (row.Visible != visible)
					row.Visible = visible;
			}
		}

		private bool HasCollapsedAncestor(IHierarchicalItem item)
		{
			for (IHierarchicalItem parent = item.Parent; parent != null; parent = parent.Parent)
			{
				if (collapsedItems.ContainsKey(parent))
					return true;
			}
			return false;
		}

		#endregion

		#region Overrides

		protected override void OnDataSourceChanged(System.EventArgs e)
		{
			if (boundList != null)
				boundList.ListChanged -= new ListChangedEventHandler(boundList_ListChanged);

			collapsedItems.Clear();
			boundList = DataSource;

			if (boundList != null)
				boundList.ListChanged += new ListChangedEventHandler(boundList_ListChanged);

			base.OnDataSourceChanged(e);
		}

		/// <summary>
		/// Reading Rows[i] unshares the row: a shared row has no index, no item and cannot be
		/// hidden.
		/// </summary>
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
			{
				DataGridViewRow row = Rows[i];
			}

			base.OnRowsAdded(e);
			UpdateRowsVisible();
		}

		protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
		{
			base.OnRowsRemoved(e);
			UpdateRowsVisible();
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Moves and parent changes keep the rows but change which of them are hidden, and the
		/// tree lines of other rows than the changed one.
		/// </summary>
		private void boundList_ListChanged(object sender, ListChangedEventArgs e)
		{
			UpdateRowsVisible();
			Invalidate();
		}

		#endregion
	}
}
