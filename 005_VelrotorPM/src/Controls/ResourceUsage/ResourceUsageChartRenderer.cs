/*
 * A base for resource usage renderers. Setting Chart points the timeline renderer at the chart and
 * builds a new ResourceUsageMath, so Chart must be set before Draw. Draw stores its arguments for
 * the protected properties and draws the timeline. It then builds utilizations from the chart's
 * assignments and, if there are any, rescales to the peak before calling DrawCapacityChart.
 */
using System;
using System.Drawing;

using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model.Time;
using Velrotor.PM.Model.Resources;

namespace Velrotor.PM.Controls.ResourceUsage
{
	public abstract class ResourceUsageChartRenderer
	{
		private GResourceUsageChart chart;

		private RendererAction action;
		private TimelineRenderer timelineRenderer;

		/// <summary>
		/// Per-call drawing state, overwritten at the start of each Draw.
		/// </summary>
		private Graphics graphics;
		private Rectangle clientRectangle;
		private Rectangle clipRectangle;
		private double cellWidth;
		private DateTime startDate;
		private TimelineStyle timelineStyle;

		private ResourceUsageChartStyle chartStyle;
		private UtilizationList utilizations;
		private Utilization maximumUtilization;

		private ResourceUsageMath math;
		
		

		/// <summary>
		/// CreateTimelineRenderer is virtual and called here, so an override runs before the
		/// derived constructor's body and cannot use fields set there.
		/// </summary>
		public ResourceUsageChartRenderer()
		{
			this.timelineRenderer = CreateTimelineRenderer();
		}
		
		protected UtilizationList Utilizations
		{
			get { return utilizations; }
		}
		
		protected Utilization MaximumUtilization
		{
			get { return this.maximumUtilization; }
		}
		
		
		public virtual GResourceUsageChart Chart
		{
			get { return this.chart; }
			set
			{
				this.timelineRenderer.Timeline = value;
				this.chart = value;
				this.math = new ResourceUsageMath(value);
			}
		}

		
		protected RendererAction Action
		{
			get
			{
				return this.action;
			}
		}
		
		protected Rectangle ClientRectangle
		{
			get
			{
				return this.clientRectangle;
			}
		}

		protected Rectangle ClipRectangle
		{
			get
			{
				return this.clipRectangle;
			}
		}

		protected double CellWidth
		{
			get
			{
				return this.cellWidth;
			}
		}

		protected Graphics Graphics
		{
			get
			{
				return this.graphics;
			}
		}
		
		protected TimelineStyle TimelineStyle
		{
			get
			{
				return this.timelineStyle;
			}
		}
		
		protected ResourceUsageChartStyle ChartStyle
		{
			get
			{
				return this.chartStyle;
			}
		}

		protected ResourceUsageMath TimelineMath
		{
			get
			{
				return this.math;
			}
		}
		
		

		protected virtual TimelineRenderer CreateTimelineRenderer()
		{
			return new DefaultTimelineRenderer();
		}
		
		public virtual void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect, DateTime startDate, double cellWidth, TimelineStyle timelineStyle, ResourceUsageChartStyle chartStyle, RendererAction action)
		{
			// The caller's clip is put back in the finally block, so early returns and exceptions
			// still restore it.
			RectangleF savedClip = g.ClipBounds;
			g.SetClip(clientRect);
			try
			{
				this.action = action;
				
				this.graphics = g;
				this.clientRectangle = clientRect;
				this.clipRectangle = clipRect;
				this.cellWidth = cellWidth;
				this.startDate = startDate;
				this.timelineStyle = timelineStyle;
				this.chartStyle = chartStyle;
				
				// The peak is not known yet, so 0 is passed for the timeline pass.
				this.math.SetParameters(clientRect, 0, startDate, cellWidth, 0);

				this.timelineRenderer.Draw(g, clientRect, clipRect, 0, startDate, cellWidth, timelineStyle, action);

				// The capacity chart is drawn only for exactly one row with at least one
				// assignment; otherwise only the timeline is drawn.
				if (Chart.Rows.Count != 1) return;
				if (Chart.Assignments == null || Chart.Assignments.Count == 0) return;
				this.utilizations = new Velrotor.PM.Model.Resources.UtilizationBuilder().
					GetUtilizationList(
						this.chart.Calendar, 
						Chart.Assignments, 
						chart.BottomTier.Unit, 
						chart.BottomTier.Count
					);

				// On this and the earlier returns, Utilizations and MaximumUtilization keep their
				// values from the previous Draw.
				if (this.utilizations.Count == 0) return;
				
				this.maximumUtilization = this.utilizations.GetMaximumUtilization();
				
				// The math is set up again with the peak units, so the vertical scale fits the
				// highest utilization.
				this.math.SetParameters(clientRect, 0, startDate, cellWidth, this.maximumUtilization.Units);
				
				DrawCapacityChart();
			}
			finally
			{
				g.SetClip(savedClip);
			}
		}
		
		protected abstract void DrawCapacityChart();
	}
}
