using System;

using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

using Velrotor.PM.Controls.Timeline;
using Velrotor.Forms;

namespace Velrotor.PM.Controls.ResourceUsage
{
	internal class DefaultResourceUsageChartRenderer : ResourceUsageChartRenderer
	{
		private float offset;
		
		public DefaultResourceUsageChartRenderer()
		{
		}

		/// <summary>
		/// Builds a closed step outline of units over time. With onlyUtilization, each step is
		/// capped at the available units, which gives the utilized part.
		/// </summary>
		private GraphicsPath GetAllocationPath(bool onlyUtilization)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			
			Velrotor.PM.Model.Resources.Utilization utilization = this.Utilizations[0];

			PointF start = new PointF(this.TimelineMath.GetClientXFromDate(utilization.Start) + offset, this.TimelineMath.GetUnitsY(0) + offset);
			PointF point1 = start;
			decimal units = utilization.Units;
			if (onlyUtilization) units = Math.Min(units, Chart.AvailableUnits);
			PointF point2 = new PointF(this.TimelineMath.GetClientXFromDate(utilization.Start) + offset, this.TimelineMath.GetUnitsY(units) + offset);
			graphicsPath.AddLine(point1, point2);

			int j = 0;
			foreach (Velrotor.PM.Model.Resources.Utilization u in this.Utilizations)
			{
				point1 = point2;
				point2 = new PointF(this.TimelineMath.GetClientXFromDate(u.Finish) + offset, point1.Y);
				graphicsPath.AddLine(point1, point2);

				// After the last interval the outline drops back to zero units.
				units = (j == Utilizations.Count - 1) ? 0 : this.Utilizations[j + 1].Units;
				if (onlyUtilization) units = Math.Min(units, Chart.AvailableUnits);
				point1 = point2;
				point2 = new PointF(point1.X, this.TimelineMath.GetUnitsY(units) + offset);
				graphicsPath.AddLine(point1, point2);
				
				j++;
			}

			// Closes the path back to the baseline at the first start.
			graphicsPath.AddLine(point2, start);
			
			return graphicsPath;
		}
		
		protected override void DrawCapacityChart()
		{
			// Nothing to draw when there is no peak utilization above zero.
			if (this.MaximumUtilization == null || this.MaximumUtilization.Units == 0) return;

			using (GraphicsPath utilizedGraphicsPath = GetAllocationPath(true))
			using (GraphicsPath graphicsPath = GetAllocationPath(false))
			{
				if (Chart.AvailableUnits > 0)
				{
					try
					{
						this.Graphics.FillPath(this.ChartStyle.UtilizedBrush, utilizedGraphicsPath);
					}
					catch
					{
					}
				}

				// The over-allocated area is the full outline above the available units, the part the
				// capped one leaves. It is filled only when the peak exceeds the available units. The
				// outline is filled within a clip above the line: Mono's graphics library gives an
				// empty region for one path excluded from another that shares its edges.
				if (this.MaximumUtilization.Units > Chart.AvailableUnits)
				{
					RectangleF bounds = graphicsPath.GetBounds();
					GraphicsState state = this.Graphics.Save();
					try
					{
						this.Graphics.SetClip(RectangleF.FromLTRB(bounds.Left, bounds.Top, bounds.Right, this.TimelineMath.GetUnitsY(Chart.AvailableUnits) + offset), CombineMode.Intersect);
						this.Graphics.FillPath(this.ChartStyle.OverlocatedBrush, graphicsPath);
					}
					catch
					{
					}
					this.Graphics.Restore(state);
				}

				this.Graphics.DrawPath(Pens.Black, graphicsPath);

				if (this.ChartStyle.UtilizedLine != null)
				{
					PointF point1;
					PointF point2;
				
					Rectangle rectangle = this.TimelineMath.GridRectangle;
					point1 = new PointF(rectangle.X, TimelineMath.GetUnitsY(Chart.AvailableUnits) + offset);
					point2 = new PointF(TimelineMath.GridRectangle.Right, point1.Y);
				
					this.Graphics.DrawLine(this.ChartStyle.UtilizedLine, point1, point2);
					// The available units are labelled as a percentage just above the line, e.g. 1.0
					// becomes "100 %".
					TextDraw.DrawText(
						this.Graphics, 
						Chart.AvailableUnits.ToString("P0"), 
						this.TimelineStyle.DefaultTier.Font,
						Brushes.Black,
						new RectangleF(point1.X + 1, point1.Y - 30, 100, 29),
						ContentAlignment.BottomLeft);
				}
			}
		}

		public override void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect, DateTime startDate, double cellWidth, TimelineStyle timelineStyle, ResourceUsageChartStyle chartStyle, RendererAction action)
		{
			// Every action other than Print shifts the shapes by one pixel up and left, so on screen
			// they meet the timeline's column lines, which are drawn one pixel left there too.
			offset = (action == RendererAction.Print) ? (0.0f) : (-1.0f);
			base.Draw(g, clientRect, clipRect, startDate, cellWidth, timelineStyle, chartStyle, action);
		}
	}
}
