using System;
using System.Diagnostics;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;

namespace Velrotor.ProjectManager.Forms.Views
{
    class TestPerformance
    {
        private GGanttChart chart;
        public TestPerformance(GGanttChart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Adds a batch of tasks to the chart's project and reports in the debug output how long
        /// the chart took to take them in.
        /// </summary>
        public void Run()
        {
            Project project = chart.Project;

            Stopwatch watch = Stopwatch.StartNew();
            for (int i = 0; i < 500; i++)
            {
                Task task = new Task();
                task.Name = "Task " + i;
                project.Tasks.Add(task);
            }
            chart.Refresh();
            watch.Stop();

            Debug.WriteLine(String.Format("{0} tasks added in {1} ms", 500, watch.ElapsedMilliseconds));
        }
    }
}
