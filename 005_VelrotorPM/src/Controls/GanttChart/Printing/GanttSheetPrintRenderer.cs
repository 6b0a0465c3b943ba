/*
 * Prints a grid sheet through the shared grid print renderer and, after each cell is drawn by the
 * base class, writes a label into the row header cells so printed rows carry visible numbers.
 */
namespace Velrotor.PM.Controls.GanttChart.Printing
{
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Velrotor.Forms.Controls.Grids.Printing;
    using System.Drawing;

	internal class GanttSheetPrintRenderer : DGVPrintRenderer
	{
        private DGVTextBoxCellRenderer textBoxCellRenderer;

        public GanttSheetPrintRenderer(DataGridView sheet) : base(sheet)
        {
            this.textBoxCellRenderer = new DGVTextBoxCellRenderer();
        }

        protected override void DrawCell(DataGridViewCell cell, Rectangle cellRect, DataGridViewCellBorderStyle cellBorderStyle)
        {
            base.DrawCell(cell, cellRect, cellBorderStyle);

            // Only header cells left of the data columns get a label: the top-left corner cell,
            // whose row index is also negative, reads "ID", and each other row reads its index
            // plus one, so row 0 prints as "1".
            if (cell.ColumnIndex < 0)
            {
                string text = null;

                if (cell.RowIndex < 0) text = "ID";
                else
                    text = (cell.RowIndex + 1).ToString();

                if (text != null)
                    this.textBoxCellRenderer.DrawCell(
                        this.Graphics, cell.RowIndex, cellRect, cell.InheritedStyle, cellBorderStyle, text);
            }
        }
	}
}
