using System;
using System.Windows.Forms;
using Velrotor.ProjectManager.Documents;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Forms.Dialogs;
using Velrotor.ProjectManager.Forms.Services;
using Velrotor.ProjectManager.Forms.Views;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager
{
	/// <summary>
	/// The main window. It registers the document, desktop and undo services, builds the views
	/// over its menu strip, tool strip container and content panel, and starts with a new, empty
	/// project.
	/// </summary>
	public partial class AppForm : Form
	{
		#region Fields

		private DocumentImpl document;
		private DesktopImpl desktop;
		private UndoServiceImpl undoService;

		#endregion

		#region Constructors

		public AppForm()
		{
			InitializeComponent();

			this.Text = Application.ProductName;
			this.Icon = Resources.Icon_Chart;

			// The views subscribe to the document in their constructors and read the desktop and
			// undo service in their Init, so all three are registered before any view exists.
			this.document = new DocumentImpl();
			ClientServices.RegisterService(typeof(IDocument), this.document);

			this.undoService = new UndoServiceImpl();
			ClientServices.RegisterService(typeof(IUndoService), this.undoService);

			this.desktop = new DesktopImpl(this.toolStripContainer.ContentPanel, this.toolStripContainer, this.menuStrip);
			ClientServices.RegisterService(typeof(IDesktop), this.desktop);

			InitializeActions();

			this.desktop.ViewManager.Register(ViewNames.Tasks, Resources.Text_Tasks, typeof(TasksView));
			this.desktop.ViewManager.Register(ViewNames.Resources, Resources.Text_Resources, typeof(ResourcesView));

			// The Resources view reads the project when it is shown, so the project exists first.
			this.document.New();
			this.desktop.ViewManager.Show(ViewNames.Tasks);
		}

		#endregion

		/// <summary>
		/// Hooks the desktop actions that no view handles.
		/// </summary>
		private void InitializeActions()
		{
			this.desktop.Actions[ActionNames.New].Execute += new EventHandler(newAction_Execute);
			this.desktop.Actions[ActionNames.Open].Execute += new EventHandler(openAction_Execute);
			this.desktop.Actions[ActionNames.Save].Execute += new EventHandler(saveAction_Execute);
			this.desktop.Actions[ActionNames.SaveAs].Execute += new EventHandler(saveAsAction_Execute);
			this.desktop.Actions[ActionNames.Close].Execute += new EventHandler(closeAction_Execute);
			this.desktop.Actions[ActionNames.Exit].Execute += new EventHandler(exitAction_Execute);
			this.desktop.Actions[ActionNames.ProjectProperties].Execute += new EventHandler(projectPropertiesAction_Execute);
			this.desktop.Actions[ActionNames.MoveProject].Execute += new EventHandler(moveProjectAction_Execute);
			this.desktop.Actions[ActionNames.Options].Execute += new EventHandler(optionsAction_Execute);
			this.desktop.Actions[ActionNames.HelpContents].Execute += new EventHandler(helpContentsAction_Execute);
			this.desktop.Actions[ActionNames.HelpAbout].Execute += new EventHandler(helpAboutAction_Execute);
			this.desktop.Actions[ActionNames.Tasks].Execute += new EventHandler(tasksAction_Execute);
			this.desktop.Actions[ActionNames.Resources].Execute += new EventHandler(resourcesAction_Execute);
		}

		/// <summary>
		/// Mono places the tool strips added before the window was shown where they were created
		/// and lays out a row only when a strip joins it, so the strips join their panel again
		/// once the window has settled.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			Application.Idle += new EventHandler(Application_Idle);
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(Application_Idle);

			ToolStripPanel panel = this.toolStripContainer.TopToolStripPanel;
			Control[] toolStrips = new Control[panel.Controls.Count];
			panel.Controls.CopyTo(toolStrips, 0);
			foreach (Control toolStrip in toolStrips)
			{
				panel.Controls.Remove(toolStrip);
			}
			foreach (Control toolStrip in toolStrips)
			{
				panel.Join((ToolStrip)toolStrip);
			}
		}

		/// <summary>
		/// Closing the window asks to save a modified project, as Exit does; not when the error
		/// dialog ends the program, whose state may be broken.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			if (!e.Cancel && e.CloseReason != CloseReason.ApplicationExitCall && !AskToSave())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The theme chosen in this session is the one the next start reads.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			Settings.Default.Theme = this.desktop.ThemeManager.CurrentTheme.Name;
			Settings.Default.Save();
		}

		#region Action handlers

		private void newAction_Execute(object sender, EventArgs e)
		{
			if (AskToSave())
			{
				this.document.New();
			}
		}

		/// <summary>
		/// A file that cannot be read is reported, and the open project stays.
		/// </summary>
		private void openAction_Execute(object sender, EventArgs e)
		{
			if (!AskToSave())
			{
				return;
			}
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						this.document.Open(dialog.FileName);
					}
					catch (Exception ex)
					{
						FormMessages.Error(ex.Message);
					}
				}
			}
		}

		private void saveAction_Execute(object sender, EventArgs e)
		{
			SaveDocument();
		}

		private void saveAsAction_Execute(object sender, EventArgs e)
		{
			SaveDocumentAs();
		}

		private void closeAction_Execute(object sender, EventArgs e)
		{
			if (AskToSave())
			{
				this.document.Close();
			}
		}

		private void exitAction_Execute(object sender, EventArgs e)
		{
			this.Close();
		}

		private void projectPropertiesAction_Execute(object sender, EventArgs e)
		{
			ClientForms.ShowProject(ClientContext.Project);
		}

		private void moveProjectAction_Execute(object sender, EventArgs e)
		{
			using (MoveProjectForm form = new MoveProjectForm())
			{
				form.Project = ClientContext.Project;
				form.ShowDialog(this);
			}
		}

		private void optionsAction_Execute(object sender, EventArgs e)
		{
			using (OptionsForm form = new OptionsForm())
			{
				form.ShowDialog(this);
			}
		}

		private void helpContentsAction_Execute(object sender, EventArgs e)
		{
			ClientForms.ShowHelp(this, null);
		}

		private void helpAboutAction_Execute(object sender, EventArgs e)
		{
			using (AboutForm form = new AboutForm())
			{
				form.ShowDialog(this);
			}
		}

		private void tasksAction_Execute(object sender, EventArgs e)
		{
			this.desktop.ViewManager.Show(ViewNames.Tasks);
		}

		private void resourcesAction_Execute(object sender, EventArgs e)
		{
			this.desktop.ViewManager.Show(ViewNames.Resources);
		}

		#endregion

		/// <summary>
		/// Asks whether a modified project is saved first. False when the user cancels, or
		/// cancels the file dialog of a project not saved before.
		/// </summary>
		private bool AskToSave()
		{
			if (!this.document.IsModified)
			{
				return true;
			}
			switch (FormMessages.Question(Resources.Text_SaveChangesQuestion, MessageBoxButtons.YesNoCancel))
			{
				case DialogResult.Yes:
					return SaveDocument();
				case DialogResult.No:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// A project without a file name is saved as a new file. A file that cannot be written is
		/// reported, as on Open, and the project stays as it was.
		/// </summary>
		private bool SaveDocument()
		{
			if (this.document.FileName == null)
			{
				return SaveDocumentAs();
			}
			return Saved(delegate { this.document.Save(); });
		}

		private bool SaveDocumentAs()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return false;
				}
				return Saved(delegate { this.document.SaveAs(dialog.FileName); });
			}
		}

		private static bool Saved(MethodInvoker save)
		{
			try
			{
				save();
				return true;
			}
			catch (Exception ex)
			{
				FormMessages.Error(ex.Message);
				return false;
			}
		}
	}
}
