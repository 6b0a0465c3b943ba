/*
 * Prints a timeline chart as pages that show the row grid (sheet) on the left and the timeline on
 * its right. OnBeginPrint stores the print action and scale, calls the base, and then has
 * TryCreatePages build every page up front. TryCreatePages pads the project date range, asks
 * GetHorizPageCount how many horizontal slices are needed, and for each band of rows that fits
 * vertically adds one page per slice. OnPrintPage picks the stored page by the base's
 * CurrentPageIndex, draws the timeline and then the sheet, and reports whether pages remain. If
 * page creation fails, printing is cancelled.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids.Printing;
using Velrotor.Forms.Printing;
using Velrotor.PM.Model.Time;
using Velrotor.PM.Properties;

namespace Velrotor.PM.Controls.Timeline.Printing
{
	public class TimelinePrintDocument : ScaledPrintDocument
	{
		/// <summary>
		/// The minimum pixel gap kept between the printed range edges and the project start (left)
		/// or finish (right).
		/// </summary>
		private const int marginLeft = 10;

		private const int marginRight = 12;

		private TimelinePrintDocumentStyle style;

		private double timescaleSize;

		private GTimelineChart chart;

		private GTimeline timeline;

		private TimescaleTier bottomTier;

		/// <summary>
		/// Rebuilt on each successful OnBeginPrint. Row bands form the outer order and horizontal
		/// slices the inner one.
		/// </summary>
		private TimelinePrintPageCollection pages;

		/// <summary>
		/// Remembered so the timeline renderer can tell preview from real printing.
		/// </summary>
		private PrintAction printAction;

		private DGVPrintRenderer sheetRenderer;

		protected GTimelineChart Chart
		{
			get
			{
				return this.chart;
			}
		}

		public TimelinePrintDocumentStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		protected int TotalPages
		{
			get { return this.pages.Count; }
		}

		protected PrintAction PrintAction
		{
			get { return this.printAction; }
		}

		public TimelinePrintDocument(GTimelineChart chart)
		{
			this.chart = chart;
			this.timeline = chart.Timeline;
			this.bottomTier = this.timeline.BottomTier;

			// This is a virtual call from the constructor, so an override runs before any derived
			// constructor body and cannot rely on derived fields.
			this.sheetRenderer = CreateSheetRenderer();

			this.style = new TimelinePrintDocumentStyle();

			// Margins are in hundredths of an inch, so each side is half an inch.
			this.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);

			this.pages = new TimelinePrintPageCollection();
		}

		private int GetHorizPageCount(
			DateTime start,
			DateTime finish,
			Rectangle timelineRect,
			out double cellWidth,
			out int cellsPerPage)
		{
			// Counts bottom-tier cells: the time in timescale units, truncated to int, then
			// integer-divided by the tier count. For example, 30 units with a count of 7 gives 4
			// cells.
			int timeBetween = (int)this.timeline.Calendar.GetTimeBetween(start, finish, this.timeline.TimescaleUnit)
				/ this.timeline.BottomTier.Count;
			cellWidth = this.chart.Timeline.ColumnWidth;

			if (this.style.FitToPageWidth)
			{
				// Fit to width spreads the cells evenly. For example, 50 cells of width 20 on a
				// 300-wide area: 1000/300 rounds up to 4 pages, 13 cells per page, and each cell
				// becomes 300/13 ≈ 23.08 wide.
				double pages = Math.Ceiling(timeBetween * cellWidth / timelineRect.Width);
				cellsPerPage = (int)Math.Ceiling(timeBetween / pages);
				cellWidth = 1d * timelineRect.Width / cellsPerPage;
				return (int)pages;
			}
			// Without fitting, cells keep their on-screen width and any leftover space at the
			// right of each page stays empty, so the pages are counted in whole cells (at least
			// one a page).
			cellsPerPage = Math.Max(1, (int)(timelineRect.Width / cellWidth));
			// Example: a 300-wide area with 20-wide cells holds 15 cells, so 50 cells need 4
			// pages.
			return (int)Math.Ceiling(1d * timeBetween / cellsPerPage);
		}

		private bool TryCreatePages(out TimelinePrintPageCollection result)
		{
			result = new TimelinePrintPageCollection();

			// An empty chart returns false, and OnBeginPrint then cancels without a message.
			if (this.chart.LastNonEmptyRowIndex < 0)
			{
				// Nothing to print
				return false;
			}

			int rowCount;
			// Only the first band is measured here, to size the timeline area used for the page
			// count.
			Rectangle sheetRect = GetSheetRectangle(0, out rowCount);
			Rectangle timelineRect = GetTimelineRect(sheetRect);

			DateTime start = this.timeline.Calendar.GetStart(this.timeline.ProjectStart, this.bottomTier.Unit, this.bottomTier.Count);
			int leftX = this.timeline.TimelineMath.GetClientXFromDate(start);
			int rightX = this.timeline.TimelineMath.GetClientXFromDate(this.timeline.ProjectStart);

			// If the project start lies less than 10 pixels right of the range start on screen,
			// the range steps back one more tier period. For example, 104 - 100 = 4 triggers the
			// step.
			if (rightX - leftX < marginLeft)
			{
				start = this.timeline.Calendar.AddTime(start, bottomTier.Unit, -bottomTier.Count);
			}

			// The finish is one tier period after Calendar.GetStart for ProjectFinish, and it is
			// extended once more if the gap is under 12 pixels.
			DateTime finish = this.timeline.Calendar.AddTime(
				this.timeline.Calendar.GetStart(this.timeline.ProjectFinish, bottomTier.Unit, bottomTier.Count), bottomTier.Unit, bottomTier.Count);

			leftX = this.timeline.TimelineMath.GetClientXFromDate(this.timeline.ProjectFinish);
			rightX = this.timeline.TimelineMath.GetClientXFromDate(finish);
			if (rightX - leftX < marginRight)
			{
				finish = this.timeline.Calendar.AddTime(finish, bottomTier.Unit, bottomTier.Count);
			}

			// When this returns false while rows exist, OnBeginPrint shows the failure message.
			if (timelineRect.Width < 100)
			{
				// The page is too small
				return false;
			}

			double cellWidth;
			int cellsPerPage;
			int numPgWidth = GetHorizPageCount(start, finish, timelineRect, out cellWidth, out cellsPerPage);

			int i = 0;
			// Each band starts at row i, and GetSheetRectangle reports how many rows fit from
			// there; i advances by that count.
			while (i <= this.chart.LastNonEmptyRowIndex)
			{
				sheetRect = GetSheetRectangle(i, out rowCount);

				DateTime ptStart = start;
				for (int j = 1; j <= numPgWidth; j++)
				{
					TimelinePrintPage page = CreatePage(result.Count, i, ptStart, cellWidth);
					result.Add(page);

					// Each slice starts cellsPerPage tier steps later. For example, 13 cells of 7
					// days each puts the next slice 91 days later.
					ptStart = this.timeline.Calendar.AddTime(ptStart, bottomTier.Unit, cellsPerPage * bottomTier.Count);
				}
				i += rowCount;
			}
			return true;
		}

		private TimelinePrintPage CreatePage(int pageIndex, int startRowIndex, DateTime start, double cellWidth)
		{
			int rowCount;
			// Each page measures its own band, so its row count and rectangles match its start
			// row.
			Rectangle sheetRect = this.GetSheetRectangle(startRowIndex, out rowCount);

			Rectangle rTimeline = this.GetTimelineRect(sheetRect);

			return new TimelinePrintPage(pageIndex, startRowIndex, start, cellWidth, rowCount, rTimeline, sheetRect);
		}

		private Rectangle GetTimelineRect(Rectangle sheetRect)
		{
			// The timeline takes the full width of the scaled body left of over by the sheet, at
			// the sheet's height.
			return new Rectangle(sheetRect.Right, sheetRect.Y,
				this.ScaledBodyBounds.Width - sheetRect.Width, sheetRect.Height);
		}

		private Rectangle GetSheetRectangle(int rowIndex, out int rowCount)
		{
			// The sheet width depends on PrintAllSheetColumns; the height and rowCount depend on
			// the rows that fit from rowIndex.
			Size size = this.sheetRenderer.MeasureSheetRectangle(this.ScaledBodyBounds,
				rowIndex, this.style.PrintAllSheetColumns, true, out rowCount);
			Rectangle bounds = this.ScaledBodyBounds;

			return new Rectangle(bounds.X, this.ScaledBodyBounds.Y, size.Width, size.Height);
		}

		protected virtual DGVPrintRenderer CreateSheetRenderer()
		{
			return new DGVPrintRenderer(this.chart.Sheet);
		}

		// PrintDocument events

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			this.printAction = e.PrintAction;

			// The scale is set before the base call and before the pages are measured through
			// ScaledBodyBounds.
			base.Scale = this.style.Scale;
			this.timescaleSize = this.chart.Timeline.TimescaleSize;
			base.OnBeginPrint(e);

			TimelinePrintPageCollection pgs;
			if (TryCreatePages(out pgs))
			{
				// Pages are replaced only on success; a failure leaves the old collection but
				// cancels printing.
				pages = pgs;
				return;
			}

			// The message appears only when there are rows to print, so an empty chart cancels
			// silently.
			if (this.chart.LastNonEmptyRowIndex >= 0)
			{
				MessageBox.Show(Resources.Text_FailedToCreatePages, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			e.Cancel = true;
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			// The index is read before base.OnPrintPage, and this captured value both selects the
			// page and decides HasMorePages.
			int pageIndex = this.CurrentPageIndex;

			base.OnPrintPage(e);
			TimelinePrintPage page = this.pages[pageIndex];
			this.OnPrintTimeline(new TimelinePrintPageEventArgs(e.Graphics, page));
			this.OnPrintSheet(new TimelinePrintPageEventArgs(e.Graphics, page));

			// With 8 pages, index 7 gives false, which ends the job.
			e.HasMorePages = pageIndex < this.pages.Count - 1;
		}

		protected virtual void OnPrintSheet(TimelinePrintPageEventArgs e)
		{
			this.sheetRenderer.Draw(e.Graphics, e.Page.SheetRectangle, e.Page.StartRowIndex,
				e.Page.RowCount, this.style.PrintAllSheetColumns, this.style.SheetStyle);
		}

		protected virtual void OnPrintTimeline(TimelinePrintPageEventArgs e)
		{
			// The renderer gets the page rectangle twice, and Preview or Print is chosen from the
			// stored print action.
			this.chart.Timeline.Renderer.Draw(e.Graphics,
				e.Page.TimelineRectangle, e.Page.TimelineRectangle, e.Page.StartRowIndex,
				e.Page.StartDate, e.Page.CellWidth, this.style.TimelineStyle,
				this.printAction == PrintAction.PrintToPreview ? RendererAction.Preview : RendererAction.Print);
		}
	}
}
