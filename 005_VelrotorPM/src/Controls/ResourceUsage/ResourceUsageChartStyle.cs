/*
 * Holds the drawing style for a resource usage chart: hatched blue and red brushes for utilized
 * and overallocated usage, and a black dashed pen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrotor.PM.Controls.ResourceUsage
{
	public class ResourceUsageChartStyle
	{
		private Brush utilizedBrush;
		private Brush overlocatedBrush;
		private Pen utilizedLine;

		public ResourceUsageChartStyle()
		{
			this.utilizedBrush = new HatchBrush(HatchStyle.Percent50, Color.FromArgb(79, 78, 240), Color.White);
			this.overlocatedBrush = new HatchBrush(HatchStyle.Percent50, Color.FromArgb(250, 78, 120), Color.White);
			// The dash style is set here, so a pen assigned through UtilizedLine is drawn with
			// whatever style it already has.
			this.utilizedLine = new Pen(Color.Black);
			this.utilizedLine.DashStyle = DashStyle.Dash;
		}

		public Pen UtilizedLine
		{
			get { return this.utilizedLine; }
			set { this.utilizedLine = value; }
		}

		public Brush UtilizedBrush
		{
			get { return this.utilizedBrush; }
			set { this.utilizedBrush = value; }
		}

		public Brush OverlocatedBrush
		{
			get { return this.overlocatedBrush; }
			set { this.overlocatedBrush = value; }
		}
	}
}
