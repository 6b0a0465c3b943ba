using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.ProjectManager.Forms.Themes
{
	/// <summary>
	/// Chart theme over the style objects given to it. The getters return those same instances,
	/// so a theme can edit its styles after construction.
	/// </summary>
	internal class GanttThemeImpl : IGanttTheme
	{
		#region Fields

		private TimelineStyle timelineStyle;
		private GanttStyle ganttStyle;
		private GanttTimelineRenderer renderer;

		#endregion

		#region Constructors

		internal GanttThemeImpl(TimelineStyle timelineStyle, GanttStyle ganttStyle, GanttTimelineRenderer renderer)
		{
			this.timelineStyle = timelineStyle;
			this.ganttStyle = ganttStyle;
			this.renderer = renderer;
		}

		#endregion

		#region IGanttTheme Members

		public GanttStyle GanttStyle
		{
			get { return ganttStyle; }
		}

		public TimelineStyle TimelineStyle
		{
			get { return timelineStyle; }
		}

		public GanttTimelineRenderer Renderer
		{
			get { return renderer; }
		}

		#endregion
	}
}
