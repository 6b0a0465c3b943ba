/*
 * Draws a column header cell with an icon and no text, both on screen and through the grid
 * printing renderer. Paint and DrawCell each let the default or text-box renderer draw the cell
 * with its value withheld, then place the icon over it through DrawIcon, so the icon lands on top
 * of the background and border.
 */
using System.Windows.Forms;
using System.Drawing;
using Velrotor.Forms.Controls.Grids.Printing;

namespace Velrotor.PM.Controls
{
    public class InfoHeaderCell : DataGridViewColumnHeaderCell, IDGVCellRenderer
    {
        private Image icon;
        private DGVTextBoxCellRenderer textBoxCellRenderer;

        public InfoHeaderCell()
        {
            // Fuchsia pixels in the resource image become transparent. Image_Info returns a new
            // bitmap on each read, so the change is made on the one kept as the icon.
            Bitmap image = Velrotor.PM.Properties.Resources.Image_Info;
            image.MakeTransparent(Color.Fuchsia);
            this.icon = image;
            Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // DrawIcon reads Padding.Left as the icon's inset from the cell's left edge, so this 6
            // puts the icon 6 pixels in whenever this style is the one it is given.
            Style.Padding = new Padding(6, 0, 0, 0);
            textBoxCellRenderer = new DGVTextBoxCellRenderer();
        }

        public Image Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        private void DrawIcon(
            Graphics graphics,
            Rectangle cellBounds,
            DataGridViewCellStyle cellStyle)
        {
            if (this.icon != null)
            {
                int x = cellBounds.X + cellStyle.Padding.Left;
                // Centres the icon with integer halves: a 24-pixel cell and a 16-pixel icon give y
                // = Y + 12 - 8 = Y + 4. A null icon draws nothing.
                int y = cellBounds.Y + cellBounds.Height / 2 - this.icon.Height / 2;
                graphics.DrawImage(this.icon, x, y, this.icon.Width, this.icon.Height);
            }
        }

        protected override void Paint(
            Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Call the base class method to paint the default cell appearance.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                dataGridViewElementState, null, null, errorText, cellStyle,
                advancedBorderStyle, paintParts);

            // Drawn after base.Paint so the icon sits over the background; the base was given null
            // for value and formattedValue, so no header text is passed to it.
            this.DrawIcon(graphics, cellBounds, cellStyle);
        }

        #region IDGVCellRenderer Members

        public void DrawCell(Graphics graphics, int rowIndex, Rectangle cellRect, DataGridViewCellStyle cellStyle, DataGridViewCellBorderStyle cellBorderStyle, object formattedValue)
        {
            // As in Paint, the formatted value is replaced by null. The icon's inset comes from
            // InheritedStyle rather than the cellStyle argument.
            textBoxCellRenderer.DrawCell(
                graphics, rowIndex, cellRect, cellStyle, cellBorderStyle, null);

            //draw icon
            this.DrawIcon(graphics, cellRect, this.InheritedStyle);
        }

        #endregion
    }
}
