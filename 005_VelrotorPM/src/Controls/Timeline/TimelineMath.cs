using System;
using System.Windows.Forms;
using System.Drawing;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.Timeline
{
    /// <summary>
    /// Timeline Math collection.
    /// </summary>
    public class TimelineMath
    {
        /// <summary>
        /// Holds the layout from the latest SetParameters; every conversion depends on it being
        /// called first.
        /// </summary>
        GTimeline timeline;
        TimescaleTier bottomTier;

        Rectangle sheetRectangle;
        Rectangle gridRectangle;
        Rectangle headerRectangle;
        Rectangle clientRectangle;

        double cellWidth;
        int startRowIndex;
        DateTime startDate;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimelineMath" /> class.
        /// </summary>
        /// <param name="timeline">Timeline.</param>
        public TimelineMath(GTimeline timeline)
        {
            this.timeline = timeline;
            this.bottomTier = timeline.BottomTier;
        }

        #region "Properties"

        /// <summary>
        /// Gets cell width.
        /// </summary>
        public double CellWidth
        {
            get { return this.cellWidth; }
        }

        /// <summary>
        /// Gets start row index.
        /// </summary>
        public int StartRowIndex
        {
            get { return this.startRowIndex; }
        }

        /// <summary>
        /// Gets start date.
        /// </summary>
        public DateTime StartDate
        {
            get { return this.startDate; }
        }

        /// <summary>
        /// Gets client rectangle.
        /// </summary>
        public Rectangle ClientRectangle
        {
            get { return this.clientRectangle; }
        }

        /// <summary>
        /// Gets timeline header rectangle.
        /// </summary>
        public Rectangle HeaderRectangle
        {
            get { return this.headerRectangle; }
        }

        /// <summary>
        /// Gets timeline sheet rectangle.
        /// </summary>
        public Rectangle SheetRectangle
        {
            get { return this.sheetRectangle; }
        }

        /// <summary>
        /// Gets timeline grid rectangle.
        /// </summary>
        public Rectangle GridRectangle
        {
            get { return this.gridRectangle; }
        }
        #endregion

        /// <summary>
        /// Splits the client area into sheet (left columns), header (top of the timescale) and
        /// grid. Example: client at 0,0 sized 800x600, columns 200 wide, header 40 high gives
        /// header 200,0 600x40 and grid 200,40 600x560.
        /// </summary>
        private void UpdateRect()
        {
            int left = clientRectangle.X;
            int top = clientRectangle.Y;
            int x = left + (this.timeline.ShowColumns ?
                this.timeline.ColumnsWidth : 0);
            int y = top + (this.timeline.ShowHeader ?
                this.timeline.HeaderHeight : 0);

            sheetRectangle = new Rectangle(left, top,
                x - left, this.clientRectangle.Height);
            headerRectangle = new Rectangle(x, top,
                this.clientRectangle.Right - x, y - top);
            gridRectangle = new Rectangle(x, y,
                this.clientRectangle.Right - x, this.clientRectangle.Bottom - y);
        }

        /// <summary>
        /// Set control layout parameters.
        /// </summary>
        /// <param name="clientRect">Control client bounds.</param>
        /// <param name="startRowIndex">Start row index.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="cellWidth">Cell width.</param>
        public virtual void SetParameters(Rectangle clientRect,
            int startRowIndex, DateTime startDate, double cellWidth)
        {
            this.clientRectangle = clientRect;
            this.startRowIndex = startRowIndex;
            this.startDate = startDate;
            this.cellWidth = cellWidth;
            this.UpdateRect();
        }

        /// <summary>
        /// Get the row's height which index is given, if the given index is invalid,
        /// return the default row height.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        /// <returns>Row height.</returns>
        public int GetRowHeight(int rowIndex)
        {
            // Indexes outside the rows, above or below, use the default height, so the Y walks
            // below can pass the row list.
            if (rowIndex < 0 || rowIndex > this.timeline.Rows.Count - 1)
            {
                return this.timeline.TimelineStyle.DefaultRowHeight;
            }

            TimelineRow row = this.timeline.Rows[rowIndex];

            return (row.Visible ? row.Height : 0);
        }

        /// <summary>
        /// Convert client x to timeline grid.
        /// </summary>
        /// <param name="clientX">Client X.</param>
        /// <returns>Timeline grid X.</returns>
        public double GetGridXFromClient(int clientX)
        {
            // Grid X is measured in bottom-tier cells from the grid's left edge and can be
            // fractional or negative. Example: client 350, grid X 200, width 25 gives 6.
            return (clientX - this.gridRectangle.X) / this.cellWidth;
        }

        /// <summary>
        /// Convert client pixel position to grid row's index offset from start row.
        /// </summary>
        /// <param name="clientY">Client Y.</param>
        /// <returns>Row index offset from start row.</returns>
        public int GetGridYFromClient(int clientY)
        {
            // Result is a row offset from StartRowIndex; hidden rows still add one to the offset
            // while taking no height.
            int clientY2 = this.gridRectangle.Y;
            int gridY = 0;
            int rowIndex = this.StartRowIndex;

            if (clientY >= clientY2)
            {
                while (true)
                {
                    int rowHeight = this.GetRowHeight(rowIndex);
                    if (rowHeight > 0)
                    {
                        if (clientY2 + rowHeight > clientY)
                        {
                            return gridY;
                        }
                    }

                    clientY2 += rowHeight;
                    ++gridY;
                    ++rowIndex;
                }
            }
            else
            {
                // Above the grid the walk goes up from the row before StartRowIndex and gives
                // negative offsets.
                --rowIndex;
                --gridY;
                while (true)
                {
                    int rowHeight = this.GetRowHeight(rowIndex);
                    if (rowHeight > 0)
                    {
                        if (clientY2 - rowHeight <= clientY)
                        {
                            return gridY;
                        }
                    }

                    clientY2 -= rowHeight;
                    --gridY;
                    --rowIndex;
                }
            }
        }

        /// <summary>
        /// Convert timeline grid to date time.
        /// </summary>
        /// <param name="gridX">Timeline grid X.</param>
        /// <returns>Date time.</returns>
        public DateTime GetDateFromGrid(double gridX)
        {
            // Each grid unit is bottomTier.Count timescale units, so grid 2 with a tier count of 3
            // adds 6 units to startDate.
            return this.timeline.Calendar.AddTime(
                this.startDate, this.timeline.TimescaleUnit,
                gridX * this.bottomTier.Count);
        }

        /// <summary>
        /// Convert timeline grid to client.
        /// </summary>
        /// <param name="gridX">Timeline grid X.</param>
        /// <returns>Client X.</returns>
        public int GetClientXFromGrid(double gridX)
        {
            // The inner round to 10 decimals removes floating-point noise, so a value such as
            // 99.9999999999 gives 100 rather than a pixel off after the outer round.
            return (int)Math.Round(Math.Round(
                this.cellWidth * gridX + this.gridRectangle.X, 10));
        }

        /// <summary>
        /// Convert date time to client.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <returns>Client X.</returns>
        public int GetClientXFromDate(DateTime date)
        {
            return this.GetClientXFromGrid(this.GetGridXFromDate(date));
        }

        /// <summary>
        /// Convert row's offset index from start index to client.
        /// </summary>
        /// <param name="gridY">Row's offset index from start row.</param>
        /// <returns>Client Y.</returns>
        public int GetClientYFromGrid(double gridY)
        {
            int clientY = this.gridRectangle.Y;
            int index = this.StartRowIndex;
            int i = 0;
            // A fractional gridY places Y inside that row in proportion to its height. Example:
            // 2.5 with rows of 20 gives grid top plus 50.
            if (gridY >= 0)
            {
                while (true)
                {
                    int rowHeight = this.GetRowHeight(index);

                    if (i + 1 > gridY)
                    {
                        return clientY + (int)Math.Round((gridY - (int)gridY) * rowHeight);
                    }

                    ++i;
                    clientY += rowHeight;
                    ++index;
                }
            }

            //whether gridY is too small
            while (true)
            {
                int rowHeight = this.GetRowHeight(index - 1);

                // The row above spans i - 1 to i, so the walk stops in the row holding gridY.
                if (i - 1 <= gridY)
                {
                    return clientY - (int)Math.Round((i - gridY) * rowHeight);
                }

                --i;
                clientY -= rowHeight;
                --index;
            }
        }

        /// <summary>
        /// Convert date time to timeline grid.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <returns>Timeline grid X.</returns>
        public double GetGridXFromDate(DateTime date)
        {
            double diff;
            // Both branches make the same call.
            if (this.timeline.Calendar.IsStart(date, this.timeline.TimescaleUnit))
            {
                diff = this.timeline.Calendar.GetTimeBetween(
                    this.startDate, date, this.timeline.TimescaleUnit);
            }
            else
            {
                diff = this.timeline.Calendar.GetTimeBetween(
                    this.startDate, date, this.timeline.TimescaleUnit);
            }

            // Time units are divided by the tier count to give grid cells, the inverse of
            // GetDateFromGrid.
            return diff / this.bottomTier.Count;
        }
    }
}
