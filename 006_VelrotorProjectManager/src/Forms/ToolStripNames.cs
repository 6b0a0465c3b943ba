/*
 * String constants naming the standard and Gantt chart tool strips.
 */
namespace Velrotor.ProjectManager.Forms
{
    class ToolStripNames
    {
        public const string Standard = "Standard";
        public const string GanttChart = "GanttChart";
    }
}
