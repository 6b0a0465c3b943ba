/*
 * Paints a timeline view: the sheet of columns on the left, the timescale header of stacked tiers,
 * and the date grid with working and nonworking shading and gridlines. Draw first loads the layout
 * into a TimelineMath (client rectangle, first visible row, start date, cell width) and sets the
 * pixel offset, then calls the base Draw with the same arguments; the overridden steps turn dates
 * and row indexes into pixels through that shared math object. GetBottomY marks where the rows
 * end, and fills and lines are trimmed at it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;
using Velrotor.Forms;

namespace Velrotor.PM.Controls.Timeline
{
    /// <summary>
    /// Default Timeline Renderer which renders base timeline.
    /// </summary>
    public class DefaultTimelineRenderer : TimelineRenderer
    {
        /// <summary>
        /// Made anew each time Timeline is assigned and given fresh layout by every Draw call; the
        /// date and row conversions below go through it.
        /// </summary>
        TimelineMath math;
        /// <summary>
        /// Captured when Timeline is assigned; its unit, count and size decide weekend shading in
        /// DrawTimelineGridBackground.
        /// </summary>
        TimescaleTier bottomTier;
        /// <summary>
        /// Set by Draw to -1 when drawing on the control and 0 otherwise, and added to line
        /// coordinates, so on screen lines move one pixel up or left.
        /// </summary>
        int offset;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultTimelineRenderer" /> class.
        /// </summary>
        public DefaultTimelineRenderer()
        {
        }

        /// <summary>
        /// Gets or sets underlying timeline.
        /// </summary>
        public override GTimeline Timeline
        {
            get { return base.Timeline; }
            set
            {
                base.Timeline = value;
                // Timeline must be assigned before Draw, which calls SetParameters on the math
                // object made here.
                this.math = new TimelineMath(this.Timeline);
                this.bottomTier = this.Timeline.BottomTier;
            }
        }

        /// <summary>
        /// Returns the client y where the rows end, capped at the client bottom. It finds the grid
        /// row under the client bottom; if that row index is at or past RowCount, the y of row
        /// RowCount, the lower edge of the last row, is used. Example: RowCount 10, StartRowIndex
        /// 4, bottom in grid row 8 (row 12), so the result is GetClientYFromGrid(6).
        /// </summary>
        private int GetBottomY()
        {
            int bottomY = this.ClientRectangle.Bottom;
            int gridY = this.math.GetGridYFromClient(bottomY);
            if (gridY + this.StartRowIndex >= this.Timeline.RowCount)
            {
                bottomY = this.math.GetClientYFromGrid(
                    this.Timeline.RowCount - this.StartRowIndex);
            }
            return bottomY;
        }

        /// <summary>
        /// See <see cref="TimelineRenderer.DrawBackground" />.
        /// </summary>
        protected override void DrawBackground()
        {
            int bottomY = this.GetBottomY();
            // Only the strip below the last row is filled; when the rows reach the client bottom
            // nothing is drawn.
            if (bottomY < this.ClientRectangle.Bottom)
            {
                var backgroundRect = new Rectangle(
                    this.ClientRectangle.X, bottomY,
                    this.ClientRectangle.Width, this.ClientRectangle.Bottom - bottomY);
                this.Graphics.FillRectangle(this.Style.BackColor, backgroundRect);
            }
        }

        /// <summary>
        /// See <see cref="TimelineRenderer.DrawTimeline" />.
        /// </summary>
        protected override void DrawTimeline()
        {
            var oldClipRect = this.Graphics.ClipBounds;

            // The header is drawn only when shown, non-empty and touching the clip rectangle; it
            // sets its own clip, so the clip saved above is put back before the grid.
            if (this.Timeline.ShowHeader)
            {
                Rectangle headerRect = this.math.HeaderRectangle;
                if (headerRect.Width > 0 && headerRect.Height > 0 &&
                    headerRect.IntersectsWith(this.ClipRectangle))
                {
                    this.DrawTimelineHeader(headerRect);
                }
            }

            Rectangle gridRect = this.math.GridRectangle;
            // Unlike the header, the grid is drawn whether or not it meets the clip rectangle.
            if (gridRect.Width > 0 && gridRect.Height > 0)
            {
                this.Graphics.SetClip(oldClipRect);
                this.DrawTimelineGrid(gridRect);
            }
        }

        /// <summary>
        /// Draw timeline header.
        /// </summary>
        /// <param name="headerRect">Header bounds.</param>
        protected override void DrawTimelineHeader(Rectangle headerRect)
        {
            var oldClipRect = this.Graphics.ClipBounds;
            this.Graphics.SetClip(headerRect);

            // Tiers stack from the header's bottom upward, tier 0 lowest. With a 60-pixel header
            // and two 20-pixel tiers, tier 0 spans Bottom-20 to Bottom, tier 1 spans Bottom-40 to
            // Bottom-20, and newTierBottom ends at Bottom-40.
            int newTierBottom = headerRect.Bottom;
            for (int i = 0; i < this.Timeline.TimescaleTierCount; ++i)
            {
                TimescaleTier tier = this.Timeline.TimescaleTiers[i];
                TimescaleTierStyle tierStyle = tier.GetInheritedStyle(
                    this.Style.DefaultTier);
                var tierRect = new Rectangle(
                    headerRect.X, newTierBottom - tierStyle.Height,
                    headerRect.Width, tierStyle.Height);
                this.DrawTimescaleTier(tier, tierRect, tierStyle);
                newTierBottom -= tierStyle.Height;
            }

            // Whatever the tiers leave above them, 20 pixels in that example, gets the header
            // color.
            var headerBackgroundRect = new Rectangle(
                headerRect.X, headerRect.Y,
                headerRect.Width, newTierBottom - headerRect.Top);
            this.Graphics.FillRectangle(this.Style.HeaderColor, headerBackgroundRect);

            Pen pen = this.Style.Gridlines[(int)TimelineGridline.TitleHorizontal];
            if (pen != null)
            {
                // Skipped when the title horizontal pen is null.
                newTierBottom = headerRect.Bottom;
                for (int i = 0; i < this.Timeline.TimescaleTierCount; ++i)
                {
                    TimescaleTier tier = this.Timeline.TimescaleTiers[i];
                    // The heights come from the renderer's default tier style, as in the fill
                    // loop above, so each separator lies on a tier's top edge.
                    int tierHeight = tier.GetInheritedStyle(this.Style.DefaultTier).Height;
                    this.Graphics.DrawLine(pen,
                        headerRect.X, newTierBottom + this.offset - tierHeight,
                        headerRect.Right, newTierBottom + this.offset - tierHeight);
                    newTierBottom -= tierHeight;
                }
            }
        }

        /// <summary>
        /// Draw timescale tier.
        /// </summary>
        /// <param name="tier">Timescale tier.</param>
        /// <param name="tierRect">Timescale tier bounds.</param>
        /// <param name="tierStyle">Timescale tier style.</param>
        protected override void DrawTimescaleTier(TimescaleTier tier,
            Rectangle tierRect, TimescaleTierStyle tierStyle)
        {
            this.Graphics.FillRectangle(tierStyle.BackColor, tierRect.X, tierRect.Y, tierRect.Width, tierRect.Height);

            // Snaps the first cell to a tier boundary: the left edge's grid x is truncated toward
            // zero, turned into a date, moved back to the start of its tier span, then turned back
            // into client x, so the first cell may begin left of tierRect and is trimmed by the
            // header clip.
            double tierGridX = (int)this.math.GetGridXFromClient(tierRect.X);
            DateTime tierDate = this.math.GetDateFromGrid(tierGridX);
            tierDate = this.Timeline.Calendar.GetStart(tierDate, tier.Unit, tier.Count);
            tierGridX = (int)this.math.GetGridXFromDate(tierDate);
            int cellX = this.math.GetClientXFromGrid(tierGridX);

            Pen pen = this.Style.Gridlines[(int)TimelineGridline.TitleVertical];

            // Each pass draws one cell up to the boundary tier.Count units later; the loop stops
            // once a cell's left edge is past tierRect.Right, so the last cell may reach beyond
            // it.
            while (cellX <= tierRect.Right)
            {
                DateTime nextTierDate = this.Timeline.Calendar.AddTime(tierDate, tier.Unit, tier.Count);
                double nextTierGridX = this.math.GetGridXFromDate(nextTierDate);
                int nextCellX = this.math.GetClientXFromGrid(nextTierGridX);
                var cellRect = new Rectangle(
                    cellX, tierRect.Top,
                    nextCellX - cellX, tierRect.Height);
                // The tier's TextFormat is spliced into a composite format with the timeline's
                // formatter as provider; a TextFormat of "MMM" gives "{0:MMM}".
                string text = String.Format(
                     this.Timeline.TimescaleTierTextFormatter,
                    "{0:" + tier.TextFormat + "}", tierDate);

                // The background is not filled again, since the whole tier was filled above.
                this.DrawCell(text, cellRect, tierStyle, false);

                if (pen != null)
                {
                    // Divider on the cell's left edge, inset half a pixel at top and bottom.
                    this.Graphics.DrawLine(pen,
                        cellX + this.offset, tierRect.Y + 0.5f,
                        cellX + this.offset, tierRect.Bottom - 0.5f);
                }

                tierDate = nextTierDate;
                cellX = nextCellX;
                tierGridX = nextTierGridX;
            }
        }

        /// <summary>
        /// Draw timeline grid.
        /// </summary>
        /// <param name="gridRect">Grid bounds.</param>
        protected override void DrawTimelineGrid(Rectangle gridRect)
        {
            // The clip keeps shading and lines out of the header and sheet; the background goes
            // first so gridlines are drawn over it.
            this.Graphics.SetClip(gridRect);

            this.DrawTimelineGridBackground(gridRect);
            this.DrawTimelineGridlines(gridRect);
        }

        private void DrawTimelineGridlines(Rectangle gridRect)
        {
            int bottomY = this.GetBottomY();

            // Column lines for each tier, then the current-date line, then project start and
            // finish, each from gridRect.Y down to the end of the rows.
            foreach (var tier in this.Timeline.TimescaleTiers)
            {
                this.DrawTimescaleTierColumns(tier, gridRect);
            }

            {
                Pen pen;
                if (Style.Gridlines.TryGetValue((int)TimelineGridline.CurrentDate,
                    out pen))
                {
                    int x = this.math.GetClientXFromDate(this.Timeline.CurrentDate);
                    this.Graphics.DrawLine(pen,
                        x + this.offset, gridRect.Y, x + this.offset, bottomY);
                }
            }

            if (this.Timeline.ShowProjectStartAndFinish)
            {
                Pen pen;
                // DateTime.MinValue means no project start and no line; the line is at midnight of
                // the start's day.
                if (this.Timeline.ProjectStart != DateTime.MinValue &&
                    Style.Gridlines.TryGetValue((int)TimelineGridline.ProjectStart,
                        out pen))
                {
                    int x = this.math.GetClientXFromDate(
                        this.Timeline.ProjectStart.Date);
                    this.Graphics.DrawLine(pen,
                        x + this.offset, gridRect.Y, x + this.offset, bottomY);
                }

                if (this.Timeline.ProjectFinish != DateTime.MinValue &&
                    Style.Gridlines.TryGetValue((int)TimelineGridline.ProjectFinish,
                        out pen))
                {
                    // A finish with a time of day moves to the next midnight, so the line falls
                    // after the last partial day: 13:00 on the 5th draws at 00:00 on the 6th,
                    // while a finish exactly at midnight stays put.
                    int x = this.math.GetClientXFromDate(
                        this.Timeline.ProjectFinish != this.Timeline.ProjectFinish.Date ?
                        this.Timeline.ProjectFinish.Date.AddDays(1) :
                        this.Timeline.ProjectFinish);
                    this.Graphics.DrawLine(pen,
                        x + this.offset, gridRect.Y, x + this.offset, bottomY);
                }
            }
        }

        private void DrawTimescaleTierColumns(TimescaleTier tier, Rectangle gridRect)
        {
            // The tier's list position picks its gridline kind: 0 bottom, 1 middle, 2 top. Any
            // other position, including -1 for a tier not in the list, throws ArgumentException.
            int tierIndex = this.Timeline.TimescaleTiers.IndexOf(tier);
            TimelineGridline gridline;
            switch (tierIndex)
            {
                case 0:
                    gridline = TimelineGridline.BottomTierColumn;
                    break;
                case 1:
                    gridline = TimelineGridline.MiddleTierColumn;
                    break;
                case 2:
                    gridline = TimelineGridline.TopTierColumn;
                    break;
                default:
                    throw new ArgumentException();
            }

            Pen pen;
            // No pen for that kind means no column lines for this tier.
            if (!Style.Gridlines.TryGetValue((int)gridline,
                out pen))
            {
                return;
            }

            int bottomY = this.GetBottomY();
            // Lines start at the tier unit start on or before the start date of this pass, and go
            // right until one passes the grid's right edge.
            DateTime tierDate = this.Timeline.Calendar.GetStart(
                this.math.StartDate, tier.Unit, tier.Count);
            while (true)
            {
                int tierX = this.math.GetClientXFromDate(tierDate);
                if (tierX > gridRect.Right)
                {
                    return;
                }

                this.Graphics.DrawLine(
                    pen, tierX + this.offset, gridRect.Top,
                    tierX + this.offset, bottomY);

                // Calendar.AddTime has to move the date forward, or the loop never passes the
                // right edge.
                tierDate = this.Timeline.Calendar.AddTime(
                    tierDate, tier.Unit, tier.Count);
            }
        }

        private void DrawTimelineGridBackground(Rectangle gridRect)
        {
            // Without full-grid fill, the shaded area is cut at the end of the rows so the strip
            // below keeps the fill from DrawBackground.
            if (!this.Style.FillGridBackground)
            {
                int bottomY = this.GetBottomY();
                if (gridRect.Bottom > bottomY)
                {
                    gridRect.Height = bottomY - gridRect.Top;
                }
            }

            // Working and nonworking time is shaded only for fine bottom tiers: one day, one week
            // with Size over 2, or any hour or minute count. Any other scale fills the grid with
            // the working-day color and returns.
            bool highlightWeekend =
                (this.bottomTier.Unit == TimeUnit.Day &&
                this.bottomTier.Count == 1) ||
                (this.bottomTier.Unit == TimeUnit.Week &&
                this.bottomTier.Count == 1 && this.bottomTier.Size > 2) ||
                this.bottomTier.Unit == TimeUnit.Hour ||
                this.bottomTier.Unit == TimeUnit.Minute;
            if (!highlightWeekend)
            {
                this.Graphics.FillRectangle(this.Style.WorkingDayColor, gridRect);
                return;
            }

            // Same snapping as the tier header: start is the tier-unit start at or before the left
            // edge, and cellGridX is its grid x.
            double cellGridX = (int)this.math.GetGridXFromClient(gridRect.X);
            DateTime start = this.Timeline.Calendar.GetStart(
                this.math.GetDateFromGrid(cellGridX),
                this.bottomTier.Unit, this.bottomTier.Count);
            cellGridX = this.math.GetGridXFromDate(start);

            double csize;
            // A wide one-week tier is tested a seventh of a cell at a time; every other case steps
            // one whole cell.
            if (this.bottomTier.Unit == TimeUnit.Week && this.bottomTier.Size > 2)
            {
                csize = 1.0 / 7;
            }
            else
            {
                csize = 1;
            }

            int startX = this.math.GetClientXFromGrid(cellGridX);
            int endX = startX;
            DateTime cellEnd;

            // Runs of equal working state are merged into one rectangle. Each pass tests whether
            // start to cellEnd holds working time, with endX the cell's left edge. When the state
            // flips or the right edge is reached, startX to endX is filled with the previous
            // state's color. With days: at Saturday's left edge the state flips and Monday to
            // Friday gets WorkingDayColor; at the next Monday, Saturday and Sunday get
            // NonworkingDayColor.
            bool cellWorking;
            // Starts false, so a working first cell flips at once with startX equal to endX, and
            // nothing is filled.
            bool cellWorkingPrev = false;
            while (true)
            {
                cellEnd = this.math.GetDateFromGrid(cellGridX + csize);
                cellWorking = this.Timeline.Calendar.IsWorkingTimeBetween(start, cellEnd);

                endX = this.math.GetClientXFromGrid(cellGridX);

                if (cellWorkingPrev != cellWorking ||
                    endX >= gridRect.Right)
                {
                    if (startX != endX)
                    {
                        var cellRect = new Rectangle(
                            startX, gridRect.Y,
                            endX - startX, gridRect.Height);
                        Brush brush = cellWorkingPrev ?
                            this.Style.WorkingDayColor :
                            this.Style.NonworkingDayColor;
                        this.Graphics.FillRectangle(brush, cellRect);
                    }

                    startX = endX;
                    cellWorkingPrev = cellWorking;
                }

                // Stops once a cell's left edge reaches the right edge, after the final run was
                // filled up to it.
                if (endX >= gridRect.Right)
                {
                    return;
                }

                start = cellEnd;
                cellGridX += csize;
            }
        }

        /// <summary>
        /// Draw Timeline's sheet.
        /// </summary>
        protected override void DrawSheet()
        {
            // The sheet is drawn only when columns are shown and its rectangle has area.
            if (!this.Timeline.ShowColumns)
            {
                return;
            }

            Rectangle sheetRect = this.math.SheetRectangle;
            Rectangle headerRect = this.math.HeaderRectangle;
            if (sheetRect.Width <= 0 || sheetRect.Height <= 0)
            {
                return;
            }

            int bottomY = this.GetBottomY();

            this.Graphics.SetClip(sheetRect);

            // The column header strip has the timescale header's height, so its bottom lines up
            // with the first grid row.
            var columnHeaderRect = new Rectangle(
                sheetRect.X, sheetRect.Y,
                sheetRect.Width, headerRect.Height);
            this.Graphics.FillRectangle(
                this.Style.DefaultSheetColumnHeaderCell.BackColor, columnHeaderRect);

            // Cell background stops at the end of the rows.
            var sheetBackgroundRect = new Rectangle(
                columnHeaderRect.X, columnHeaderRect.Bottom,
                columnHeaderRect.Width, bottomY - columnHeaderRect.Bottom);
            this.Graphics.FillRectangle(this.Style.DefaultSheetCell.BackColor, sheetBackgroundRect);

            Pen rowLinePen = this.Style.Gridlines[(int)TimelineGridline.SheetRows];

            // Walks rows from StartRowIndex until the client bottom or the last row. GetRowHeight
            // gives 0 for a hidden row, so it draws no cells and adds no height, but its row line
            // is drawn again on the previous one.
            int rowIndex = this.StartRowIndex;
            int rowY = sheetBackgroundRect.Top;
            while (rowY < this.ClientRectangle.Bottom && rowIndex < this.Timeline.RowCount)
            {
                TimelineRow row = this.Timeline.Rows[rowIndex];
                int rowHeight = this.math.GetRowHeight(rowIndex);
                if (row.Visible)
                {
                    int cellX = sheetBackgroundRect.X;
                    int columnIndex = 0;
                    foreach (TimelineColumn column in this.Timeline.Columns)
                    {
                        // Cells use row.Height and are matched to columns by position, so
                        // row.Cells needs a cell for each column.
                        var cellRect = new Rectangle(
                            cellX, rowY, column.Width, row.Height);
                        TimelineCell cell = row.Cells[columnIndex];
                        this.DrawCell(cell.Text, cellRect, cell.InheritedStyle);
                        cellX += column.Width;
                        ++columnIndex;
                    }
                }

                rowY += rowHeight;
                this.Graphics.DrawLine(
                    rowLinePen,
                    sheetRect.X, rowY + this.offset,
                    sheetRect.Right - 1, rowY + this.offset);

                ++rowIndex;
            }

            // Column headers are drawn after the rows; each is followed by a vertical line on its
            // right edge down to half a pixel above the end of the rows.
            int cellXT = columnHeaderRect.X;
            foreach (TimelineColumn column in this.Timeline.Columns)
            {
                var cellRectT = new Rectangle(
                    cellXT, columnHeaderRect.Y,
                    column.Width, columnHeaderRect.Height);
                this.DrawCell(column.HeaderCell.Text, cellRectT, column.HeaderCell.InheritedStyle);
                cellXT += column.Width;

                Pen columnLinePen = this.Style.Gridlines[(int)TimelineGridline.SheetColumns];
                this.Graphics.DrawLine(
                    columnLinePen,
                    cellXT + this.offset, sheetRect.Top,
                    cellXT + this.offset, this.GetBottomY() - 0.5f);
            }

            // The line under the column headers sits on their bottom edge, within the sheet.
            rowY = columnHeaderRect.Bottom + this.offset;
            this.Graphics.DrawLine(
                rowLinePen, sheetRect.X, rowY,
                sheetRect.Right - 1, rowY);
        }

        private void DrawCell(string text, Rectangle rect, TimelineCellStyle style,
            bool fillBackground)
        {
            // The protected overload always fills; tier cells pass false because their tier was
            // filled already.
            if (fillBackground)
            {
                this.Graphics.FillRectangle(style.BackColor, rect);
            }

            // Only RaisedInner adds anything: white lines along the left and top edges, one pixel
            // inside and moved by the offset. Other non-flat styles look the same as Flat.
            if (style.Border3D != Border3DStyle.Flat)
            {
                if (style.Border3D == Border3DStyle.RaisedInner)
                {
                    Point p2 = new Point(rect.X + offset + 1, rect.Bottom + offset + 1);
                    Point p1 = new Point(rect.X + offset + 1, rect.Top + offset + 1);
                    Point p3 = new Point(rect.Right + offset, rect.Top + offset + 1);
                    this.Graphics.DrawLine(Pens.White, p2, p1);
                    this.Graphics.DrawLine(Pens.White, p1, p3);
                }
            }

            // Null text leaves only background and border; text does not wrap.
            if (text != null)
            {
                TextDraw.DrawText(this.Graphics, text, style.Font, style.ForeColor, rect,
                    style.Align, style.Padding, StringFormatFlags.NoWrap);
            }
        }

        /// <summary>
        /// Draw a Cell by given style.
        /// </summary>
        /// <param name="text">Cell text.</param>
        /// <param name="rect">Cell bounds.</param>
        /// <param name="style">Cell style.</param>
        protected virtual void DrawCell(string text, Rectangle rect, TimelineCellStyle style)
        {
            this.DrawCell(text, rect, style, true);
        }

        /// <summary>
        /// Draw timeline's outer border.
        /// </summary>
        protected override void DrawGridlines()
        {
            // The clip grows half a pixel on each side so lines lying on the client edge are not
            // cut.
            RectangleF bounds = this.ClientRectangle;
            bounds.Inflate(0.5f, 0.5f);
            this.Graphics.SetClip(bounds);

            ////Draw Header Sheet And Grid Border
            Pen headerLinePen = this.Style.Gridlines[(int)TimelineGridline.TitleHorizontal];
            Pen grayLinePen = this.Style.Gridlines[(int)TimelineGridline.TitleVertical];
            Pen halfLinePen = this.Style.Gridlines[(int)TimelineGridline.Border];

            Rectangle headerRect = this.math.HeaderRectangle;
            Rectangle gridRect = this.math.GridRectangle;
            Rectangle sheetRect = this.math.SheetRectangle;

            // Line under the header, across the header's width only.
            this.Graphics.DrawLine(
                headerLinePen, headerRect.Left, headerRect.Bottom + offset,
                headerRect.Right, headerRect.Bottom + offset);

            // On the control and in preview, a border goes around the sheet and grid: top of the
            // sheet, header's right edge, sheet's left edge and grid bottom, without the offset.
            if (this.Action == RendererAction.Control ||
                this.Action == RendererAction.Preview)
            {
                this.Graphics.DrawLine(
                    halfLinePen, sheetRect.Left, sheetRect.Top,
                    headerRect.Right, sheetRect.Top);
                this.Graphics.DrawLine(
                    halfLinePen, headerRect.Right, headerRect.Top,
                    headerRect.Right, gridRect.Bottom);
                this.Graphics.DrawLine(
                    halfLinePen, sheetRect.Left, gridRect.Top,
                    sheetRect.Left, gridRect.Bottom);
                this.Graphics.DrawLine(
                    halfLinePen, sheetRect.Left, gridRect.Bottom,
                    headerRect.Right, gridRect.Bottom);
            }
            else
            {
                // Any other action draws only a line where the rows end, and only when the grid
                // background stops there above the client bottom.
                if (!this.Style.FillGridBackground)
                {
                    int bottomY = this.GetBottomY();
                    if (bottomY < this.ClientRectangle.Bottom)
                    {
                        this.Graphics.DrawLine(
                            halfLinePen, this.ClientRectangle.X,
                            bottomY + offset, this.ClientRectangle.Right,
                            bottomY + offset);
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="TimelineRenderer.Draw" />.
        /// </summary>
        public override void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect,
            int startRowIndex, DateTime startDate, double cellWidth,
            TimelineStyle style, RendererAction action)
        {
            // SetParameters must run before base.Draw, since every step reads layout and
            // conversions from math; offset is set before it for the same reason.
            this.math.SetParameters(clientRect, startRowIndex, startDate, cellWidth);
            this.offset = (action == RendererAction.Control ? -1 : 0);
            base.Draw(g, clientRect, clipRect, startRowIndex, startDate, cellWidth, style, action);

        }
    }
}
