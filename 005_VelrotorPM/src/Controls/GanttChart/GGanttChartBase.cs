using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Timeline chart whose timeline draws Gantt bars: the sheet of tasks beside a Gantt
	/// timeline. Subclasses create the timeline through CreateTimelineInstance.
	/// </summary>
	public class GGanttChartBase : GTimelineChart
	{
		public GGanttChartBase()
		{
		}

		/// <summary>
		/// The timeline as a Gantt timeline, with its Gantt renderer and style.
		/// </summary>
		public new GGanttTimelineBase Timeline
		{
			get { return base.Timeline as GGanttTimelineBase; }
		}
	}
}
