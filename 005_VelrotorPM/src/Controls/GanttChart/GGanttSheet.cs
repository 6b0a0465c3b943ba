using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// The task sheet of a Gantt chart. It knows the project whose tasks it shows, so pasted rows
	/// can be checked against the project's resources.
	/// </summary>
	public class GGanttSheet : GDataTreeView
	{
		private Project project;

		public GGanttSheet()
		{
		}

		/// <summary>
		/// The project of the bound tasks; the chart sets it with the data source.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public Project Project
		{
			get { return this.project; }
			set { this.project = value; }
		}
	}
}
