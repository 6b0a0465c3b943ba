/*
 * Event handler signatures for Gantt chart link and task events. Each takes the sender and an
 * argument type of matching name, such as GanttTaskDragEventArgs for task drags or
 * GanttLinkCancelEventArgs for cancelable link events.
 */
namespace Velrotor.PM.Controls.GanttChart
{
	public delegate void GanttLinkCancelEventHandler(object sender, GanttLinkCancelEventArgs e);

	public delegate void GanttLinkEventHandler(object sender, GanttLinkEventArgs e);

	public delegate void GanttLinkMouseEventHandler(object sender, GanttLinkMouseEventArgs e);

	public delegate void GanttTaskCancelEventHandler(object sender, GanttTaskCancelEventArgs e);

	public delegate void GanttTaskDragEventHandler(object sender, GanttTaskDragEventArgs e);

	public delegate void GanttTaskEventHandler(object sender, GanttTaskEventArgs e);

	public delegate void GanttTaskMergeEventHandler(object sender, GanttTaskMergeEventArgs e);

	public delegate void GanttTaskMouseEventHandler(object sender, GanttTaskMouseEventArgs e);
}
