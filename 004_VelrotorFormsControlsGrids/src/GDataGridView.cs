using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// A DataGridView whose new row adds one item to its bound list under Mono as under .NET, and
	/// that raises under Mono the events of header clicks and row deletion that .NET raises.
	/// </summary>
	public class GDataGridView : DataGridView
	{
		#region Fields

		/// <summary>
		/// The item that the new row added under Mono, until a value is typed into it.
		/// </summary>
		private object addedItem;

		#endregion

		#region Overrides

		/// <summary>
		/// Mono's grid adds the new row's list item here (.NET only raises the event), but first
		/// takes the new row away under the current cell: the cell leaves, the add is cancelled and
		/// made again a row further down, and the grid stays "adding", so that the next list bound
		/// shows no new row. Under Mono the item is added as .NET does: the new row stays below it
		/// and the cell moves onto it. A list's first item made current before it has its row (the
		/// rows short of the list) adds nothing, as the add would throw. While nothing is typed into
		/// the added item, the new row below it is that item's row still.
		/// </summary>
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			if (Type.GetType("Mono.Runtime") == null || DataSource == null)
			{
				base.OnUserAddedRow(e);
				return;
			}

			CurrencyManager manager = (CurrencyManager)BindingContext[DataSource, DataMember];
			int column = CurrentCell.ColumnIndex;
			int added = manager.List.IndexOf(addedItem);
			if (added >= 0)
			{
				CurrentCell = Rows[added].Cells[column];
				// Mono selects the cell it was moving to once this returns.
				BeginInvoke(new MethodInvoker(delegate
				{
					ClearSelection();
					if (CurrentCell != null)
						CurrentCell.Selected = true;
				}));
			}
			else if (Rows.Count - 1 == manager.Count)
			{
				manager.AddNew();
				addedItem = manager.List[manager.Count - 1];
				CurrentCell = Rows[manager.Count - 1].Cells[column];
			}
		}

		/// <summary>
		/// A value typed into the item that the new row added keeps the item.
		/// </summary>
		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			if (addedItem != null && e.RowIndex >= 0 && Rows[e.RowIndex].DataBoundItem == addedItem)
			{
				addedItem = null;
			}
			base.OnCellValueChanged(e);
		}

		/// <summary>
		/// The item that the new row added is removed again when the current cell moves to another
		/// item with nothing typed into it, as .NET cancels the add (ICancelAddNew).
		/// </summary>
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			if (addedItem != null && CurrentRow != null && !CurrentRow.IsNewRow && CurrentRow.DataBoundItem != addedItem)
			{
				object item = addedItem;
				addedItem = null;
				((CurrencyManager)BindingContext[DataSource, DataMember]).List.Remove(item);
			}
			base.OnCurrentCellChanged(e);
		}

		/// <summary>
		/// Mono raises CellMouseClick for cells only, and ColumnHeaderMouseClick alone for a column
		/// header, so a click on a header raises CellMouseClick too, with the header's negative
		/// index, as .NET raises it. Mono's OnCellMouseClick finds no cell at a negative index,
		/// so the event's handlers are called under the key Mono keeps them by.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (Type.GetType("Mono.Runtime") == null)
			{
				return;
			}

			HitTestInfo hit = HitTest(e.X, e.Y);
			if (hit.Type != DataGridViewHitTestType.ColumnHeader && hit.Type != DataGridViewHitTestType.RowHeader)
			{
				return;
			}
			object key = typeof(DataGridView).GetField("CellMouseClickEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			DataGridViewCellMouseEventHandler handler = (DataGridViewCellMouseEventHandler)Events[key];
			if (handler != null)
			{
				Rectangle cell = GetCellDisplayRectangle(hit.ColumnIndex, hit.RowIndex, false);
				handler(this, new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X - cell.X, e.Y - cell.Y, e));
			}
		}

		/// <summary>
		/// Mono's Delete key removes the selected rows without raising UserDeletingRow, so it is
		/// raised here for each selected row, as .NET does, and a cancelled one keeps them all.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (Type.GetType("Mono.Runtime") != null && e.KeyCode == Keys.Delete && AllowUserToDeleteRows && !IsCurrentCellInEditMode)
			{
				foreach (DataGridViewRow row in SelectedRows)
				{
					DataGridViewRowCancelEventArgs deleting = new DataGridViewRowCancelEventArgs(row);
					if (!row.IsNewRow)
					{
						OnUserDeletingRow(deleting);
					}
					if (deleting.Cancel)
					{
						return true;
					}
				}
			}
			return base.ProcessDataGridViewKey(e);
		}

		/// <summary>
		/// .NET's grid makes a column bound to a property without a setter read-only; Mono's
		/// starts an edit there that is dropped.
		/// </summary>
		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
			if (Type.GetType("Mono.Runtime") == null || DataSource == null)
			{
				return;
			}

			PropertyDescriptorCollection properties = BindingContext[DataSource, DataMember].GetItemProperties();
			foreach (DataGridViewColumn column in Columns)
			{
				PropertyDescriptor property = properties.Find(column.DataPropertyName, false);
				if (property != null && property.IsReadOnly)
				{
					column.ReadOnly = true;
				}
			}
		}

		#endregion
	}
}
