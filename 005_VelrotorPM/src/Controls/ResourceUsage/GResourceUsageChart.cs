using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.ResourceUsage
{
	/// <summary>
	/// Timeline that charts the units a resource is used over time against its available units.
	/// It has one row, spanning the grid; the height of that row is the units axis.
	/// </summary>
	public class GResourceUsageChart : GTimeline
	{
		#region Fields

		private IList<Assignment> assignments;
		private decimal availableUnits;
		private ResourceUsageChartRenderer chartRenderer;
		private ResourceUsageChartStyle chartStyle;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="GResourceUsageChart"/> class.
		/// </summary>
		public GResourceUsageChart()
		{
			this.availableUnits = 1;
			this.chartStyle = new ResourceUsageChartStyle();
			this.chartRenderer = new DefaultResourceUsageChartRenderer();
			this.chartRenderer.Chart = this;

			this.Rows.Add(new TimelineRow());
			this.UpdateRowHeight();
		}

		/// <summary>
		/// Gets or sets the assignments of the resource; null shows no usage.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IList<Assignment> Assignments
		{
			get { return this.assignments; }
			set
			{
				this.assignments = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the units the resource has, 1 for 100 %.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public decimal AvailableUnits
		{
			get { return this.availableUnits; }
			set
			{
				if (this.availableUnits != value)
				{
					this.availableUnits = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Paints the timeline and the usage through the chart renderer.
		/// </summary>
		protected override void OnPaintChart(PaintEventArgs e)
		{
			this.TimelineMath.SetParameters(this.ClientRectangle, 0, this.StartDate, this.ColumnWidth);
			this.chartRenderer.Draw(e.Graphics, this.ClientRectangle, e.ClipRectangle, this.StartDate,
				this.ColumnWidth, this.TimelineStyle, this.chartStyle, RendererAction.Control);
		}

		/// <summary>
		/// Resizing and header changes lay the control out again; the row follows the grid height.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			this.UpdateRowHeight();
			base.OnLayout(levent);
		}

		private void UpdateRowHeight()
		{
			int gridHeight = this.ClientSize.Height - (this.ShowHeader ? this.HeaderHeight : 0);
			this.Rows[0].Height = Math.Max(gridHeight, 1);
		}
	}
}
