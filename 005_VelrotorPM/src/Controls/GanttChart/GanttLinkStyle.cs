/*
 * Holds the pen, arrow brush and predecessor categories for drawing Gantt links, and copies all
 * three on Clone. Each setter only stores the new value and raises nothing.
 */
using System;
using System.Drawing;

namespace Velrotor.PM.Controls.GanttChart
{
	public class GanttLinkStyle : ICloneable
	{
		private Pen line;
		private Brush arrowFill;
		private GanttTaskCategory showForPredecessor;

		public GanttLinkStyle() {}

		public Pen Line
		{
			get { return this.line; }
			set
			{
				if (this.line != value)
				{
					this.line = value;
				}
			}
		}

		public Brush ArrowFill
		{
			get { return this.arrowFill; }
			set
			{
				if (value != this.arrowFill)
				{
					this.arrowFill = value;
				}
			}
		}

		public GanttTaskCategory ShowForPredecessor
		{
			get { return this.showForPredecessor; }
			set
			{
				if (value != this.showForPredecessor)
				{
					this.showForPredecessor = value;
				}
			}
		}

		/// <summary>
		/// The pen and brush are cloned rather than shared, so disposing or changing them on the
		/// copy leaves this style intact. A null pen or brush stays null.
		/// </summary>
		public object Clone()
		{
			GanttLinkStyle result = new GanttLinkStyle();
			result.arrowFill = this.arrowFill == null ? null : (Brush)this.arrowFill.Clone();
			result.line = this.line == null ? null : (Pen)this.line.Clone();
			result.showForPredecessor = this.showForPredecessor;
			return result;
		}
	}
}
