using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids.Hierarchy
{
	/// <summary>
	/// Text column of a GDataTreeView that shows its rows as a tree: indent, lines and the
	/// expand/collapse icon.
	/// </summary>
	public class DataTreeViewTextBoxColumn : DataGridViewTextBoxColumn
	{
		public DataTreeViewTextBoxColumn()
		{
			// Every cell of the column is cloned from this template.
			this.CellTemplate = new DataTreeViewTextBoxCell();
		}
	}
}
