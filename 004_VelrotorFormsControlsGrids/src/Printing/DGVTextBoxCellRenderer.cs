using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids.Printing
{
	/// <summary>
	/// Prints a text cell: the background, the borders and the formatted text with the font,
	/// colour, alignment, padding and wrap mode of the cell style.
	/// </summary>
	public class DGVTextBoxCellRenderer : IDGVCellRenderer
	{
		public DGVTextBoxCellRenderer()
		{
		}

		/// <summary>
		/// A formatted value that is not a string, null included, prints the background and the
		/// borders without text.
		/// </summary>
		public void DrawCell(Graphics graphics, int rowIndex, Rectangle cellRect, DataGridViewCellStyle cellStyle, DataGridViewCellBorderStyle cellBorderStyle, object formattedValue)
		{
			using (Brush brush = new SolidBrush(cellStyle.BackColor))
			{
				graphics.FillRectangle(brush, cellRect);
			}

			DrawBorders(graphics, cellRect, cellBorderStyle);

			string text = formattedValue as string;
			if (text == null || text.Length == 0)
				return;

			// DataGridViewContentAlignment has the values of ContentAlignment; NotSet prints as
			// MiddleLeft, the grid's default.
			ContentAlignment align = cellStyle.Alignment == DataGridViewContentAlignment.NotSet
				? ContentAlignment.MiddleLeft
				: (ContentAlignment)cellStyle.Alignment;
			StringFormatFlags flags = cellStyle.WrapMode == DataGridViewTriState.True
				? (StringFormatFlags)0
				: StringFormatFlags.NoWrap;

			using (Brush brush = new SolidBrush(cellStyle.ForeColor))
			{
				TextDraw.DrawText(graphics, text, cellStyle.Font, brush, cellRect, align, cellStyle.Padding, flags);
			}
		}

		/// <summary>
		/// Single lines use the ControlDark colour, raised and sunken borders are drawn in 3D. The
		/// Horizontal styles draw only the bottom edge, the Vertical styles only the right edge.
		/// </summary>
		private static void DrawBorders(Graphics graphics, Rectangle cellRect, DataGridViewCellBorderStyle cellBorderStyle)
		{
			Border3DSide sides;
			switch (cellBorderStyle)
			{
				case DataGridViewCellBorderStyle.Single:
				case DataGridViewCellBorderStyle.Raised:
				case DataGridViewCellBorderStyle.Sunken:
					sides = Border3DSide.All;
					break;
				case DataGridViewCellBorderStyle.SingleHorizontal:
				case DataGridViewCellBorderStyle.RaisedHorizontal:
				case DataGridViewCellBorderStyle.SunkenHorizontal:
					sides = Border3DSide.Bottom;
					break;
				case DataGridViewCellBorderStyle.SingleVertical:
				case DataGridViewCellBorderStyle.RaisedVertical:
				case DataGridViewCellBorderStyle.SunkenVertical:
					sides = Border3DSide.Right;
					break;
				default:
					return;
			}

			switch (cellBorderStyle)
			{
				case DataGridViewCellBorderStyle.Raised:
				case DataGridViewCellBorderStyle.RaisedHorizontal:
				case DataGridViewCellBorderStyle.RaisedVertical:
					ControlPaint.DrawBorder3D(graphics, cellRect, Border3DStyle.RaisedInner, sides);
					break;
				case DataGridViewCellBorderStyle.Sunken:
				case DataGridViewCellBorderStyle.SunkenHorizontal:
				case DataGridViewCellBorderStyle.SunkenVertical:
					ControlPaint.DrawBorder3D(graphics, cellRect, Border3DStyle.SunkenOuter, sides);
					break;
				default:
					if (sides == Border3DSide.All)
						graphics.DrawRectangle(SystemPens.ControlDark, cellRect.Left, cellRect.Top, cellRect.Width - 1, cellRect.Height - 1);
					else if (sides == Border3DSide.Bottom)
						graphics.DrawLine(SystemPens.ControlDark, cellRect.Left, cellRect.Bottom - 1, cellRect.Right - 1, cellRect.Bottom - 1);
					else
						graphics.DrawLine(SystemPens.ControlDark, cellRect.Right - 1, cellRect.Top, cellRect.Right - 1, cellRect.Bottom - 1);
					break;
			}
		}
	}
}
