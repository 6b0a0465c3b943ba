/*
 * Round-trips a chart's first task through BinaryFormatter in memory and discards the copy, so Run
 * throws if that task or anything it references cannot be serialized or read back.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Velrotor.ProjectManager.Forms.Views
{
    class TestSerializable
    {
        private GGanttChart chart;
        public TestSerializable(GGanttChart chart)
        {
            this.chart = chart;
        }

        public void Run()
        {
            Project project = chart.Project;

            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(ms, project.Tasks[0]);
            // Rewinding to the start lets Deserialize read what Serialize just wrote.
            ms.Position = 0;
            bf.Deserialize(ms);
        }
    }
}
