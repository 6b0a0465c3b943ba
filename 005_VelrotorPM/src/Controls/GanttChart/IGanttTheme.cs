using System;
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.GanttChart
{
	public interface IGanttTheme
	{
		GanttStyle GanttStyle { get; }

		TimelineStyle TimelineStyle { get; }

		GanttTimelineRenderer Renderer { get; }
	}
}
