/*
 * Text cell for a DataGridView that also draws a row of icons from its Items collection, both when
 * the grid paints and when the cell is printed through IDGVCellRenderer. GetIconRectangle lays the
 * icons out left to right from the cell style's alignment and padding, returning rectangles
 * relative to the cell that painting then shifts to the cell bounds. Mouse moves are hit-tested
 * against the same layout, and a hit is reported through the owning InfoColumn with the icon's
 * rectangle in grid coordinates. Adding or removing an icon invalidates the cell so the row is
 * redrawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids.Printing;

namespace Velrotor.PM.Controls
{
    /// <summary>
    /// Represents a cell that can display icons.
    /// </summary>
    public class InfoCell : DataGridViewTextBoxCell, IDGVCellRenderer
    {
        public InfoCell()
        {
            items = new InfoIconCollection();

            this.items.ItemAdded += new EventHandler<System.ComponentModel.CollectionChangeEventArgs>(this.items_ItemAdded);
            this.items.ItemRemoved += new EventHandler<System.ComponentModel.CollectionChangeEventArgs>(this.items_ItemRemoved);

            // Pixels left between neighbouring icons.
            this.itemSpacing = 3;

            this.textBoxCellRenderer = new Velrotor.Forms.Controls.Grids.Printing.DGVTextBoxCellRenderer();
        }

        int itemSpacing;
        InfoIconCollection items;

        /// <summary>
        /// 获取显示的图标条目。
        /// </summary>
        public InfoIconCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// When the visible part of the cell is narrower than its column, widens the rectangle to
        /// the full column width and moves X left by the missing part. A 100-pixel column shown 60
        /// wide at X 0 becomes X -40, width 100, so icon offsets measured from the column's left
        /// edge still line up.
        /// </summary>
        Rectangle GetCellDisplayRectangle(int rowIndex)
        {
            Rectangle rect = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, rowIndex, false);
            int defWidth = this.DataGridView.Columns[this.ColumnIndex].Width;
            if (rect.Width < defWidth)
            {
                rect.X -= defWidth - rect.Width;
                rect.Width = defWidth;
            }
            return rect;
        }

        /// <summary>
        /// Computes where one icon sits relative to the cell's top-left corner. The row's width is
        /// the spacing between each pair plus every image width: three 16-pixel icons with spacing
        /// 3 take 2*3 + 48 = 54 pixels, so in a 100-pixel column a centred row starts at 50 - 27 =
        /// 23.
        /// </summary>
        Rectangle GetIconRectangle(int rowIndex, int itemIndex)
        {
            InfoIcon item;
            // The icons are laid out from the cell of the asked row, which holds the item.
            InfoIconCollection icons = this.items;

            if (rowIndex != this.RowIndex)
            {
                DataGridViewRow r = this.DataGridView.Rows[rowIndex];
                InfoCell c = r.Cells[this.ColumnIndex] as InfoCell;
                icons = c.Items;
            }
            item = icons[itemIndex];

            int maxHeight = 0;
            int width = (icons.Count - 1) * this.itemSpacing;
            foreach (InfoIcon i in icons)
            {
                // An icon without an image takes no room but its spacing.
                if (i.Image == null)
                    continue;
                width += i.Image.Width;
                if (maxHeight < i.Image.Height)
                    maxHeight = i.Image.Height;
            }

            DataGridViewCellStyle style = this.InheritedStyle;
            int startLeft;
            // Only the three left alignments start at the left padding; centre and right
            // alignments both centre the row in the column width.
            if (style.Alignment == DataGridViewContentAlignment.BottomLeft ||
                style.Alignment == DataGridViewContentAlignment.MiddleLeft ||
                style.Alignment == DataGridViewContentAlignment.TopLeft)
            {
                startLeft = style.Padding.Left;
            }
            else
            {
                startLeft = this.DataGridView.Columns[this.ColumnIndex].Width / 2 - width / 2;
            }
            int top;
            // Top alignments start at the top padding; all others centre the tallest image in the
            // row's height.
            if (style.Alignment == DataGridViewContentAlignment.TopCenter ||
                style.Alignment == DataGridViewContentAlignment.TopLeft ||
                style.Alignment == DataGridViewContentAlignment.TopRight)
            {
                top = style.Padding.Top;
            }
            else
            {
                top = this.DataGridView.Rows[rowIndex].Height / 2 - maxHeight / 2;
            }

            // Walks the icons again, advancing by spacing plus image width, until it reaches the
            // requested item by reference.
            foreach (InfoIcon i in icons)
            {
                if (i == item)
                {
                    return new Rectangle(startLeft, top, i.Image == null ? 0 : i.Image.Width, i.Image == null ? 0 : i.Image.Height);
                }
                startLeft += this.itemSpacing + (i.Image == null ? 0 : i.Image.Width);
            }

            // An item not found in the row's list yields an empty rectangle.
            return new Rectangle();
        }

        Point lastMouse;
        /// <summary>
        /// Until an icon has been focused once, moves reported for other cells are ignored; after
        /// that, moves from other cells are hit-tested against this cell's icons as well. A repeat
        /// of the last location is skipped, so the event is not raised again for a mouse that
        /// hasn't moved.
        /// </summary>
        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.focusedArgs == null)
            {
                if (e.RowIndex != this.RowIndex || e.ColumnIndex != this.ColumnIndex)
                {
                    return;
                }
            }
            if (lastMouse == e.Location)
            {
                return;
            }
            this.lastMouse = e.Location;
            Rectangle rect;
            InfoIcon icon = this.GetFocusedIconAt(e.Location, out rect);
            if (icon != null)
            {
                this.focusedArgs = new InfoCellEventArgs(this.ColumnIndex, this.RowIndex, icon, rect);

                // The focus event is raised by the column of the mouse event, cast to InfoColumn.
                InfoColumn c = this.DataGridView.Columns[e.ColumnIndex] as InfoColumn;
                c.RaiseInfoIconFocused(focusedArgs);
            }
        }

        InfoCellEventArgs focusedArgs = null;
        /// <summary>
        /// Hit-tests p, which is relative to the cell like the icon layout, in list order so the
        /// first matching icon wins. The returned rectangle is moved into grid display coordinates
        /// by the cell's display location; with no hit it returns null and an empty rectangle.
        /// </summary>
        InfoIcon GetFocusedIconAt(Point p, out Rectangle itemRect)
        {
            itemRect = new Rectangle();
            foreach (InfoIcon i in this.items)
            {
                Rectangle iconRect = GetIconRectangle(this.RowIndex, this.items.IndexOf(i));
                if (iconRect.Contains(p))
                {
                    iconRect.Offset(this.GetCellDisplayRectangle(this.RowIndex).Location);
                    itemRect = iconRect;

                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Icons without an image are skipped; each rectangle is offset by cellRect, so the same
        /// layout serves screen painting and printing.
        /// </summary>
        void DrawIcon(Graphics graphics, int rowIndex, Rectangle cellRect)
        {
            Rectangle iconRect;
            foreach (InfoIcon i in this.items)
            {
                if (i.Image != null)
                {
                    iconRect = GetIconRectangle(rowIndex, this.items.IndexOf(i));
                    iconRect.Offset(cellRect.Location);
                    graphics.DrawImage(i.Image, iconRect.X, iconRect.Y, iconRect.Width, iconRect.Height);
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Background and text are painted first, then the icons over them.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            this.DrawIcon(graphics, rowIndex, cellBounds);
        }

        /// <summary>
        /// A cell not yet placed in a DataGridView has nothing to invalidate.
        /// </summary>
        private void items_ItemRemoved(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (this.DataGridView != null)
                this.DataGridView.InvalidateCell(this);
        }

        /// <summary>
        /// Repaints the cell when an icon is added, since the row's width and positions change.
        /// </summary>
        private void items_ItemAdded(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (this.DataGridView != null)
                this.DataGridView.InvalidateCell(this);
        }

        #region IDGVCellRenderer 成员

        Velrotor.Forms.Controls.Grids.Printing.DGVTextBoxCellRenderer textBoxCellRenderer;

        public void DrawCell(Graphics graphics, int rowIndex, Rectangle cellRect, DataGridViewCellStyle cellStyle, DataGridViewCellBorderStyle cellBorderStyle, object formattedValue)
        {
            // The shared text renderer is given null instead of formattedValue, then the icons are
            // drawn on top with the same layout used on screen.
            this.textBoxCellRenderer.DrawCell(graphics, rowIndex, cellRect, cellStyle, cellBorderStyle, null);
            this.DrawIcon(graphics, rowIndex, cellRect);
        }

        #endregion
    }
}
