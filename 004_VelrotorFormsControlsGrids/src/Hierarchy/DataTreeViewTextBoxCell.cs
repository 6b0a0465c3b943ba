using System;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids.Printing;

namespace Velrotor.Forms.Controls.Grids.Hierarchy
{
    /// <summary>
    /// Donne une apparence d'arbre a la cellule texte.
    /// </summary>
    public class DataTreeViewTextBoxCell : DataGridViewTextBoxCell, IDGVCellRenderer
    {
        #region Variables

        int[] indentPaddingIncrements;
        int lineSpacing;
        Bitmap collapsedIcon;
        Bitmap expandedIcon;
        DGVTextBoxCellRenderer textBoxCellRenderer;

        #endregion

        #region Constructeur

        static DataTreeViewTextBoxCell()
        {

            // The icon bitmaps are shared resources, so making the fuchsia background transparent
            // once here covers every cell that draws them.
            Properties.Resources.minus.MakeTransparent(Color.Fuchsia);
            Properties.Resources.plus.MakeTransparent(Color.Fuchsia);
        }

        public DataTreeViewTextBoxCell()
        {

            collapsedIcon = Properties.Resources.plus;
            expandedIcon = Properties.Resources.minus;

            // Indent per level: level 0 gets 20, level 3 gets 20+20+20+16 = 76, and each level
            // past 5 adds the last value, 8.
            indentPaddingIncrements = new int[] { 20, 20, 20, 16, 12, 8 };
            lineSpacing = 13;

            textBoxCellRenderer = new DGVTextBoxCellRenderer();
        }

        #endregion


        #region Propriétés

        /// <summary>
        /// Returns the parent DataGridView.
        /// </summary>
        public GDataTreeView DataGridView
        {

            // This is null when the cell sits in a plain DataGridView, and most members below
            // dereference it without a check.
            get { return base.DataGridView as GDataTreeView; }
        }

        /// <summary>
        /// Specifies the distance in pixel between two neighboring tree node lines.
        /// </summary>
        public int LineSpacing
        {

            get { return lineSpacing; }
            // Setting the value only moves where lines and icons are drawn on the next paint;
            // nothing here invalidates the cell.
            set
            {
                if (value != lineSpacing)
                {

                    lineSpacing = value;
                }
            }
        }

        /// <summary>
        /// Specifies the collapsed icon of nodes with childs.
        /// </summary>
        public Bitmap CollapsedIcon
        {

            get { return collapsedIcon; }
            set
            {


                if (value != collapsedIcon)
                {

                    collapsedIcon = value;
                }
            }
        }

        /// <summary>
        /// Specifies the expanded icon of nodes with childs.
        /// </summary>
        public Bitmap ExpandedIcon
        {

            get { return expandedIcon; }
            set
            {

                if (value != expandedIcon)
                {

                    expandedIcon = value;
                }
            }
        }

        /// <summary>
        /// Returns the parent DataTreeViewRow.
        /// </summary>
        public DataTreeViewRow OwningRow
        {

            get { return base.OwningRow as DataTreeViewRow; }
        }

        /// <summary>
        /// Returns the parent DataTreeViewTextBoxColumn.
        /// </summary>
        public DataTreeViewTextBoxColumn OwningColumn
        {

            get { return base.OwningColumn as DataTreeViewTextBoxColumn; }
        }

        #endregion


        #region Methodes

        Rectangle GetCellDisplayRectangle(int rowIndex)
        {

            Rectangle cellRect = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, rowIndex, false);

            // If the cell area width < column width, then we need extend the cell rectangle to the left.
            int columnWidth = this.DataGridView.Columns[this.ColumnIndex].Width;
            // When the column is scrolled partly out of view, the visible rectangle is narrower
            // than the column. Shifting X left keeps lines and icons at their column-relative
            // positions instead of sliding them into view.
            if (cellRect.Width < columnWidth)
            {
                cellRect.X -= (columnWidth - cellRect.Width);
                cellRect.Width = columnWidth;
            }

            return cellRect;
        }

        Rectangle GetIconRectangle(int rowIndex, Image icon)
        {

            DataTreeViewRow row = this.DataGridView.Rows[rowIndex] as DataTreeViewRow;
            // X is relative to the cell's left edge, centered on the vertical line of the row's
            // own level. Y centers the icon vertically in the row.
            return new Rectangle(
                GetIndentPadding(rowIndex) - this.lineSpacing - (icon.Width / 2),
                (row.Height - icon.Height) / 2,
                icon.Width, icon.Height);
        }

        Point[] GetLinePoints(int rowIndex, int level, Rectangle cellRect)
        {

            // The points are the top of the vertical line, its middle, its bottom, and the end of
            // a 10 px horizontal tick, all in grid coordinates.
            int xpos = GetIndentPadding(rowIndex, level) - this.lineSpacing + cellRect.X;
            int ypos = cellRect.Y;

            return new Point[] {

                new Point(xpos, ypos),
                new Point(xpos, ypos + (this.OwningRow.Height/2)-1),
                new Point(xpos, ypos + this.OwningRow.Height),
                new Point(xpos + 10, ypos + (this.OwningRow.Height / 2) - 1)};
        }

