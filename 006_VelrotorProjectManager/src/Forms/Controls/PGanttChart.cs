using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.ProjectManager.Forms.Controls
{
    /// <summary>
    /// The program's Gantt chart: the base chart with the PGanttSheet, which has all the task
    /// columns and the info icons.
    /// </summary>
    public class PGanttChart : GGanttChart
    {
        public PGanttChart()
        {
        }

        protected override GDataTreeView CreateSheetInstance()
        {
            return new PGanttSheet();
        }
    }
}
