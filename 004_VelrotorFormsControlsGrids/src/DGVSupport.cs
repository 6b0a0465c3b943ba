using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids.Properties;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// Row commands for a bound DataGridView: copy, cut and paste of rows through the clipboard,
	/// insert and delete. The commands work on the bound list's items, not on the grid's rows.
	/// </summary>
	public class DGVSupport : Component
	{
		#region Fields

		private DataGridView dataGridView;
		private bool enabled;
		private bool confirmDelete;
		private DGVRowPasteMode rowPasteMode;
		// The rows of the grid's own deletion that the question was answered for, and the answer.
		private ArrayList deletingRows;
		private bool deleteConfirmed;

		#endregion

		#region Constructors

		public DGVSupport()
		{
			enabled = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The grid the commands act on.
		/// </summary>
		public DataGridView DataGridView
		{
			get { return dataGridView; }
			set
			{
				if (dataGridView != null)
					dataGridView.UserDeletingRow -= new DataGridViewRowCancelEventHandler(dataGridView_UserDeletingRow);
				dataGridView = value;
				if (dataGridView != null)
					dataGridView.UserDeletingRow += new DataGridViewRowCancelEventHandler(dataGridView_UserDeletingRow);
			}
		}

		/// <summary>
		/// While false every command does nothing. The default value is true.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		/// <summary>
		/// When true, DeleteSelectedRows and the grid's own deletion (the Delete key) ask the user
		/// first and delete only when confirmed.
		/// </summary>
		public bool ConfirmDelete
		{
			get { return confirmDelete; }
			set { confirmDelete = value; }
		}

		/// <summary>
		/// Whether pasted rows replace the selected rows or are inserted before the current row.
		/// The default value is Overwrite.
		/// </summary>
		public DGVRowPasteMode RowPasteMode
		{
			get { return rowPasteMode; }
			set { rowPasteMode = value; }
		}

		/// <summary>
		/// The clipboard format of the copied rows.
		/// </summary>
		protected virtual string RowsFormatName
		{
			get { return "DGVRows"; }
		}

		/// <summary>
		/// The list bound to the grid, or null.
		/// </summary>
		private IList List
		{
			get
			{
				if (dataGridView == null || dataGridView.DataSource == null)
					return null;
				return ListBindingHelper.GetList(dataGridView.DataSource, dataGridView.DataMember) as IList;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Puts the selected rows on the clipboard.
		/// </summary>
		public void CopyRows()
		{
			if (enabled)
				Copy();
		}

		/// <summary>
		/// Puts the selected rows on the clipboard and removes their items.
		/// </summary>
		public void CutRows()
		{
			if (!enabled)
				return;

			DGVRowsClip clip = Copy();
			if (clip != null)
				RemoveItems(clip.Rows);
		}

		/// <summary>
		/// Pastes the rows on the clipboard, if it holds rows of this support's format.
		/// </summary>
		public void PasteRows()
		{
			if (!enabled)
				return;

			byte[] data = Clipboard.GetData(RowsFormatName) as byte[];
			if (data != null)
				PasteRows(Deserialize(data));
		}

		/// <summary>
		/// Removes the items of the selected rows, after asking when ConfirmDelete is set.
		/// </summary>
		public void DeleteSelectedRows()
		{
			if (!enabled)
				return;

			ArrayList items = GetSelectedItems();
			if (items.Count == 0)
				return;

			if (confirmDelete && !AskDelete())
				return;

			RemoveItems(items);
		}

		/// <summary>
		/// Inserts a new item at each selected row.
		/// </summary>
		public void InsertSelectedRows()
		{
			if (!enabled)
				return;

			// From the bottom up, since each insert moves the rows below it down.
			DataGridViewRow[] rows = GetSelectedRows();
			for (int i = rows.Length - 1; i >= 0; i--)
				InsertRow(rows[i].Index);
		}

		#endregion

		#region Protected Methods

		protected virtual DGVRowsClip CreateRowsClip(string name)
		{
			return new DGVRowsClip(name);
		}

		/// <summary>
		/// Copies the selected rows into the clip in ascending row order, so a parent row enters
		/// the clip before its children. Returns false when nothing was copied.
		/// </summary>
		protected virtual bool CopyRows(DGVRowsClip clip)
		{
			foreach (DataGridViewRow row in GetSelectedRows())
				CopyRow(row, clip);

			return clip.Rows.Count > 0;
		}

		protected virtual void CopyRow(DataGridViewRow row, DGVRowsClip clip)
		{
			if (row.DataBoundItem != null)
				clip.Rows.Add(row.DataBoundItem);
		}

		/// <summary>
		/// Pastes the clip's own items, one row further down for each. In Overwrite mode the
		/// selected rows' items are removed first and the clip takes their place.
		/// </summary>
		protected virtual void PasteRows(DGVRowsClip clip)
		{
			IList list = List;
			if (list == null)
				return;

			int index = list.Count;
			DataGridViewRow[] rows = GetSelectedRows();
			if (rows.Length > 0)
				index = rows[0].Index;
			else if (dataGridView.CurrentCell != null)
				index = dataGridView.CurrentCell.RowIndex;

			if (rowPasteMode == DGVRowPasteMode.Overwrite)
				RemoveItems(GetSelectedItems());

			for (int i = 0; i < clip.Rows.Count; i++)
				PasteRow(index + i, clip.Rows[i]);
		}

		/// <summary>
		/// Inserts the item at index, or appends it when index is past the end. An item of a
		/// hierarchical list still names the parent it had where it was copied, so it is pasted as
		/// a root item.
		/// </summary>
		protected virtual void PasteRow(int index, object row)
		{
			IList list = List;
			if (list == null)
				return;

			if (index > list.Count)
				index = list.Count;

			IHierarchicalList hierarchicalList = list as IHierarchicalList;
			if (hierarchicalList != null && row is IHierarchicalItem)
				hierarchicalList.Insert(index, (IHierarchicalItem)row, null);
			else
				list.Insert(index, row);
		}

		/// <summary>
		/// Inserts a new item, made by the list, at index. Lists that cannot make items get none.
		/// </summary>
		protected virtual void InsertRow(int index)
		{
			IList list = List;
			IDynamicList dynamicList = list as IDynamicList;
			if (dynamicList != null)
				list.Insert(index, dynamicList.CreateNew());
		}

		#endregion

		#region Implementation

		private static bool AskDelete()
		{
			return MessageBox.Show(Resources.Text_DeleteRowsConfirm, Application.ProductName,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// The grid raises UserDeletingRow for each row it deletes; the question is asked for the
		/// first, and its answer stands for the rows selected with it until the key is handled.
		/// </summary>
		private void dataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			if (!enabled || !confirmDelete)
				return;

			if (deletingRows == null || !deletingRows.Contains(e.Row))
			{
				deletingRows = new ArrayList(dataGridView.SelectedRows);
				deleteConfirmed = AskDelete();
				dataGridView.BeginInvoke(new MethodInvoker(delegate { deletingRows = null; }));
			}
			e.Cancel = !deleteConfirmed;
		}

		/// <summary>
		/// The clipboard receives the clip serialized, so every paste deserializes new objects,
		/// whatever the clipboard does with data of the own process.
		/// </summary>
		private DGVRowsClip Copy()
		{
			DGVRowsClip clip = CreateRowsClip(RowsFormatName);
			if (!CopyRows(clip))
				return null;

			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, clip);
				Clipboard.SetData(clip.Name, stream.ToArray());
			}
			return clip;
		}

		private static DGVRowsClip Deserialize(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return new BinaryFormatter().Deserialize(stream) as DGVRowsClip;
			}
		}

		/// <summary>
		/// The selected rows in ascending order, without the new row.
		/// </summary>
		private DataGridViewRow[] GetSelectedRows()
		{
			ArrayList rows = new ArrayList();
			if (dataGridView != null)
			{
				foreach (DataGridViewRow row in dataGridView.SelectedRows)
				{
					if (!row.IsNewRow)
						rows.Add(row);
				}
			}

			DataGridViewRow[] result = (DataGridViewRow[])rows.ToArray(typeof(DataGridViewRow));
			Array.Sort(result, delegate(DataGridViewRow row1, DataGridViewRow row2)
			{
				return row1.Index.CompareTo(row2.Index);
			});
			return result;
		}

		private ArrayList GetSelectedItems()
		{
			ArrayList items = new ArrayList();
			foreach (DataGridViewRow row in GetSelectedRows())
			{
				if (row.DataBoundItem != null)
					items.Add(row.DataBoundItem);
			}
			return items;
		}

		/// <summary>
		/// Removes by item, not by row index: removing a parent from a hierarchical list also
		/// removes its children, which moves the rows of everything below.
		/// </summary>
		private void RemoveItems(IList items)
		{
			IList list = List;
			if (list == null)
				return;

			foreach (object item in items)
				list.Remove(item);
		}

		#endregion
	}
}