        #endregion

        /// <summary>
        /// Called when the cell is being painted.
        /// </summary>
        /// <param name="graphics">Graphics object used to paint the cell.</param>
        /// <param name="clipBounds">Area that needs to be painted.</param>
        /// <param name="cellBounds">Cell area available for layout.</param>
        /// <param name="rowIndex">Index of the parent row.</param>
        /// <param name="cellState">Current state of the cell.</param>
        /// <param name="value">Data bound value.</param>
        /// <param name="formattedValue">Value to be painted in the cell.</param>
        /// <param name="errorText">Text within the error icon.</param>
        /// <param name="cellStyle">Style being used to paint the cell.</param>
        /// <param name="advancedBorderStyle">Advanced border style.</param>
        /// <param name="paintParts">Paint parts bitfield.</param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {

            // The left padding pushes the text past the indent, so the lines and icon drawn after
            // base.Paint do not overlap it.
            int padding = GetIndentPadding(rowIndex);

            // When value is null the cell will be repainted enough times hence we don't want to create a new padding.
            if (value != null)
            {

                Padding p = cellStyle.Padding;
                p.Left = padding;
                // Padding is a struct, so the copy must be written back for the change to reach
                // the style.
                cellStyle.Padding = p;
            }

            // Paint the default implementation.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // Get the cell display area.
            Rectangle cellRect = GetCellDisplayRectangle(rowIndex);

            // Paint the vertical lines.
            PaintLines(graphics, rowIndex, cellRect);

