using Velrotor.Forms;

namespace Velrotor.ProjectManager.Forms.Views
{
	/// <summary>
	/// Undo manager of the Tasks view; the undo service makes it current while that view is shown.
	/// </summary>
	internal class GanttChartUndoManager : IUndoManager
	{
		public GanttChartUndoManager()
		{
		}
	}
}
