using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids.Printing
{
	/// <summary>
	/// Prints a DataGridView: the column headers, then a range of rows with the row-header column,
	/// with the grid's column widths and row heights. Hidden rows, such as the descendants of a
	/// collapsed tree row, take no height, so the printed rows line up with rows drawn beside them
	/// by row index.
	/// </summary>
	public class DGVPrintRenderer
	{
		#region Fields

		private DataGridView grid;
		private Graphics graphics;
		private DGVTextBoxCellRenderer textBoxCellRenderer;

		#endregion

		#region Constructors

		public DGVPrintRenderer(DataGridView grid)
		{
			this.grid = grid;
			this.textBoxCellRenderer = new DGVTextBoxCellRenderer();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The Graphics of the current Draw call.
		/// </summary>
		protected Graphics Graphics
		{
			get { return graphics; }
		}

		private int RowHeadersWidth
		{
			get { return grid.RowHeadersVisible ? grid.RowHeadersWidth : 0; }
		}

		private int ColumnHeadersHeight
		{
			get { return grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0; }
		}

		/// <summary>
		/// The rows of the grid without the new row.
		/// </summary>
		private int RowCount
		{
			get { return grid.Rows.Count - (grid.NewRowIndex >= 0 ? 1 : 0); }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Measures the sheet that prints from startRowIndex into bounds: the width of the
		/// row-header column and the printed columns, and the height of the column headers, when
		/// columnHeaders is set, and of the whole rows that fit. rowCount receives the number of
		/// rows taken, hidden ones included; it is at least 1 even when the first row is higher
		/// than bounds.
		/// </summary>
		public Size MeasureSheetRectangle(Rectangle bounds, int startRowIndex, bool printAllColumns, bool columnHeaders, out int rowCount)
		{
			int width = RowHeadersWidth;
			foreach (DataGridViewColumn column in GetPrintedColumns(printAllColumns))
				width += column.Width;

			int height = columnHeaders ? ColumnHeadersHeight : 0;
			rowCount = 0;
			for (int i = startRowIndex; i < RowCount; i++)
			{
				int rowHeight = GetRowHeight(i);
				if (rowCount > 0 && height + rowHeight > bounds.Height)
					break;

				height += rowHeight;
				rowCount++;
			}
			return new Size(width, height);
		}

		/// <summary>
		/// Prints the column headers and rowCount rows from startRowIndex at the top left of
		/// bounds, then the separators and the border of the style.
		/// </summary>
		public void Draw(Graphics g, Rectangle bounds, int startRowIndex, int rowCount, bool printAllColumns, DGVPrintStyle style)
		{
			this.graphics = g;

			List<DataGridViewColumn> columns = GetPrintedColumns(printAllColumns);
			int rowHeadersWidth = RowHeadersWidth;
			int columnHeadersHeight = ColumnHeadersHeight;
			int x;
			int y = bounds.Y;

			// Column headers, with the top-left cell over the row-header column.
			if (columnHeadersHeight > 0)
			{
				if (rowHeadersWidth > 0)
					DrawCell(grid.TopLeftHeaderCell, new Rectangle(bounds.X, y, rowHeadersWidth, columnHeadersHeight), style.TopLeftHeadersCellBorderStyle);

				x = bounds.X + rowHeadersWidth;
				foreach (DataGridViewColumn column in columns)
				{
					DrawCell(column.HeaderCell, new Rectangle(x, y, column.Width, columnHeadersHeight), style.ColumnHeadersCellBorderStyle);
					x += column.Width;
				}
				y += columnHeadersHeight;
			}
			int rowsTop = y;
			int right = bounds.X + rowHeadersWidth;
			foreach (DataGridViewColumn column in columns)
				right += column.Width;

			// Rows; the separators are drawn over them afterwards, so cells print without borders.
			for (int i = startRowIndex; i < startRowIndex + rowCount && i < RowCount; i++)
			{
				DataGridViewRow row = grid.Rows[i];
				if (!row.Visible)
					continue;

				if (rowHeadersWidth > 0)
					DrawCell(row.HeaderCell, new Rectangle(bounds.X, y, rowHeadersWidth, row.Height), style.RowHeadersCellBorderStyle);

				x = bounds.X + rowHeadersWidth;
				foreach (DataGridViewColumn column in columns)
				{
					DrawCell(row.Cells[column.Index], new Rectangle(x, y, column.Width, row.Height), DataGridViewCellBorderStyle.None);
					x += column.Width;
				}
				y += row.Height;

				g.DrawLine(style.RowSeparator, bounds.X, y - 1, right - 1, y - 1);
			}

			// Column separators run through the headers and the rows.
			x = bounds.X + rowHeadersWidth;
			foreach (DataGridViewColumn column in columns)
			{
				x += column.Width;
				g.DrawLine(style.ColumnSeparator, x - 1, bounds.Y, x - 1, y - 1);
			}

			if (rowHeadersWidth > 0)
				g.DrawLine(style.RowHeaderSeparator, bounds.X + rowHeadersWidth - 1, bounds.Y, bounds.X + rowHeadersWidth - 1, y - 1);
			if (columnHeadersHeight > 0)
				g.DrawLine(style.ColumnHeaderSeparator, bounds.X, rowsTop - 1, right - 1, rowsTop - 1);

			g.DrawRectangle(style.Border, bounds.X, bounds.Y, right - bounds.X - 1, y - bounds.Y - 1);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Prints one cell, header cells included. A cell that implements IDGVCellRenderer draws
		/// itself; any other cell prints its background, borders and formatted value as text. A
		/// header cell prints its value, the header text, as it is.
		/// </summary>
		protected virtual void DrawCell(DataGridViewCell cell, Rectangle cellRect, DataGridViewCellBorderStyle cellBorderStyle)
		{
			IDGVCellRenderer renderer = cell as IDGVCellRenderer;
			if (renderer == null)
				renderer = textBoxCellRenderer;

			object formattedValue = cell is DataGridViewHeaderCell ? cell.Value : cell.FormattedValue;
			renderer.DrawCell(graphics, cell.RowIndex, cellRect, cell.InheritedStyle, cellBorderStyle, formattedValue);
		}

		#endregion

		#region Implementation

		/// <summary>
		/// The visible columns in display order. Unless all columns are printed, only those shown
		/// on screen are taken.
		/// </summary>
		private List<DataGridViewColumn> GetPrintedColumns(bool printAllColumns)
		{
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			foreach (DataGridViewColumn column in grid.Columns)
			{
				if (column.Visible && (printAllColumns || column.Displayed))
					columns.Add(column);
			}
			columns.Sort(delegate(DataGridViewColumn column1, DataGridViewColumn column2)
			{
				return column1.DisplayIndex.CompareTo(column2.DisplayIndex);
			});
			return columns;
		}

		private int GetRowHeight(int rowIndex)
		{
			DataGridViewRow row = grid.Rows[rowIndex];
			return row.Visible ? row.Height : 0;
		}

		#endregion
	}
}
