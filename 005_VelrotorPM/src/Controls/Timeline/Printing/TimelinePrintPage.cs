using System;
using System.Drawing;

namespace Velrotor.PM.Controls.Timeline.Printing
{
	/// <summary>
	/// One printed page: a band of sheet rows and the stretch of time printed beside them.
	/// </summary>
	public class TimelinePrintPage
	{
		private int pageIndex;
		private int startRowIndex;
		private DateTime startDate;
		private double cellWidth;
		private int rowCount;
		private Rectangle timelineRectangle;
		private Rectangle sheetRectangle;

		public TimelinePrintPage(int pageIndex, int startRowIndex, DateTime startDate, double cellWidth,
			int rowCount, Rectangle timelineRectangle, Rectangle sheetRectangle)
		{
			this.pageIndex = pageIndex;
			this.startRowIndex = startRowIndex;
			this.startDate = startDate;
			this.cellWidth = cellWidth;
			this.rowCount = rowCount;
			this.timelineRectangle = timelineRectangle;
			this.sheetRectangle = sheetRectangle;
		}

		public int PageIndex
		{
			get { return this.pageIndex; }
		}

		public int StartRowIndex
		{
			get { return this.startRowIndex; }
		}

		public DateTime StartDate
		{
			get { return this.startDate; }
		}

		public double CellWidth
		{
			get { return this.cellWidth; }
		}

		public int RowCount
		{
			get { return this.rowCount; }
		}

		public Rectangle TimelineRectangle
		{
			get { return this.timelineRectangle; }
		}

		public Rectangle SheetRectangle
		{
			get { return this.sheetRectangle; }
		}
	}
}
