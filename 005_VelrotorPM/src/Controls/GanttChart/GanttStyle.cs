using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Look of the bar area of a Gantt timeline: the bar and link styles, the bar size and place in
	/// its row, shadows and bar texts. A new instance has no bars and no links; SystemGanttStyle and
	/// DefaultGanttStyle fill them.
	/// </summary>
	public class GanttStyle
	{
		private GanttBarStyleCollection bars;
		private GanttLinkStyleCollection links;
		private int barHeight;
		private VerticalAlignment barAlign;
		private int barPadding;
		private bool dropShadows;
		private int shadowHorizontalOffset;
		private int shadowVerticalOffset;
		private int invertedFrameWidth;
		private float linkArrowSize;
		private Font barTextFont;
		private Brush barTextColor;
		private Padding barTextPadding;

		/// <summary>
		/// Defaults: 12 pixel bars centred in their rows, 8 pixel link arrows, a 2 pixel drag frame,
		/// shadows off (3 pixels right and down when on), and black 8 point Arial bar texts 3 pixels
		/// away from the bar.
		/// </summary>
		public GanttStyle()
		{
			this.bars = new GanttBarStyleCollection();
			this.links = new GanttLinkStyleCollection();
			this.barHeight = 12;
			this.barAlign = VerticalAlignment.Center;
			this.barPadding = 0;
			this.dropShadows = false;
			this.shadowHorizontalOffset = 3;
			this.shadowVerticalOffset = 3;
			this.invertedFrameWidth = 2;
			this.linkArrowSize = 8;
			this.barTextFont = new Font("Arial", 8F);
			this.barTextColor = Brushes.Black;
			this.barTextPadding = new Padding(3);
		}

		public GanttBarStyleCollection Bars
		{
			get { return this.bars; }
		}

		public GanttLinkStyleCollection Links
		{
			get { return this.links; }
		}

		public int BarHeight
		{
			get { return this.barHeight; }
			set { this.barHeight = value; }
		}

		/// <summary>
		/// Place of the bar in its row; BarPadding is the distance from the top for Top.
		/// </summary>
		public VerticalAlignment BarAlign
		{
			get { return this.barAlign; }
			set { this.barAlign = value; }
		}

		public int BarPadding
		{
			get { return this.barPadding; }
			set { this.barPadding = value; }
		}

		/// <summary>
		/// Shadows under bars and links, drawn on screen only.
		/// </summary>
		public bool DropShadows
		{
			get { return this.dropShadows; }
			set { this.dropShadows = value; }
		}

		public int ShadowHorizontalOffset
		{
			get { return this.shadowHorizontalOffset; }
			set { this.shadowHorizontalOffset = value; }
		}

		public int ShadowVerticalOffset
		{
			get { return this.shadowVerticalOffset; }
			set { this.shadowVerticalOffset = value; }
		}

		/// <summary>
		/// Width of the inverted frame that follows a dragged bar.
		/// </summary>
		public int InvertedFrameWidth
		{
			get { return this.invertedFrameWidth; }
			set { this.invertedFrameWidth = value; }
		}

		public float LinkArrowSize
		{
			get { return this.linkArrowSize; }
			set { this.linkArrowSize = value; }
		}

		public Font BarTextFont
		{
			get { return this.barTextFont; }
			set { this.barTextFont = value; }
		}

		public Brush BarTextColor
		{
			get { return this.barTextColor; }
			set { this.barTextColor = value; }
		}

		/// <summary>
		/// Distance between a bar and its left, right, top and bottom texts.
		/// </summary>
		public Padding BarTextPadding
		{
			get { return this.barTextPadding; }
			set { this.barTextPadding = value; }
		}
	}
}
