using System.Drawing;
using Velrotor.Forms.Controls.Grids.Printing;

namespace Velrotor.ProjectManager.Forms.Themes
{
	/// <summary>
	/// Default theme for printing the data grid.
	/// </summary>
	internal class DefaultSheetPrintStyle : DGVPrintStyle
	{
		public DefaultSheetPrintStyle()
		{
			// Every border and separator uses black so printed grid lines are visible.
			base.Border = Pens.Black;
			base.ColumnHeaderSeparator = Pens.Black;
			base.ColumnSeparator = Pens.Black;
			base.RowHeaderSeparator = Pens.Black;
			base.RowSeparator = Pens.Black;
		}
	}
}
