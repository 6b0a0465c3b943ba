/*
 * Each getter of this theme returns a newly constructed SystemGanttStyle,
 * DefaultGanttTimelineRenderer or SystemTimelineStyle, so no two reads share an instance.
 */
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.GanttChart
{
	public class SystemGanttTheme : IGanttTheme
	{
		public GanttStyle GanttStyle
		{
			get
			{
				return new SystemGanttStyle();
			}
		}

		public GanttTimelineRenderer Renderer
		{
			get
			{
				return new DefaultGanttTimelineRenderer();
			}
		}

		public TimelineStyle TimelineStyle
		{
			get
			{
				return new SystemTimelineStyle();
			}
		}
	}
}