            // Paint the node image.
            PaintIcon(graphics, rowIndex, cellRect);
        }

        /// <summary>
        /// Called when a double click occurs in the cell's client area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {

            // Clicks on the expand icon are swallowed here so they do not also begin editing or
            // selection in the base cell.
            if (e.RowIndex != this.RowIndex || e.ColumnIndex != this.ColumnIndex)
            {

                return;
            }

            if (IsIconHit(e.Location))
            {

                return;
            }

            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Called when a click occurs in the cell's client area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {

            if (e.RowIndex != this.RowIndex || e.ColumnIndex != this.ColumnIndex)
            {

                return;
            }

            if (IsIconHit(e.Location))
            {

                return;
            }

            base.OnMouseClick(e);
        }

        /// <summary>
        /// Called when a mouse down occurs in the cell's client area.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {

            // If we are hitting to icon, we will expand or collapse the child nodes.
            if (IsIconHit(e.Location))
            {

                // If focus cannot move to this cell, for example because validation fails
                // elsewhere, the row is not toggled and normal mouse-down handling runs instead.
                this.DataGridView.CurrentCell = this;

                if (DataGridView.CurrentCell == this)
                {

                    // Expand or collapse.
                    OwningRow.IsCollapsed = !OwningRow.IsCollapsed;
                }
                else
                {
                    base.OnMouseDown(e);
                }


                return;
            }


            base.OnMouseDown(e);
        }



        #region Tools

        internal int GetIndentPadding(int rowIndex)
        {

            DataTreeViewRow row = this.DataGridView.Rows[rowIndex] as DataTreeViewRow;
            // A row with no bound item is indented as level 0.
            return GetIndentPadding(rowIndex, row.DataBoundItem == null ? 0 : row.DataBoundItem.Level);
        }

        int GetIndentPadding(int rowIndex, int level)
        {

            int padding = 0;

            // The loop is inclusive, so even level 0 gets one increment and leaves room for its
            // own line and icon.
            for (int i = 0; i <= level; i++)
            {

                int inc = i >= this.indentPaddingIncrements.Length
                    ? this.indentPaddingIncrements[this.indentPaddingIncrements.Length - 1]
                    : this.indentPaddingIncrements[i];

                padding += inc;
            }

            return padding;
        }

        internal bool IsIconHit(Point location)
        {

            // Only rows that IsSummaryRow accepts can be toggled; all other rows report no hit.
            if (OwningRow.IsSummaryRow(OwningRow.Index))
            {

                Image image = OwningRow.IsCollapsed ? collapsedIcon : expandedIcon;
                Rectangle iconRect = GetIconRectangle(OwningRow.Index, image);

                // Expand the icon hit area.
                iconRect.Inflate(3, 3);
                // The 3 px inflation enlarges the clickable area to 6 px wider and taller than the
                // icon. The location must be relative to the cell, matching GetIconRectangle.
                return iconRect.Contains(location);
            }

            return false;
        }
        #endregion

        #region Tree view function

        /// <summary>
        /// Paints the node icon.
        /// </summary>
        /// <param name="graphics">Graphics object used to paint the cell.</param>
        /// <param name="rowIndex">Index of the parent row.</param>
        /// <param name="cellRect">Cell area available for layout.</param>
        protected virtual void PaintIcon(Graphics graphics, int rowIndex, Rectangle cellRect)
        {

            // Check if valid item index.
            if (this.DataGridView.DataSource == null || rowIndex < 0 || rowIndex > this.DataGridView.LastNonEmptyRowIndex)
            {

                return;
            }

            // Get the grid item object.
            IHierarchicalItem item = this.DataGridView.DataSource[rowIndex] as IHierarchicalItem;
            if (item == null || item.IsEmpty)
            {

                return;
            }

            // Paint the collapse/expand icon only if the item have childs.
            Bitmap icon = item.Childs.Count > 0
                ? (OwningRow.IsCollapsed ? collapsedIcon : expandedIcon)
                : null;

            if (icon != null)
            {

                // Get the icon rectangle.
                Rectangle imageLocation = this.GetIconRectangle(rowIndex, icon);
                Point iconLoc = imageLocation.Location;
                // The icon rectangle is relative to the cell, so it is moved by the cell's origin
                // before drawing.
                iconLoc.Offset(cellRect.Location);

                // Paint the icon.
                graphics.DrawImage(icon, iconLoc.X, iconLoc.Y, icon.Width, icon.Height);
            }
        }

        /// <summary>
        /// Draws the tree view lines.
        /// </summary>
        /// <param name="graphics">Graphics object used to paint the cell.</param>
        /// <param name="rowIndex">Index of the parent row.</param>
        /// <param name="cellRect">Cell area available for layout.</param>
        protected virtual void PaintLines(Graphics graphics, int rowIndex, Rectangle cellRect)
        {

            IHierarchicalList list = this.DataGridView.DataSource;

            // Check if valid item index.
            if (list == null || rowIndex < 0 || rowIndex > this.DataGridView.LastNonEmptyRowIndex || !this.DataGridView.ShowLines)
            {

                return;
            }

            // Get the current item object and validate.
            IHierarchicalItem item = list[rowIndex] as IHierarchicalItem;
            if (item == null)
            {

                return;
            }

            if (item.IsEmpty)
            {

                // Empty filler items keep their lines only while a non-empty item comes after
                // them, so trailing blank rows stay bare.
                if (list.LastNonEmptyItem == null || list.LastNonEmptyItem.Index < item.Index)
                {


                    return;
                }
            }

            // Get the current row line points.
            Point[] points = GetLinePoints(rowIndex, item.Level, cellRect);

            using (Pen pen = new Pen(SystemBrushes.ControlDark))
            {

                // Set the dashed line settings.
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                // Draw the line.
                graphics.DrawLine(pen, points[1], new Point(points[1].X + 12, points[1].Y));

                // Draw upper line if not the first row.
                if (rowIndex > 0)
                {

                    graphics.DrawLine(pen, points[0], points[1]);
                }

                // Get the next item.
                IHierarchicalItem next = list.Find(item, (item.Level == 0)
                    ? (HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next)
                    : (HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.AncestorSibling | HierarchicalSearchFlag.Next));

                // Draw bottom line if not the last item in that level.
                if (next != null)
                {

                    graphics.DrawLine(pen, points[1], points[2]);
                }

                DataTreeViewRow row = this.DataGridView.Rows[rowIndex] as DataTreeViewRow;
                // Walking up one ancestor per level, a full-height vertical line is drawn in that
                // ancestor's column while the ancestor still has a non-empty next sibling.
                for (int i = item.Level - 1; i >= 0; i--)
                {

                    // row is updated at each step, so after the first pass GetParentRow climbs
                    // from the previous ancestor, not from the starting row.
                    row = row.GetParentRow(row.Index);

                    next = list.Find(row.DataBoundItem, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next);
                    if (next != null && !next.IsEmpty)
                    {

                        points = GetLinePoints(rowIndex, i, cellRect);
                        graphics.DrawLine(pen, points[0], points[2]);
                    }
                }
            }
        }
        #endregion

        #region IDGVCellRenderer Membres

        /// <igoreComments/>
        public void DrawCell(Graphics graphics, int rowIndex, Rectangle cellRect, DataGridViewCellStyle cellStyle, DataGridViewCellBorderStyle cellBorderStyle, object formattedValue)
        {

            // Paint the vertical lines.
            PaintLines(graphics, rowIndex, cellRect);

            // Paint the node image.
            PaintIcon(graphics, rowIndex, cellRect);

            // For printing, lines and icon are drawn first and the text is then placed past the
            // indent. Shifting by padding - 3 starts it 3 px left of the indent boundary.
            string stringValue = formattedValue as string;
            if (stringValue != null)
            {

                int padding = GetIndentPadding(rowIndex);
                cellRect.Offset(padding - 3, 0);
                cellRect.Width -= padding;

                this.textBoxCellRenderer.DrawCell(graphics, rowIndex, cellRect, cellStyle, cellBorderStyle, formattedValue);
            }
        }
        #endregion
    }
}
