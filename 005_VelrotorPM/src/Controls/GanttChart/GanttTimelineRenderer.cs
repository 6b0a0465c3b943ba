using System;
using System.Drawing;

using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Draws the timeline background through a timeline renderer and then the bars and links.
	/// Per-draw state is kept in fields for subclasses.
	/// </summary>
	public abstract class GanttTimelineRenderer
	{
		private GGanttTimelineBase timeline;

		private RendererAction action;
		private TimelineRenderer timelineRenderer;

		private Graphics graphics;
		private int startRowIndex;
		private GanttStyle ganttStyle;

		public GanttTimelineRenderer()
		{
			this.timelineRenderer = CreateTimelineRenderer();
		}

		/// <summary>
		/// Setting the timeline also rebinds the timeline renderer.
		/// </summary>
		public virtual GGanttTimelineBase Timeline
		{
			get { return this.timeline; }
			set
			{
				this.timelineRenderer.Timeline = value;
				this.timeline = value;
			}
		}

		protected RendererAction Action
		{
			get { return this.action; }
		}

		protected Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// Index of the first row drawn at the top of the grid.
		/// </summary>
		protected int StartRowIndex
		{
			get { return this.startRowIndex; }
		}

		/// <summary>
		/// The style of this pass: the control's on screen, the print style's when printing.
		/// </summary>
		protected GanttStyle GanttStyle
		{
			get { return this.ganttStyle; }
		}

		protected virtual TimelineRenderer CreateTimelineRenderer()
		{
			return new DefaultTimelineRenderer();
		}

		public virtual void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect, int startRowIndex, DateTime startDate, double cellWidth, TimelineStyle timelineStyle, GanttStyle ganttStyle, RendererAction action)
		{
			Region savedClip = g.Clip;
			// Restricts drawing to the client area. The finally block restores the caller's clip,
			// which the grid pass narrows further.
			g.SetClip(clientRect);
			try
			{
				this.action = action;

				this.graphics = g;
				this.startRowIndex = startRowIndex;
				this.ganttStyle = ganttStyle;

				this.timelineRenderer.Draw(g, clientRect, clipRect, startRowIndex, startDate, cellWidth, timelineStyle, action);

				g.SetClip(clientRect);
				DrawTimelineGrid();
			}
			finally
			{
				g.Clip = savedClip;
				savedClip.Dispose();
			}
		}

		/// <summary>
		/// Draws the bars and links over the timeline grid.
		/// </summary>
		protected abstract void DrawTimelineGrid();

		protected abstract void DrawTask(ITaskShape task);

		protected abstract void DrawLink(ILinkShape link);

		protected abstract void DrawBar(ITaskShape task, Rectangle barRect, GanttBarStyle style);

		protected abstract void DrawBarTexts(ITaskShape task, Rectangle barRect, GanttBarStyle style);
	}
}
