using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids.Printing
{
	/// <summary>
	/// A grid cell that prints itself. DGVPrintRenderer calls DrawCell instead of printing the
	/// cell as plain text.
	/// </summary>
	public interface IDGVCellRenderer
	{
		/// <summary>
		/// Draws the cell of the given row into cellRect, which is in the coordinates of graphics.
		/// </summary>
		void DrawCell(Graphics graphics, int rowIndex, Rectangle cellRect, DataGridViewCellStyle cellStyle, DataGridViewCellBorderStyle cellBorderStyle, object formattedValue);
	}
}
