using System.Drawing;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Styling for the middle part of a Gantt bar, between its two ends; a new instance has no
	/// fill, no frame and shape None, so nothing is drawn until these are set.
	/// </summary>
	public class GanttBarMiddleStyle
	{
		private Brush fill;
		private GanttBarMiddleShape shape;
		private Pen frame;

		public GanttBarMiddleStyle()
		{
			this.fill = null;
			this.shape = GanttBarMiddleShape.None;
			this.frame = null;
		}

		public Brush Fill
		{
			get { return this.fill; }
			set
			{
				if (this.fill != value)
				{
					this.fill = value;
				}
			}
		}

		public GanttBarMiddleShape Shape
		{
			get { return this.shape; }
			set
			{
				if (this.shape != value)
				{
					this.shape = value;
				}
			}
		}

		public Pen Frame
		{
			get { return this.frame; }
			set
			{
				if (this.frame != value)
				{
					this.frame = value;
				}
			}
		}
	}
}
