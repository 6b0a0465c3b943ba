/*
 * Draws a one-month calendar: a title row with the month name, a header row of weekday names, and
 * a 6×7 grid of day cells. Each day cell is coloured by a working time looked up from per-date
 * overrides, then per-weekday overrides, then weekday defaults. The vertical scrollbar moves the
 * displayed month between two fixed bounds. A click selects either one date or one weekday column,
 * through a cancellable changing event followed by a changed event. Hit-testing and painting share
 * the cell geometry derived from editorStyle. Dictionary edits, focus changes and scrolling all
 * invalidate, so OnPaint redraws the title, the table and then the selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Velrotor.Collections;
using Velrotor.Forms;

namespace Velrotor.PM.Controls
{
	public class GWorkingTimeEditor : Control
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Lowest-priority source for GetWorkingTime, which reads it last without a key check; the
		/// constructor gives it an entry for every day of the week.
		/// </summary>
		private WorkingTimeDayOfWeekDictionary defaultDaysOfWeek;
		/// <summary>
		/// Weekday overrides, consulted after per-date entries and before the defaults; a weekday
		/// with an entry is drawn with the edited font in the header row.
		/// </summary>
		private WorkingTimeDayOfWeekDictionary editedDaysOfWeek;
		/// <summary>
		/// Per-date overrides with the highest priority; a day cell whose date is a key is drawn
		/// with the edited font.
		/// </summary>
		private WorkingTimeDateDictionary editedDays;
		private VScrollBar verticalScrollBar;
		/// <summary>
		/// Month shown at scrollbar value zero; the scroll handler adds the scroll value in months
		/// to it, and with maximumScrollableMonth it fixes the scroll range.
		/// </summary>
		private DateTime minimumScrollableMonth;
		private DateTime maximumScrollableMonth;
		/// <summary>
		/// Selected dates; while the control has focus, the first element is drawn as a focus ring
		/// instead of a filled cell.
		/// </summary>
		private DateTime[] selectedDays;
		/// <summary>
		/// Selected weekday columns; OnMouseDown leaves either this array or selectedDays empty, so
		/// only one kind of selection exists at a time.
		/// </summary>
		private DayOfWeek[] selectedDaysOfWeek;
		private WorkingTimeEditorStyle editorStyle;
		/// <summary>
		/// Always the first day of a month, because both assignments (constructor and scroll
		/// handler) produce day 1.
		/// </summary>
		private DateTime currentMonth;
		private DayOfWeek firstDayOfWeek;
		/// <summary>
		/// Set on the first OnResize so that the scrollbar range and position are computed only
		/// once.
		/// </summary>
		private bool scrollbarsInitiated;
		private bool multiSelect;
		/// <summary>
		/// Raised before a click replaces the selection; a handler that sets Cancel keeps the old
		/// selection and suppresses SelectionChanged.
		/// </summary>
		public event WorkingTimeSelectionEventHandler SelectionChanging;
		public event EventHandler SelectionChanged;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public GWorkingTimeEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialise DoubleBuffering
			DoubleBuffered = true;

			// Initialise Dictionaries.
			defaultDaysOfWeek = new WorkingTimeDayOfWeekDictionary();
			// Each dictionary's change event only invalidates, so edits made through the public
			// properties repaint the grid at once.
			defaultDaysOfWeek.ItemChanged += new EventHandler<DictionaryChangeEventArgs>(defaultDaysOfWeek_ItemChanged);
			editedDaysOfWeek = new WorkingTimeDayOfWeekDictionary();
			editedDaysOfWeek.ItemChanged += new EventHandler<DictionaryChangeEventArgs>(editedDaysOfWeek_ItemChanged);
			editedDays = new WorkingTimeDateDictionary();
			editedDays.ItemChanged += new EventHandler<DictionaryChangeEventArgs>(editedDays_ItemChanged);

			// Initialise scrollbar.
			verticalScrollBar = new VScrollBar();
			// OnResize keeps this child pinned to the right edge, and DisplayRectangle subtracts
			// its width from the painting area.
			this.Controls.Add(verticalScrollBar);
			verticalScrollBar.Parent = this;
			verticalScrollBar.Scroll += new ScrollEventHandler(verticalScrollBar_Scroll);

			// Bounds used by UpdateScrollbar to size the scroll range and by the scroll handler as
			// the month at value zero.
			minimumScrollableMonth = new DateTime(2000, 1, 1);
			maximumScrollableMonth = new DateTime(2049, 12, 31);

			// Initialise standard working time
			defaultDaysOfWeek[DayOfWeek.Monday] = WorkingTimeType.DefaultWorkingTime;
			defaultDaysOfWeek[DayOfWeek.Tuesday] = WorkingTimeType.DefaultWorkingTime;
			defaultDaysOfWeek[DayOfWeek.Wednesday] = WorkingTimeType.DefaultWorkingTime;
			defaultDaysOfWeek[DayOfWeek.Thursday] = WorkingTimeType.DefaultWorkingTime;
			defaultDaysOfWeek[DayOfWeek.Friday] = WorkingTimeType.DefaultWorkingTime;
			defaultDaysOfWeek[DayOfWeek.Saturday] = WorkingTimeType.NonworkingTime;
			defaultDaysOfWeek[DayOfWeek.Sunday] = WorkingTimeType.NonworkingTime;

			multiSelect = false;
			firstDayOfWeek = DayOfWeek.Monday;
			this.editorStyle = new WorkingTimeEditorStyle();
			// Must be set before Size below: changing Size raises OnResize, and its first call
			// positions the scrollbar from currentMonth.
			this.currentMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			this.Size = new Size(200, 195);
			// Starts with today selected, with no time part, matching the midnight values
			// GetFocusedDate produces.
			this.selectedDays = new DateTime[] { DateTime.Now.Date };
			this.selectedDaysOfWeek = new DayOfWeek[0];
		}

		#region Public properties

		/// <summary>
		/// Default working times for the days of week.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WorkingTimeDayOfWeekDictionary DefaultDaysOfWeek
		{
			get { return defaultDaysOfWeek; }
		}

		/// <summary>
		/// Editod working times for the days of week.
		/// They have priority before default days of week
		/// but they have less priority than edited days.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WorkingTimeDayOfWeekDictionary EditedDaysOfWeek
		{
			get { return editedDaysOfWeek; }
		}

		/// <summary>
		/// Gets edited working times for any dates (non-recurring working times).
		/// These days have highest priority in control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WorkingTimeDateDictionary EditedDays
		{
			get { return editedDays; }
		}

		/// <summary>
		/// Gets viewable rectangle of control ignoring the scrollbar.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			// Painting width without the scrollbar; OnPaint compares the clip rectangle with it to
			// skip repaints that touch only the scrollbar.
			get { return new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - this.verticalScrollBar.Width, ClientRectangle.Height); }
		}

		/// <summary>
		/// Gets or sets whether is possible to select more than one day at one time.
		/// </summary>
		/// <remarks>Currently is not implemented.</remarks>
		[Browsable(true)]
		public bool MultiSelect
		{
			get { return this.multiSelect; }
			set
			{
				if (value)
					throw new NotImplementedException();

				this.multiSelect = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets what is the first day of week to show of left side of control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DayOfWeek FirstDayOfWeek
		{
			get { return this.firstDayOfWeek; }
			set
			{
				// Repaints only on a real change; grid start, header order and selection strips
				// all depend on this value through GetFirstCellDate.
				if (this.firstDayOfWeek != value)
				{
					this.firstDayOfWeek = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets behavior and look of control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WorkingTimeEditorStyle EditorStyle
		{
			get { return this.editorStyle; }
			set { this.editorStyle = value; this.Invalidate(); }
		}

		/// <summary>
		/// Gets the currently selected days.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime[] SelectedDays
		{
			get { return selectedDays; }
		}

		/// <summary>
		/// Gets the currently selected days of week.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DayOfWeek[] SelectedDaysOfWeek
		{
			get { return selectedDaysOfWeek; }
		}
		#endregion

		#region Private methods
		private string GetMonthLabel(DateTime month)
		{
			// Uses the current culture; the first letter is upper-cased so month names that a
			// culture writes in lower case still start with a capital.
			string label = month.ToString("MMMM yyyy");
			return label.Substring(0, 1).ToUpper() + label.Substring(1);
		}

		private int GetTableWidth()
		{
			// Seven cells, six gaps and two borders; with Border 1, CellWidth 24 and CellSpacing 2
			// this gives 2 + 168 + 12 = 182.
			return this.editorStyle.Border * 2
				+ 7 * this.editorStyle.CellWidth
				+ 6 * this.editorStyle.CellSpacing;
		}

		private int GetTableHeight()
		{
			// Covers everything below the title: two borders, the header row, six day rows, and
			// six gaps, one above each day row.
			return this.editorStyle.Border * 2
				+ this.editorStyle.DayOfWeekStyle.Height
				+ 6 * this.editorStyle.CellHeight
				+ 6 * this.editorStyle.CellSpacing;
		}

		private DateTime GetFirstCellDate()
		{
			// Walks back from the 1st to the nearest firstDayOfWeek, at most six steps; if a month
			// starts on Wednesday and weeks start on Monday, the grid begins two days earlier. If
			// the 1st already matches, it is returned unchanged.
			DateTime date = this.currentMonth;
			while (date.DayOfWeek != this.firstDayOfWeek)
				date = date.AddDays(-1);
			return date;
		}

		private bool GetFocusedDate(Point clientPoint, out DateTime focusedDate)
		{
			focusedDate = DateTime.MinValue;

			// Mouse is above.
			if (clientPoint.Y < (this.editorStyle.MonthStyle.Height + this.editorStyle.Border + this.editorStyle.DayOfWeekStyle.Height))
				return false;

			// Column and row
			int column = (clientPoint.X - this.editorStyle.Border) / (this.editorStyle.CellWidth + this.editorStyle.CellSpacing);
			// Integer division by the cell pitch assigns each gap to the cell on its left; with
			// Border 1, CellWidth 24 and CellSpacing 2, X = 53 gives 52 / 26 = 2, the third
			// column. Points right of the seventh column are rejected.
			if (column > 6)
				return false;
			// Measured from the top of the first day row with the same kind of pitch; anything
			// below the sixth row is rejected.
			int row = (clientPoint.Y - this.editorStyle.Border - this.editorStyle.MonthStyle.Height - this.editorStyle.CellSpacing - this.editorStyle.DayOfWeekStyle.Height) / (editorStyle.CellHeight + this.editorStyle.CellSpacing);
			if (row > 5)
				return false;

			// Result
			DateTime startDate = this.GetFirstCellDate();
			// The cell index 7 * row + column counts days from the grid's first cell, so row 1,
			// column 2 is nine days after it.
			DateTime result = startDate.AddDays(7 * row + column);

			// Leading and trailing cells that belong to neighbouring months cannot be selected.
			if (result.Month != this.currentMonth.Month)
				return false;

			focusedDate = result;
			return true;
		}

		private bool GetFocusedDayOfWeek(Point clientPoint, out DayOfWeek focusedDayOfWeek)
		{
			// The accepted Y band runs from the bottom of the title to the bottom of the header
			// row. It shares its last pixel with GetFocusedDate's lower bound, and OnMouseDown
			// asks GetFocusedDate first, so a day cell wins there. The Monday written here means
			// nothing when false is returned.
			focusedDayOfWeek = DayOfWeek.Monday;

			// Mouse is above.
			if (clientPoint.Y < this.editorStyle.MonthStyle.Height)
				return false;

			// Mouse is bellow (no day of week is there).
			if (clientPoint.Y > (this.editorStyle.MonthStyle.Height + this.editorStyle.Border + this.editorStyle.DayOfWeekStyle.Height))
				return false;

			// Column and row
			int column = (clientPoint.X - this.editorStyle.Border) / (this.editorStyle.CellWidth + this.editorStyle.CellSpacing);
			if (column > 6)
				return false;

			// Result
			DateTime startDate = this.GetFirstCellDate();
			// The weekday is taken from the column's first-row date, so it follows firstDayOfWeek
			// rather than a fixed column order.
			DateTime result = startDate.AddDays(column);
			focusedDayOfWeek = result.DayOfWeek;
			return true;
		}

		private Rectangle GetGridCellRectangle(DateTime date)
		{
			DateTime startDate = GetFirstCellDate();

			TimeSpan difference = date - startDate;
			// The offset from the grid start is split into row and column; nine days gives column
			// 9 % 7 = 2, row 9 / 7 = 1. The cast truncates, so a time of day does not move the
			// cell.
			int totalDays = (int)difference.TotalDays;

			int column = totalDays % 7;
			int row = totalDays / 7;

			int x = this.editorStyle.Border + column * (this.editorStyle.CellWidth + this.editorStyle.CellSpacing);
			// Y skips the title, the top border, the header row and the gap above the first row;
			// GetFocusedDate and PaintRows use the same offsets.
			int y = this.editorStyle.MonthStyle.Height + this.editorStyle.Border + editorStyle.DayOfWeekStyle.Height + this.editorStyle.CellSpacing + row * (this.editorStyle.CellHeight + this.editorStyle.CellSpacing);

			return new Rectangle(x, y, editorStyle.CellWidth, editorStyle.CellHeight);
		}

		private int GetMonthsBetween(DateTime startDate, DateTime endDate)
		{
			int i;
			// Steps forward one month at a time until startDate plus i months is no longer before
			// endDate, then steps back once if it went past. For the constructor's range the loop
			// stops at 600, which lies beyond the last day, so 599 is returned; an exact match
			// such as two first-of-month values keeps i.
			for (i = 0; startDate.AddMonths(i) < endDate; i++)
			{ }

			if (startDate.AddMonths(i) > endDate)
				i--;

			return i;
		}

		private bool IsDaySelected(DateTime day)
		{
			// Compares date parts only, so a time on either value does not matter.
			foreach (DateTime d in selectedDays)
				if (d.Date == day.Date)
					return true;

			return false;
		}

		private bool IsDayOfWeekSelected(DayOfWeek dayOfWeek)
		{
			foreach (DayOfWeek dow in selectedDaysOfWeek)
				if (dow == dayOfWeek)
					return true;

			return false;
		}

		/// <summary>
		/// Sets parameters of vertical scrollbar.
		/// </summary>
		private void UpdateScrollbar()
		{
			this.verticalScrollBar.Minimum = 0;

			int monthsBetween = this.GetMonthsBetween(minimumScrollableMonth, maximumScrollableMonth);

			// WinForms limits the user-reachable value to Maximum - LargeChange + 1, so adding 11
			// with a LargeChange of 12 lets the value reach exactly monthsBetween; for 599 months,
			// Maximum is 610.
			this.verticalScrollBar.Maximum = monthsBetween + 11;
			this.verticalScrollBar.SmallChange = 1;
			this.verticalScrollBar.LargeChange = 12;
			// The scroll position is currentMonth expressed as whole months after the minimum
			// month.
			this.verticalScrollBar.Value = this.GetMonthsBetween(minimumScrollableMonth, currentMonth);
		}
		#endregion

		#region Paint methods

		private void PaintMonthLine(PaintEventArgs pe)
		{
			Rectangle displayRect = DisplayRectangle;
			// The title spans the whole width left of the scrollbar and never uses the edited
			// font.
			Rectangle cellRect = new Rectangle(0, 0, displayRect.Width, editorStyle.MonthStyle.Height);
			this.PaintCell(pe, cellRect, editorStyle.MonthStyle, this.GetMonthLabel(this.currentMonth), false);
		}

		/// <summary>
		/// Paints whole table from second line to bottom (column names and days of xmouth).
		/// </summary>
		/// <param name="pe"></param>
		private void PaintTable(PaintEventArgs pe)
		{
			// Headers and vertical gap strips are drawn first, then day cells and horizontal gaps,
			// then the border last so that no cell covers it.
			this.PaintColumns(pe);
			this.PaintRows(pe);
			this.PaintTableBorder(pe);
		}

		private void PaintTableBorder(PaintEventArgs pe)
		{
			if (this.editorStyle.Border > 0)
			{
				Rectangle rect = new Rectangle(0, this.editorStyle.MonthStyle.Height, this.GetTableWidth() - editorStyle.Border, this.GetTableHeight() - editorStyle.Border);

				using (Pen pen = new Pen(this.editorStyle.BorderColor))
				{
					pe.Graphics.DrawRectangle(pen, rect);
				}
			}
		}

		/// <summary>
		/// Paints colums of names of week days. It uses default right-to-side order.
		/// Respects first day of week.
		/// </summary>
		/// <param name="pe">Graphics context.</param>
		private void PaintColumns(PaintEventArgs pe)
		{
			// x tracks where each vertical gap strip begins, while header cells get their position
			// from GetColumnCellRectangle; both advance by one cell pitch per column.
			int x = editorStyle.Border;
			DateTime date = this.GetFirstCellDate();

			for (int i = 0; i < 7; i++)
			{
				var rect = GetColumnCellRectangle(date.DayOfWeek);
				bool isDayEdited = this.editedDaysOfWeek.ContainsKey(date.DayOfWeek);

				this.PaintCell(pe, rect, editorStyle.DayOfWeekStyle, GetShortDayName(date.DayOfWeek), isDayEdited);
				// A gap strip follows every column except the last; it runs the full table height,
				// so vertical gaps between day cells also show BackColor.
				if (i < 6)
				{
					rect = new Rectangle(x + editorStyle.CellWidth, editorStyle.MonthStyle.Height, editorStyle.CellSpacing, GetTableHeight());
					pe.Graphics.FillRectangle(editorStyle.BackColor, rect);
				}
				x += editorStyle.CellWidth + editorStyle.CellSpacing;
				date = date.AddDays(1);
			}
		}

		private string GetShortDayName(DayOfWeek day)
		{
			// ShortestDayNames is indexed with Sunday as 0, the same numbering as DayOfWeek, so
			// the cast picks the right name for any column order. The length check covers
			// one-character names.
			string name = DateTimeFormatInfo.CurrentInfo.ShortestDayNames[(int)day];
			return name.Substring(0, 1).ToUpper() + (name.Length > 1 ? name.Substring(1) : "");
		}

		/// <summary>
		/// Rectangle of cell in cell row with day of week names.
		/// </summary>
		/// <param name="dayOfWeek"></param>
		/// <returns></returns>
		private Rectangle GetColumnCellRectangle(DayOfWeek dayOfWeek)
		{
			// x coordinate is zero plus border plus spacing for all previous days.
			int x = editorStyle.Border;
			DateTime date = this.GetFirstCellDate();
			// Steps right one pitch per day from the grid start; with a Monday start, Wednesday
			// sits two pitches right of the border.
			while (date.DayOfWeek != dayOfWeek)
			{
				x += (editorStyle.CellWidth + editorStyle.CellSpacing);
				date = date.AddDays(1);
			}

			return new Rectangle(x, editorStyle.MonthStyle.Height + editorStyle.Border, editorStyle.CellWidth, editorStyle.DayOfWeekStyle.Height);
		}

		/// <summary>
		/// Paints grid of days.
		/// </summary>
		/// <param name="pe"></param>
		private void PaintRows(PaintEventArgs pe)
		{
			int x = this.editorStyle.Border;
			// x is the horizontal start of a row and y the vertical position of the current row.
			int y = this.editorStyle.MonthStyle.Height + this.editorStyle.Border + this.editorStyle.DayOfWeekStyle.Height + this.editorStyle.CellSpacing;
			DateTime date = this.GetFirstCellDate();

			// Six rows always suffice: a 31-day month starting in the last column uses row 0 for
			// the 1st and rows 1 to 5 for the other 30 days.
			for (int row = 0; row < 6; row++)
			{

				for (int column = 0; column < 7; column++)
				{
					Rectangle rect = this.GetGridCellRectangle(date);

					// Cells from neighbouring months get NextMonthStyle and no number.
					if (date.Month != this.currentMonth.Month)
					{
						this.PaintCell(pe, rect, editorStyle.NextMonthStyle, "", false);
					}
					else
					{
						WorkingTimeEditorStyle.CellStyle style;
						WorkingTimeType wt = GetWorkingTime(date);

						// Any working time other than nonworking or default uses the nondefault
						// style.
						if (wt == WorkingTimeType.NonworkingTime)
							style = editorStyle.NonworkingTimeStyle;
						else if (wt == WorkingTimeType.DefaultWorkingTime)
							style = editorStyle.DefaultWorkingTimeStyle;
						else
							style = editorStyle.NondefaultWorkingTimeStyle;

						// The edited font marks per-date overrides only; a weekday override
						// changes the colour but not the font of day cells.
						bool isEdited = editedDays.ContainsKey(date);

						// "%d" yields the day number without a leading zero; the % makes "d" a
						// custom specifier instead of the short-date pattern.
						this.PaintCell(pe, rect, style, date.ToString("%d"), isEdited);
					}

					date = date.AddDays(1);
				}

				// Last of row.
				Rectangle filler = new Rectangle(x, y - editorStyle.CellSpacing, GetTableWidth() - editorStyle.Border * 2, editorStyle.CellSpacing);
				// Fills the spacing strip above the current row, between the borders, with
				// BackColor.
				pe.Graphics.FillRectangle(editorStyle.BackColor, filler);

				y += (editorStyle.CellHeight + editorStyle.CellSpacing);
			}
		}

		/// <summary>
		/// Draws cell with text under border.
		/// </summary>
		/// <param name="pe">Graphics context.</param>
		/// <param name="cellRect">Size of cell.</param>
		/// <param name="cellStyle">Compound style of cell.</param>
		/// <param name="cellText">Text to show in cell, can be empty.</param>
		/// <param name="isEdited">Specifies whether text should be shown in italic.</param>
		private void PaintCell(PaintEventArgs pe, Rectangle cellRect, WorkingTimeEditorStyle.CellStyle cellStyle, string cellText, bool isEdited)
		{
			// The background is filled first; the text uses the same rectangle as the cell.
			pe.Graphics.FillRectangle(cellStyle.BackColor, cellRect);
			Rectangle textRect = cellRect;

			if (cellStyle.BorderStyle != Border3DStyle.Flat)
			{
				Rectangle border = cellRect;
				// The border is enlarged by one pixel in width and height before drawing; Flat
				// cells get no border at all.
				border.Width += 1;
				border.Height += 1;
				ControlPaint.DrawBorder3D(pe.Graphics, border, cellStyle.BorderStyle);
			}

			// Paint caption text.
			if (cellText != null && cellText.ToString() != string.Empty)
			{
				// The edited font is chosen by isEdited; the style's Align value is converted to
				// TextRenderer flags.
				TextRenderer.DrawText(
					pe.Graphics, cellText, isEdited ? cellStyle.EditedFont : cellStyle.DefaultFont,
					textRect, cellStyle.ForeColor,
					TextDraw.GetTextFormatFlagsForAlignmentGDI(cellStyle.Align));
			}
		}

		private void PaintSelection(PaintEventArgs pe)
		{
			// Day and weekday selections are painted independently; OnMouseDown keeps one of them
			// empty.
			if (selectedDays != null && selectedDays.Length > 0)
				PaintDaySelection(pe);
			if (selectedDaysOfWeek != null && selectedDaysOfWeek.Length > 0)
				PaintDayOfWeekSelection(pe);
		}

		private void PaintDaySelection(PaintEventArgs pe)
		{
			var selectionStyle = this.editorStyle.SelectionStyle;
			Rectangle rect;
			Region region;
			bool isEdited;

			foreach (DateTime d in selectedDays)
			{
				rect = this.GetGridCellRectangle(d);

				// Cell itself.
				if (d == selectedDays[0] && this.Focused == true)
				{
					// When focused, the first selected day gets only a two-pixel ring: the cell
					// region XORed with the cell shrunk by 2 on each side, so the normal cell
					// painting stays visible inside.
					using (region = new Region(rect))
					{
						region.Xor(Rectangle.Inflate(rect, -2, -2));
						pe.Graphics.FillRegion(selectionStyle.BackColor, region);
					}
				}
				else
				{
					isEdited = editedDays.ContainsKey(d);
					// Every other selected day is repainted completely in the selection style.
					PaintCell(pe, rect, selectionStyle, d.ToString("%d"), isEdited);
				}

				// Lines between unselected cells.
				if (editorStyle.CellSpacing > 0)
				{
					// The gap to the right is filled only when the next day is also selected and
					// stays in the same row; a next day on firstDayOfWeek starts a new row. The
					// strip extends one spacing above and below the cell to close the corners.
					DateTime nextDay = d.AddDays(1);
					if (this.IsDaySelected(nextDay) && nextDay.DayOfWeek != this.firstDayOfWeek)
					{
						Rectangle lineHorizontal = new Rectangle(rect.Right, rect.Y - editorStyle.CellSpacing, editorStyle.CellSpacing, rect.Height + 2 * editorStyle.CellSpacing);
						using (SolidBrush brush = new SolidBrush(selectionStyle.ForeColor))
						{
							pe.Graphics.FillRectangle(brush, lineHorizontal);
						}
					}

					// The gap below is filled when the day one row down, seven days later, is also
					// selected.
					DateTime nextRow = d.AddDays(7);
					if (this.IsDaySelected(nextRow))
					{
						Rectangle lineVertical = new Rectangle(rect.X - editorStyle.CellSpacing, rect.Bottom, rect.Width + 2 * editorStyle.CellSpacing, editorStyle.CellSpacing);
						using (SolidBrush brush = new SolidBrush(selectionStyle.ForeColor))
						{
							pe.Graphics.FillRectangle(brush, lineVertical);
						}
					}
				}
			}
		}

		private void PaintDayOfWeekSelection(PaintEventArgs pe)
		{
			DateTime date = this.GetFirstCellDate();
			var selectionStyle = this.editorStyle.SelectionStyle;
			Rectangle rect;
			Region region;
			Rectangle line;
			string label;
			bool isEdited;

			foreach (DayOfWeek dow in selectedDaysOfWeek)
			{
				// Finds the column's date in the first grid row; the column is then walked down in
				// steps of seven days.
				date = this.GetFirstCellDate();
				while (date.DayOfWeek != dow)
					date = date.AddDays(1);

				// In this and next cycle there will be drawn column headers and cells with date numbers that are in column of this day of week.
				// Column header.
				rect = this.GetColumnCellRectangle(dow);

				// The first selected weekday's header gets the two-pixel focus ring while the
				// control is focused, as with days.
				if (dow == selectedDaysOfWeek[0] && this.Focused == true)
				{
					using (region = new Region(rect))
					{
						region.Xor(Rectangle.Inflate(rect, -2, -2));
						pe.Graphics.FillRegion(selectionStyle.BackColor, region);
					}
				}
				else
				{
					// The header uses the edited font when that weekday has an override.
					isEdited = editedDaysOfWeek.ContainsKey(date.DayOfWeek);
					this.PaintCell(pe, rect, selectionStyle, GetShortDayName(dow), isEdited);
				}

				// Line between unselected column headers and this day.
				if (editorStyle.CellSpacing > 0)
				{
					// When the next weekday is also selected, a vertical strip fills the gap to
					// the right through the header and all six rows with their gaps.
					if (IsDayOfWeekSelected(date.AddDays(1).DayOfWeek))
					{
						line = new Rectangle(rect.Right, rect.Y, editorStyle.CellSpacing, rect.Height + 6 * (editorStyle.CellSpacing + editorStyle.CellHeight));
						using (SolidBrush brush = new SolidBrush(selectionStyle.ForeColor))
						{
							pe.Graphics.FillRectangle(brush, line);
						}
					}
				}

				// Cells and borders.
				for (int i = 0; i < 6; i++)
				{
					// Cells of the column that belong to other months are painted in the selection
					// style without a number.
					if (date.Month == this.currentMonth.Month)
						label = date.ToString("%d");
					else
						label = "";

					rect = GetGridCellRectangle(date);
					isEdited = editedDays.ContainsKey(date);
					PaintCell(pe, rect, selectionStyle, label, isEdited);

					// Line between unselected cells under this cell.
					if (i < 5)
					{
						// Fills the gaps between the column's six cells, five in all, so the
						// column reads as one block.
						if (editorStyle.CellSpacing > 0)
						{
							line = new Rectangle(rect.X - editorStyle.CellSpacing, rect.Bottom, rect.Width + 2 * editorStyle.CellSpacing, editorStyle.CellSpacing);
							using (SolidBrush brush = new SolidBrush(selectionStyle.ForeColor))
							{
								pe.Graphics.FillRectangle(brush, line);
							}
						}
					}
					date = date.AddDays(7);
				}
			}
		}
		#endregion

		#region Overriden event methods

		/// <summary>
		/// OnPaint override.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			// Stops when the invalid area lies entirely outside the painting area, such as on the
			// scrollbar.
			Rectangle intersection = Rectangle.Intersect(pe.ClipRectangle, DisplayRectangle);
			if (intersection.Width == 0 && intersection.Height == 0)
				return;

			// The selection is painted last so that it covers the grid cells beneath it.
			this.PaintMonthLine(pe);
			this.PaintTable(pe);
			this.PaintSelection(pe);
		}

		/// <summary>
		/// OnResize override.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Keeps the scrollbar at the right edge, spanning the full height.
			verticalScrollBar.Location = new Point(Size.Width - verticalScrollBar.Width, 0);
			verticalScrollBar.Size = new Size(verticalScrollBar.Size.Width, Size.Height);
			// The constructor's Size assignment triggers the first call, and currentMonth is
			// already set by then.
			if (!scrollbarsInitiated)
			{
				UpdateScrollbar();
				scrollbarsInitiated = true;
			}
			base.OnResize(e);
		}

		protected void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		/// <summary>
		/// OnMouseDown override.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool ok = false;

			DateTime selectedDate;
			DateTime[] newSelectedDays = new DateTime[0];

			DayOfWeek selectedDayOfWeek;
			DayOfWeek[] newSelectedDaysOfWeek = new DayOfWeek[0];

			// Day cells are tested before the header; a hit on either moves focus to the control
			// so the focus ring shows.
			bool found = GetFocusedDate(e.Location, out selectedDate);
			if (found)
			{
				Focus();
				newSelectedDays = new DateTime[1] { selectedDate };
				ok = true;
			}
			else
			{
				// A day click leaves the new weekday selection empty and a header click leaves the
				// new day selection empty; a click on neither changes nothing.
				newSelectedDays = new DateTime[0];

				found = GetFocusedDayOfWeek(e.Location, out selectedDayOfWeek);
				if (found)
				{
					Focus();
					newSelectedDaysOfWeek = new DayOfWeek[1] { selectedDayOfWeek };
					ok = true;
				}
			}

			// Runs before the selection events, so MouseDown subscribers still see the old
			// selection.
			base.OnMouseDown(e);

			if (ok)
			{
				// When a SelectionChanging handler cancels, the arrays stay as they were and
				// SelectionChanged is not raised.
				WorkingTimeSelectionEventArgs args = new WorkingTimeSelectionEventArgs(newSelectedDays, newSelectedDaysOfWeek);
				OnSelectionChanging(args);
				if (!args.Cancel)
				{
					selectedDays = newSelectedDays;
					this.selectedDaysOfWeek = newSelectedDaysOfWeek;
					this.Invalidate();
					OnSelectionChanged(new EventArgs());
				}
			}
		}

		private void OnSelectionChanging(WorkingTimeSelectionEventArgs e)
		{
			if (this.SelectionChanging != null)
				this.SelectionChanging(this, e);
		}

		/// <summary>
		/// OnGotFocus override.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			// The focus ring depends on Focused, so gaining or losing focus must repaint.
			this.Invalidate();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// OnLostFocus override
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			this.Invalidate();
			base.OnLostFocus(e);
		}

		#endregion

		public WorkingTimeType GetWorkingTime(DateTime day)
		{
			// Only midnight values are accepted; any time part throws. Lookup order is per-date
			// entry, then weekday override, then default.
			if (day != day.Date)
				throw new ArgumentException();
			if (editedDays.ContainsKey(day))
				return editedDays[day];
			if (editedDaysOfWeek.ContainsKey(day.DayOfWeek))
				return editedDaysOfWeek[day.DayOfWeek];

			return this.defaultDaysOfWeek[day.DayOfWeek];
		}

		/// <summary>
		/// Resolves a weekday alone, so per-date entries are never consulted.
		/// </summary>
		public WorkingTimeType GetWorkingTime(DayOfWeek dayOfWeek)
		{
			if (editedDaysOfWeek.ContainsKey(dayOfWeek))
				return editedDaysOfWeek[dayOfWeek];

			return this.defaultDaysOfWeek[dayOfWeek];
		}

		/// <summary>
		/// True when either kind of override exists, even if it equals the default value.
		/// </summary>
		public bool HasEditedWorkingTime(DateTime day)
		{
			if (day != day.Date)
				throw new ArgumentException();
			if (editedDays.ContainsKey(day))
				return true;
			if (editedDaysOfWeek.ContainsKey(day.DayOfWeek))
				return true;

			return false;
		}

		#region Event Handlers
		/// <summary>
		/// Any change to a dictionary repaints the grid so the cell styles follow the new values.
		/// </summary>
		private void defaultDaysOfWeek_ItemChanged(object sender, DictionaryChangeEventArgs e)
		{
			this.Invalidate();
		}

		void editedDaysOfWeek_ItemChanged(object sender, DictionaryChangeEventArgs e)
		{
			this.Invalidate();
		}

		void editedDays_ItemChanged(object sender, DictionaryChangeEventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Scrollbar sctoll handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void verticalScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// The scroll value is a month offset from the minimum month: 0 shows that month and
			// 599 shows the last month of the constructor's range.
			currentMonth = minimumScrollableMonth.AddMonths(e.NewValue);
			Invalidate();
		}
		#endregion
	}
}
