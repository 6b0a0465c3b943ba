using System.Drawing;

namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// Colours, pens and sizes a timeline renderer draws with. The renderers use the brushes, pens
	/// and cell styles without null checks, so a subclass must fill every one of them, and must
	/// store a pen under each gridline key the renderer reads with the indexer.
	/// </summary>
	public class TimelineStyle
	{
		#region Fields

		private Brush backColor;
		private Brush headerColor;
		private TimelineGridlines gridlines;
		private TimescaleTierStyle defaultTier;
		private TimelineCellStyle defaultSheetCell;
		private TimelineCellStyle defaultSheetColumnHeaderCell;
		private int defaultRowHeight;
		private Brush workingDayColor;
		private Brush nonworkingDayColor;
		private bool fillGridBackground;

		#endregion

		public TimelineStyle()
		{
			this.gridlines = new TimelineGridlines();
			this.defaultTier = new TimescaleTierStyle();
		}

		/// <summary>
		/// Gets or sets the brush for the area below the last row.
		/// </summary>
		public Brush BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; }
		}

		/// <summary>
		/// Gets the brush for the part of the header above the topmost tier.
		/// </summary>
		public Brush HeaderColor
		{
			get { return this.headerColor; }
			protected set { this.headerColor = value; }
		}

		/// <summary>
		/// Gets the pens, keyed by (int)TimelineGridline or a TimelineTick constant.
		/// </summary>
		public TimelineGridlines Gridlines
		{
			get { return this.gridlines; }
		}

		/// <summary>
		/// Gets the style of tiers that have no style of their own.
		/// </summary>
		public TimescaleTierStyle DefaultTier
		{
			get { return this.defaultTier; }
		}

		/// <summary>
		/// Gets or sets the style cells of the timeline's own columns inherit.
		/// </summary>
		public TimelineCellStyle DefaultSheetCell
		{
			get { return this.defaultSheetCell; }
			set { this.defaultSheetCell = value; }
		}

		/// <summary>
		/// Gets or sets the style header cells of the timeline's own columns inherit.
		/// </summary>
		public TimelineCellStyle DefaultSheetColumnHeaderCell
		{
			get { return this.defaultSheetColumnHeaderCell; }
			set { this.defaultSheetColumnHeaderCell = value; }
		}

		/// <summary>
		/// Gets or sets the height given to rows inserted without one.
		/// </summary>
		public int DefaultRowHeight
		{
			get { return this.defaultRowHeight; }
			set { this.defaultRowHeight = value; }
		}

		/// <summary>
		/// Gets or sets the brush for working time in the grid.
		/// </summary>
		public Brush WorkingDayColor
		{
			get { return this.workingDayColor; }
			set { this.workingDayColor = value; }
		}

		/// <summary>
		/// Gets or sets the brush for non-working time in the grid.
		/// </summary>
		public Brush NonworkingDayColor
		{
			get { return this.nonworkingDayColor; }
			set { this.nonworkingDayColor = value; }
		}

		/// <summary>
		/// Gets whether the grid shading runs to the bottom of the grid; when false it stops at
		/// the last row.
		/// </summary>
		public bool FillGridBackground
		{
			get { return this.fillGridBackground; }
			protected set { this.fillGridBackground = value; }
		}
	}
}
