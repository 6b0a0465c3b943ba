using System;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// A DataGridView whose new row adds one item to its bound list under Mono as under .NET.
	/// </summary>
	public class GDataGridView : DataGridView
	{
		#region Overrides

		/// <summary>
		/// Mono's grid adds the new row's list item here (.NET only raises the event), but first
		/// takes the new row away under the current cell: the cell leaves, the add is cancelled and
		/// made again a row further down, and the grid stays "adding", so that the next list bound
		/// shows no new row. Under Mono the item is added as .NET does: the new row stays below it
		/// and the cell moves onto it. A list's first item made current before it has its row (the
		/// rows short of the list) adds nothing, as the add would throw.
		/// </summary>
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			if (Type.GetType("Mono.Runtime") == null || DataSource == null)
			{
				base.OnUserAddedRow(e);
				return;
			}

			BindingManagerBase manager = BindingContext[DataSource, DataMember];
			if (Rows.Count - 1 == manager.Count)
			{
				int column = CurrentCell.ColumnIndex;
				manager.AddNew();
				CurrentCell = Rows[manager.Count - 1].Cells[column];
			}
		}

		#endregion
	}
}
