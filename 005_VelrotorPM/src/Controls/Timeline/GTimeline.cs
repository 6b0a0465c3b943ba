using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// Represents a timeline: a timescale header of one to three tiers over a grid of rows, one row
	/// per item of the bound list. Drawing goes through the Renderer, coordinates through
	/// TimelineMath and zooming through a TimescaleZoomer; the control keeps the state they read.
	/// </summary>
	/// <remarks>
	/// StartDate, the date at the grid's left edge, is the horizontal scroll position: dragging the
	/// header sideways moves it. The first drawn row, RowScrollOffset, is set by whoever scrolls the
	/// rows (the sheet of a GTimelineChart).
	/// </remarks>
	public class GTimeline : Control
	{
		#region Fields

		private const double MINIMUM_TIMESCALE_SIZE = 0.5;
		private const double MAXIMUM_TIMESCALE_SIZE = 2.0;

		private IContainer components;

		private IBindingList dataSource;
		private ListChangedEventHandler listChanged;
		private TimelineRowCollection rows;
		private TimelineColumnCollection columns;
		private int rowScrollOffset;
		private bool showColumns;
		private bool showHeader;

		private TimelineStyle timelineStyle;
		private TimelineRenderer renderer;
		private TimelineMath timelineMath;
		private IFormatProvider timescaleTierTextFormatter;
		private IWorkingCalendar calendar;

		/// <summary>
		/// The bottom tier is one object for the control's life: the math, the renderer and the
		/// print document keep it from their constructors, and zooming changes it in place.
		/// </summary>
		private TimescaleTier bottomTier;
		private List<TimescaleTier> timescaleTiers;
		private TimescaleZoomer zoomer;
		private int timescaleZoom;
		private double timescaleSize;
		private double columnWidth;
		private TimeUnit timescaleMinimumZoom;
		private TimeUnit timescaleMaximumZoom;

		private DateTime startDate;
		private DateTime currentDate;
		private DateTime projectStart;
		private DateTime projectFinish;
		private bool showProjectStartAndFinish;

		/// <summary>
		/// Set while the header is dragged with the left button; null otherwise.
		/// </summary>
		private TimelineHeaderDragArgs headerDrag;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the timescale header is clicked; the location is in client coordinates.
		/// </summary>
		public event MouseEventHandler HeaderClick;

		/// <summary>
		/// Occurs when the width of one of the timeline's own columns has changed.
		/// </summary>
		public event TimelineColumnEventHandler ColumnWidthChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GTimeline"/> class.
		/// </summary>
		public GTimeline()
		{
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

			this.listChanged = new ListChangedEventHandler(this.dataSource_ListChanged);

			// The style comes first: rows and tiers read it as soon as they are attached.
			this.timelineStyle = new SystemTimelineStyle();
			this.rows = new TimelineRowCollection(this);
			this.columns = new TimelineColumnCollection();
			this.columns.ItemAdded += new EventHandler<CollectionChangeEventArgs>(this.columns_ItemAdded);
			this.columns.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(this.columns_ItemRemoved);
			this.showHeader = true;

			this.timescaleTierTextFormatter = new TimelineDateTimeFormatter();
			this.calendar = WorkingCalendarBase.DefaultCalendar;
			this.currentDate = DateTime.Today;
			this.startDate = DateTime.Today;
			this.projectStart = DateTime.MinValue;
			this.projectFinish = DateTime.MinValue;
			this.showProjectStartAndFinish = true;

			// Three tiers: bottom, middle and top. The zoom tables fill their units and formats.
			this.bottomTier = new TimescaleTier();
			this.timescaleTiers = new List<TimescaleTier>();
			this.timescaleTiers.Add(this.bottomTier);
			this.timescaleTiers.Add(new TimescaleTier());
			this.timescaleTiers.Add(new TimescaleTier());
			foreach (TimescaleTier tier in this.timescaleTiers)
			{
				tier.Timeline = this;
			}

			this.timescaleSize = 1;
			this.timescaleMinimumZoom = TimeUnit.Minute;
			this.timescaleMaximumZoom = TimeUnit.Year;
			this.timelineMath = new TimelineMath(this);
			this.zoomer = new TimescaleZoomer(this);
			this.timescaleZoom = TimescaleZoomer.DEFAULT_ZOOM_INDEX;
			this.zoomer.Zoom(ref this.timescaleZoom);
			this.UpdateColumnWidth();

			this.Renderer = new DefaultTimelineRenderer();
		}

		#endregion

		#region Data and rows

		/// <summary>
		/// Gets or sets the bound list. The rows follow it, one row per item; while a list is
		/// bound, rows cannot be added or removed through Rows.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual IBindingList DataSource
		{
			get { return this.dataSource; }
			set
			{
				// Binding the same list again keeps the rows, with the heights and visibility set
				// on them.
				if (this.dataSource == value)
				{
					return;
				}
				if (this.dataSource != null)
				{
					this.dataSource.ListChanged -= this.listChanged;
				}
				this.dataSource = value;
				if (this.dataSource != null)
				{
					this.dataSource.ListChanged += this.listChanged;
				}
				this.ResetRows();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the rows of the timeline.
		/// </summary>
		[Browsable(false)]
		public TimelineRowCollection Rows
		{
			get { return this.rows; }
		}

		/// <summary>
		/// Gets the number of rows.
		/// </summary>
		[Browsable(false)]
		public int RowCount
		{
			get { return this.rows.Count; }
		}

		/// <summary>
		/// Gets or sets the index of the first drawn row.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int RowScrollOffset
		{
			get { return this.rowScrollOffset; }
			set
			{
				if (value < 0)
				{
					value = 0;
				}
				if (this.rowScrollOffset != value)
				{
					this.rowScrollOffset = value;
					this.UpdateTimelineMath();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the index of the last row whose item is not empty, or -1. For a list that is not
		/// hierarchical every row counts.
		/// </summary>
		[Browsable(false)]
		public int LastNonEmptyRowIndex
		{
			get
			{
				IHierarchicalList list = this.dataSource as IHierarchicalList;
				if (list != null)
				{
					IHierarchicalItem item = list.LastNonEmptyItem;
					return item == null ? -1 : item.Index;
				}
				return this.rows.Count - 1;
			}
		}

		/// <summary>
		/// Makes one row per item of the bound list, or none without a list.
		/// </summary>
		private void ResetRows()
		{
			this.rows.InternalClear();
			if (this.dataSource != null)
			{
				for (int i = 0; i < this.dataSource.Count; i++)
				{
					this.rows.InternalAdd(new TimelineRow());
				}
			}
		}

		private void dataSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					this.rows.InternalInsert(e.NewIndex, new TimelineRow());
					break;
				case ListChangedType.ItemDeleted:
					this.rows.InternalRemoveAt(e.NewIndex);
					break;
				case ListChangedType.ItemMoved:
					// The row moves with its item, keeping its height and visibility.
					TimelineRow row = this.rows[e.OldIndex];
					this.rows.InternalRemoveAt(e.OldIndex);
					this.rows.InternalInsert(e.NewIndex, row);
					break;
				case ListChangedType.Reset:
					this.ResetRows();
					break;
			}
			Invalidate();
		}

		#endregion

		#region Columns and layout

		/// <summary>
		/// Gets the timeline's own columns, drawn left of the grid when ShowColumns is set.
		/// </summary>
		[Browsable(false)]
		public TimelineColumnCollection Columns
		{
			get { return this.columns; }
		}

		/// <summary>
		/// Gets the total width of the timeline's own columns.
		/// </summary>
		[Browsable(false)]
		public int ColumnsWidth
		{
			get
			{
				int width = 0;
				foreach (TimelineColumn column in this.columns)
				{
					width += column.Width;
				}
				return width;
			}
		}

		/// <summary>
		/// Gets or sets whether the timeline's own columns are shown.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowColumns
		{
			get { return this.showColumns; }
			set
			{
				if (this.showColumns != value)
				{
					this.showColumns = value;
					this.UpdateTimelineMath();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the timescale header is shown.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowHeader
		{
			get { return this.showHeader; }
			set
			{
				if (this.showHeader != value)
				{
					this.showHeader = value;
					this.UpdateTimelineMath();
					PerformLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the height of the timescale header: the tiers stacked on each other.
		/// </summary>
		[Browsable(false)]
		public int HeaderHeight
		{
			get
			{
				int height = 0;
				foreach (TimescaleTier tier in this.timescaleTiers)
				{
					height += tier.InheritedStyle.Height;
				}
				return height;
			}
		}

		/// <summary>
		/// Called by a column whose width has changed.
		/// </summary>
		internal void RaiseColumnWidthChanged(TimelineColumnEventArgs e)
		{
			this.UpdateTimelineMath();
			Invalidate();
			if (this.ColumnWidthChanged != null)
			{
				this.ColumnWidthChanged(this, e);
			}
		}

		/// <summary>
		/// An added column is attached, and every row gets a cell for it.
		/// </summary>
		private void columns_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			((TimelineColumn)e.Element).Timeline = this;
			foreach (TimelineRow row in this.rows)
			{
				while (row.Cells.Count < this.columns.Count)
				{
					row.Cells.Add(new TimelineCell());
				}
			}
			this.UpdateTimelineMath();
			Invalidate();
		}

		private void columns_ItemRemoved(object sender, CollectionChangeEventArgs e)
		{
			((TimelineColumn)e.Element).Timeline = null;
			this.UpdateTimelineMath();
			Invalidate();
		}

		#endregion

		#region Appearance

		/// <summary>
		/// Gets or sets the style the timeline is drawn with.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TimelineStyle TimelineStyle
		{
			get { return this.timelineStyle; }
			set
			{
				if (this.timelineStyle != value)
				{
					this.timelineStyle = value;
					// Tier fonts and heights come from the style, so the cell width and the header
					// height may change.
					this.UpdateColumnWidth();
					PerformLayout();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the renderer used to draw the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TimelineRenderer Renderer
		{
			get { return this.renderer; }
			set
			{
				this.renderer = value;
				this.renderer.Timeline = this;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the coordinate conversions for the control's current layout. The control
		/// keeps its parameters up to date.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TimelineMath TimelineMath
		{
			get { return this.timelineMath; }
			set
			{
				this.timelineMath = value;
				this.UpdateTimelineMath();
			}
		}

		/// <summary>
		/// Gets the format provider of the tier labels.
		/// </summary>
		[Browsable(false)]
		public IFormatProvider TimescaleTierTextFormatter
		{
			get { return this.timescaleTierTextFormatter; }
		}

		#endregion

		#region Time

		/// <summary>
		/// Gets or sets the calendar the timescale and the working-time shading follow.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IWorkingCalendar Calendar
		{
			get { return this.calendar; }
			set
			{
				if (this.calendar != value)
				{
					this.calendar = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the date at the grid's left edge; the horizontal scroll position.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime StartDate
		{
			get { return this.startDate; }
			set
			{
				if (this.startDate != value)
				{
					this.startDate = value;
					this.UpdateTimelineMath();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the date of the today line.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime CurrentDate
		{
			get { return this.currentDate; }
			set
			{
				if (this.currentDate != value)
				{
					this.currentDate = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the project start; DateTime.MinValue when unset.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime ProjectStart
		{
			get { return this.projectStart; }
			set
			{
				if (this.projectStart != value)
				{
					this.projectStart = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the project finish; DateTime.MinValue when unset.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime ProjectFinish
		{
			get { return this.projectFinish; }
			set
			{
				if (this.projectFinish != value)
				{
					this.projectFinish = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether lines mark the project start and finish.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowProjectStartAndFinish
		{
			get { return this.showProjectStartAndFinish; }
			set
			{
				if (this.showProjectStartAndFinish != value)
				{
					this.showProjectStartAndFinish = value;
					Invalidate();
				}
			}
		}

		#endregion

		#region Timescale

		/// <summary>
		/// Gets the time unit of the bottom tier; one grid cell is BottomTier.Count of them.
		/// </summary>
		[Browsable(false)]
		public TimeUnit TimescaleUnit
		{
			get { return this.bottomTier.Unit; }
		}

		/// <summary>
		/// Gets the bottom tier, whose cells are the grid's columns.
		/// </summary>
		[Browsable(false)]
		public TimescaleTier BottomTier
		{
			get { return this.bottomTier; }
		}

		/// <summary>
		/// Gets the tiers, bottom first.
		/// </summary>
		[Browsable(false)]
		public IList<TimescaleTier> TimescaleTiers
		{
			get { return this.timescaleTiers.AsReadOnly(); }
		}

		/// <summary>
		/// Gets the number of tiers.
		/// </summary>
		[Browsable(false)]
		public int TimescaleTierCount
		{
			get { return this.timescaleTiers.Count; }
		}

		/// <summary>
		/// Gets the pixel width of one bottom-tier cell: the room its longest label needs, times
		/// the zoom level's size and TimescaleSize.
		/// </summary>
		[Browsable(false)]
		public double ColumnWidth
		{
			get { return this.columnWidth; }
		}

		/// <summary>
		/// Gets or sets the zoom level, higher for coarser units. A level outside the zoom tables is
		/// clamped to their ends; a level whose bottom unit lies outside TimescaleMinimumZoom and
		/// TimescaleMaximumZoom is refused.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int TimescaleZoom
		{
			get { return this.timescaleZoom; }
			set
			{
				int zoom = value;
				if (this.zoomer.Zoom(ref zoom))
				{
					this.timescaleZoom = zoom;
					this.UpdateColumnWidth();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width factor of the cells, kept between 0.5 and 2.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public double TimescaleSize
		{
			get { return this.timescaleSize; }
			set
			{
				// Rounding keeps steps of 0.1 from drifting past the limits.
				value = Math.Round(value, 2);
				value = Math.Max(MINIMUM_TIMESCALE_SIZE, Math.Min(MAXIMUM_TIMESCALE_SIZE, value));
				if (this.timescaleSize != value)
				{
					this.timescaleSize = value;
					this.UpdateColumnWidth();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the finest unit the bottom tier may take when zooming.
		/// </summary>
		[Browsable(false)]
		public TimeUnit TimescaleMinimumZoom
		{
			get { return this.timescaleMinimumZoom; }
		}

		/// <summary>
		/// Gets the coarsest unit the bottom tier may take when zooming.
		/// </summary>
		[Browsable(false)]
		public TimeUnit TimescaleMaximumZoom
		{
			get { return this.timescaleMaximumZoom; }
		}

		private void UpdateColumnWidth()
		{
			this.columnWidth = this.bottomTier.GetMinimumCellSize().Width * this.bottomTier.Size * this.timescaleSize;
			this.UpdateTimelineMath();
		}

		#endregion

		#region Painting

		/// <summary>
		/// Brings the math up to the control's current layout, so hit tests and printing read the
		/// same areas as the last paint.
		/// </summary>
		private void UpdateTimelineMath()
		{
			if (this.timelineMath != null)
			{
				this.timelineMath.SetParameters(this.ClientRectangle, this.rowScrollOffset, this.startDate, this.columnWidth);
			}
		}

		/// <summary>
		/// Paints the timeline; the Paint event is raised after it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			this.OnPaintChart(e);
			base.OnPaint(e);
		}

		/// <summary>
		/// Paints the header, the grid and the columns through the Renderer.
		/// </summary>
		protected virtual void OnPaintChart(PaintEventArgs e)
		{
			this.TimelineMath.SetParameters(this.ClientRectangle, this.RowScrollOffset, this.StartDate, this.ColumnWidth);
			this.Renderer.Draw(e.Graphics, this.ClientRectangle, e.ClipRectangle, this.RowScrollOffset,
				this.StartDate, this.ColumnWidth, this.TimelineStyle, RendererAction.Control);
		}

		protected override void OnResize(EventArgs e)
		{
			this.UpdateTimelineMath();
			base.OnResize(e);
		}

		#endregion

		#region Mouse

		/// <summary>
		/// A left press on the header starts a header drag.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && this.IsInHeader(e.Location))
			{
				this.headerDrag = new TimelineHeaderDragArgs(e.Location, this.startDate);
			}
		}

		/// <summary>
		/// Dragging the header scrolls in time by whole cells: dragging to the left shows later
		/// dates.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.headerDrag != null && (e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				double cells = Math.Round((this.headerDrag.Location.X - e.X) / this.columnWidth);
				this.StartDate = this.calendar.AddTime(this.headerDrag.OldStartDate, this.TimescaleUnit,
					cells * this.bottomTier.Count);
			}
		}

		/// <summary>
		/// Releasing the button on the header raises HeaderClick, unless the header was dragged.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			bool dragged = this.headerDrag != null && this.headerDrag.OldStartDate != this.startDate;
			this.headerDrag = null;
			if (!dragged && this.IsInHeader(e.Location))
			{
				this.OnHeaderClick(e);
			}
		}

		protected virtual void OnHeaderClick(MouseEventArgs e)
		{
			if (this.HeaderClick != null)
			{
				this.HeaderClick(this, e);
			}
		}

		private bool IsInHeader(Point location)
		{
			return this.showHeader && this.timelineMath.HeaderRectangle.Contains(location);
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
