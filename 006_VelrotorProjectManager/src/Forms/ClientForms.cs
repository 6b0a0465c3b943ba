using System.Windows.Forms;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Forms.Dialogs;

namespace Velrotor.ProjectManager.Forms
{
	/// <summary>
	/// Helpers for displaying some of the PM forms.
	/// </summary>
	internal class ClientForms
	{
		/// <summary>
		/// Looks for the help file next to the assembly that defines the control's type; a null
		/// keyword opens the file without a topic.
		/// </summary>
		internal static void ShowHelp(Control control, string keyword)
		{
			// CHM file is located in the same directory as executable
			System.IO.FileInfo info = new System.IO.FileInfo(control.GetType().Assembly.Location);
			string chmPath = System.IO.Path.Combine(info.DirectoryName, "ProjectManager.chm");
			if (keyword == null)
			{
				Help.ShowHelp(control, chmPath);
			}
			else
			{
				Help.ShowHelp(control, chmPath, keyword);
			}
		}
		
		internal static DialogResult ShowTask(Velrotor.PM.Model.Task task)
		{
			return ShowTask(task, 0);
		}

		internal static DialogResult ShowTask(Velrotor.PM.Model.Task task, int tabIndex)
		{
			// The dialog is disposed once it closes, and its result is returned to the caller.
			using (TaskForm form = new TaskForm())
			{
				form.Task = task; 
				// The single-argument overload passes 0, opening the first tab.
				form.InitialTabIndex = tabIndex;
				return form.ShowDialog();
			}
		}
		/// <summary>
		/// Show the specified link.
		/// </summary>
		/// <param name="link">Link to show.</param>
		internal static DialogResult ShowLink(Velrotor.PM.Model.Link link)
		{
			// The link is assigned before the dialog opens so the form can show it.
			using (Velrotor.ProjectManager.Forms.Dialogs.LinkForm form = new Velrotor.ProjectManager.Forms.Dialogs.LinkForm())
			{
				form.Link = link; 
				return form.ShowDialog();
			}
		}
		
		/// <summary>
		/// Show project properties for the given project.
		/// </summary>
		internal static DialogResult ShowProject(Velrotor.PM.Model.Project project)
		{
			using (Velrotor.ProjectManager.Forms.Dialogs.ProjectForm form = new Velrotor.ProjectManager.Forms.Dialogs.ProjectForm())
			{
				// The project is assigned before showing the dialog; disposal follows closing.
				form.Project = project;
				return form.ShowDialog();
			}
		}


	}
}
