/*
 * Builds the main window's command surface: six top-level menus, their entries, and two tool
 * strips, all driven by action objects. The constructor wraps the WinForms MenuStrip in
 * MenuStripImpl, whose item-added handler appends each wrapped item to the real menu and adds its
 * action to the shared action collection, so that collection must exist first. One action object
 * can back both a menu item and a toolbar button, as Open, Save, Print, Cut, Copy, Paste and the
 * export actions do. The view and theme managers are built last and are reached only through the
 * IDesktop properties.
 */
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Collections;
using Velrotor.Forms;
using Velrotor.Globalization;
using Velrotor.ProjectManager.Forms.Themes;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Services
{
	internal class DesktopImpl : IDesktop
	{
		#region Fields

		/// <summary>
		/// Host panel for document views, handed to ViewManagerImpl.
		/// </summary>
		private Panel contentPanel;
		/// <summary>
		/// Container handed to ToolStripManagerImpl for the tool strips built in InitActions.
		/// </summary>
		private ToolStripContainer toolStripContainer;
		/// <summary>
		/// Wrapper over the form's MenuStrip; items added to its Items collection are appended to
		/// the WinForms menu as well.
		/// </summary>
		private IMenuStrip menuStrip;
		private IToolStripManager toolStripManager;
		private IViewManager viewManager;
		private IThemeManager themeManager;

		/// <summary>
		/// Top-level menus set by InitMenu and filled by InitActions, so they are null until
		/// InitMenu has run.
		/// </summary>
		private IToolStripMenuItem fileMenuItem;
		private IToolStripMenuItem editMenuItem;
		private IToolStripMenuItem viewMenuItem;
		private IToolStripMenuItem projectMenuItem;
		private IToolStripMenuItem toolsMenuItem;
		private IToolStripMenuItem helpMenuItem;

		/// <summary>
		/// Gets the action of each item added to menuStrip.Items through MenuStripImpl's item-added
		/// handler; the Actions property hands it out.
		/// </summary>
		private ActionCollectionImpl actions;

		#endregion

		#region Constructors

		internal DesktopImpl(Panel contentPanel, ToolStripContainer toolStripContainer, MenuStrip menuStrip)
		{
			this.contentPanel = contentPanel;
			this.toolStripContainer = toolStripContainer;
			this.menuStrip = new MenuStripImpl(this, menuStrip);
			// Must be set before InitMenu: each top-level menu added to menuStrip.Items makes
			// MenuStripImpl cast Actions to ActionCollectionImpl and call Add on it, which would
			// throw on a null field.
			this.actions = new ActionCollectionImpl();

			// Top-level menus must exist before the tool strip manager is built, and InitActions
			// needs both, so these four steps keep this order.
			InitMenu();
			// InitActions reads toolStripManager through the ToolStripManager property, so it must
			// be assigned before that call or the toolbar setup hits a null reference.
			this.toolStripManager = new ToolStripManagerImpl(this, this.toolStripContainer, menuStrip);
			InitActions();
			// Inside this constructor the name menuStrip means the WinForms parameter, not the
			// wrapper field, so this call and the tool strip manager get the raw form menu.
			this.viewManager = new ViewManagerImpl(this, this.contentPanel, menuStrip);
			this.themeManager = new ThemeManagerImpl();
		}

		#endregion

		/// <summary>
		/// Creates the six top-level menus and appends them in the order File, Edit, View, Project,
		/// Tools, Help. Each is built by the name-and-text overload, which also gives it an
		/// imageless ActionImpl with that name.
		/// </summary>
		private void InitMenu()
		{
			// The first argument becomes both the item's Name and its action's name; the second is
			// the shown text, from shared command texts or this project's resources.
			fileMenuItem = menuStrip.CreateMenuItem("File", StandardCommandTexts.File);
			editMenuItem = menuStrip.CreateMenuItem("Edit", StandardCommandTexts.Edit);
			viewMenuItem = menuStrip.CreateMenuItem("View", StandardCommandTexts.View);
			projectMenuItem = menuStrip.CreateMenuItem("Project", Resources.Text_Project);
			toolsMenuItem = menuStrip.CreateMenuItem("Tools", StandardCommandTexts.Tools);
			helpMenuItem = menuStrip.CreateMenuItem("Help", StandardCommandTexts.Help);

			menuStrip.Items.Add(fileMenuItem);
			menuStrip.Items.Add(editMenuItem);
			menuStrip.Items.Add(viewMenuItem);
			menuStrip.Items.Add(projectMenuItem);
			menuStrip.Items.Add(toolsMenuItem);
			menuStrip.Items.Add(helpMenuItem);
		}

		/// <summary>
		/// Creates the actions, hangs menu entries under the menus from InitMenu, then builds the
		/// Standard and GanttChart tool strips. Where a command shows in both a menu and a toolbar,
		/// the same action object is passed to both, and CreateMenuItem copies its text, image and
		/// enabled flag onto the menu item.
		/// </summary>
		private void InitActions()
		{
			IAction actionFileNew = CreateAction(ActionNames.New, StandardCommandTexts.New, StandardImages.New);
			IAction actionFileOpen = CreateAction(ActionNames.Open, StandardCommandTexts.Open, StandardImages.Open);
			IAction actionFileSave = CreateAction(ActionNames.Save, StandardCommandTexts.Save, StandardImages.Save);
			// Labels for commands such as Save As, Page Setup, Properties, Options and Move
			// Project get "..." appended to the resource text; a null image leaves the item with
			// no icon.
			IAction actionFileSaveAs = CreateAction(ActionNames.SaveAs, StandardCommandTexts.SaveAs + "...", null);
			IAction actionFileExportToPDF = CreateAction(ActionNames.ExportToPDF, Resources.Text_ExportToPDF, StandardImages.PDFIcon);
			IAction actionFileExportToWord = CreateAction(ActionNames.ExportToWord, Resources.Text_ExportToWord, StandardImages.WordIcon);
			IAction actionFileExportToExcel = CreateAction(ActionNames.ExportToExcel, Resources.Text_ExportToExcel, StandardImages.ExcelIcon);
			IAction actionFileClose = CreateAction(ActionNames.Close, StandardCommandTexts.Close, null);
			IAction actionFileExit = CreateAction(ActionNames.Exit, StandardCommandTexts.Exit, null);
			// The four-argument overload is called with enabled false, so Print Preview, Print,
			// Cut, Copy and Paste are created disabled.
			IAction actionFilePrintPreview = CreateAction(ActionNames.PrintPreview, StandardCommandTexts.PrintPreview, StandardImages.PrintPreview, false);
			IAction actionFilePrint = CreateAction(ActionNames.Print, StandardCommandTexts.Print, StandardImages.Print, false);
			IAction actionFilePageSetup = CreateAction(ActionNames.PageSetup, StandardCommandTexts.PageSetup + "...", null);
			IAction actionEditCut = CreateAction(ActionNames.Cut, StandardCommandTexts.Cut, StandardImages.Cut, false);
			IAction actionEditCopy = CreateAction(ActionNames.Copy, StandardCommandTexts.Copy, StandardImages.Copy, false);
			IAction actionEditPaste = CreateAction(ActionNames.Paste, StandardCommandTexts.Paste, StandardImages.Paste, false);
			IAction actionProjectProperties = CreateAction(ActionNames.ProjectProperties, StandardCommandTexts.Properties + "...", null);
			// Project images from Resources go through MakeTransparent so their magenta pixels
			// become transparent; StandardImages are used as they are.
			IAction actionProjectMoveProject = CreateAction(ActionNames.MoveProject, Resources.Text_MoveProject + "...", MakeTransparent(Resources.Image_MonthlyView));
			IAction actionToolsOptions = CreateAction(ActionNames.Options, StandardCommandTexts.Options + "...", null);
			IAction actionHelpContents = CreateAction(ActionNames.HelpContents, StandardCommandTexts.Contents, StandardImages.Help);
			// The About label is built at run time as the shared About text, a space, then
			// Application.ProductName.
			IAction actionHelpAbout = CreateAction(ActionNames.HelpAbout, StandardCommandTexts.About + " " + Application.ProductName, null);
			IAction actionRegisterProduct = CreateAction("RegisterProduct", Resources.Text_RegisterProduct + "...", null);

			// Tasks and Resources are placed only on the Standard tool strip, not in any menu.
			IAction actionTasks       = CreateAction(ActionNames.Tasks, Resources.Text_Tasks, MakeTransparent(Resources.Image_Calendar));
			IAction actionResources   = CreateAction(ActionNames.Resources, Resources.Text_Resources, MakeTransparent(Resources.Image_BookAddress));

			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileNew));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileOpen));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileSave));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileSaveAs));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileClose));
			fileMenuItem.Items.Add(menuStrip.CreateSeparator());

			// Export is a plain submenu with no command of its own; it is added to File before its
			// three export entries are added to it.
			IToolStripMenuItem exportMenuItem = menuStrip.CreateMenuItem("Export", StandardCommandTexts.Export);
			fileMenuItem.Items.Add(exportMenuItem);
			exportMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileExportToExcel));
			exportMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileExportToWord));
			exportMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileExportToPDF));

			fileMenuItem.Items.Add(menuStrip.CreateSeparator());
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFilePageSetup));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFilePrintPreview));
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFilePrint));
			fileMenuItem.Items.Add(menuStrip.CreateSeparator());
			fileMenuItem.Items.Add(menuStrip.CreateMenuItem(actionFileExit));

			editMenuItem.Items.Add(menuStrip.CreateSeparator());
			editMenuItem.Items.Add(menuStrip.CreateMenuItem(actionEditCut));
			editMenuItem.Items.Add(menuStrip.CreateMenuItem(actionEditCopy));
			editMenuItem.Items.Add(menuStrip.CreateMenuItem(actionEditPaste));

			projectMenuItem.Items.Add(menuStrip.CreateMenuItem(actionProjectProperties));
			projectMenuItem.Items.Add(menuStrip.CreateMenuItem(actionProjectMoveProject));

			toolsMenuItem.Items.Add(menuStrip.CreateMenuItem(actionToolsOptions));

			helpMenuItem.Items.Add(menuStrip.CreateMenuItem(actionHelpContents));
			helpMenuItem.Items.Add(menuStrip.CreateSeparator());
			helpMenuItem.Items.Add(menuStrip.CreateMenuItem(actionHelpAbout));

			// Each strip is added to the manager's collection and then read back by the same
			// ToolStripNames key, so the names given to CreateToolStrip must match the lookups
			// below.
			ToolStripManager.ToolStrips.Add(ToolStripManager.CreateToolStrip(ToolStripNames.Standard, Resources.Text_Standard));
			ToolStripManager.ToolStrips.Add(ToolStripManager.CreateToolStrip(ToolStripNames.GanttChart, Resources.Text_GanttChart));

			IToolStrip toolStripStandard = ToolStripManager.ToolStrips[ToolStripNames.Standard];
			toolStripStandard.Visible = true;
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFileOpen));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFileSave));
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFilePrintPreview));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFilePrint));
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionEditCut));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionEditCopy));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionEditPaste));
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionTasks));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionResources));
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFileExportToPDF));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFileExportToWord));
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionFileExportToExcel));
			toolStripStandard.Items.Add(toolStripStandard.CreateSeparator());
			toolStripStandard.Items.Add(toolStripStandard.CreateButton(actionHelpContents));

			IToolStrip toolStripGanttChart = ToolStripManager.ToolStrips[ToolStripNames.GanttChart];
			toolStripGanttChart.Visible = true;

			// The Gantt chart commands are created only after both strips exist, appear only as
			// toolbar buttons, and all six start disabled.
			IAction actionTasksUnindentTask = CreateAction(ActionNames.UnindentTask, Resources.Text_OutdentTask, StandardImages.ArrowLeft3, false);
			IAction actionTasksIndentTask = CreateAction(ActionNames.IndentTask, Resources.Text_IndentTask, StandardImages.ArrowRight3, false);
			IAction actionTasksMoveUpTask = CreateAction(ActionNames.MoveUpTask, Resources.Text_MoveUpTask, StandardImages.ArrowUp3, false);
			IAction actionTasksMoveDownTask = CreateAction(ActionNames.MoveDownTask, Resources.Text_MoveDownTask, StandardImages.ArrowDown3, false);
			IAction actionViewZoomIn = CreateAction(ActionNames.ZoomIn, StandardCommandTexts.ZoomIn, StandardImages.ZoomIn, false);
			IAction actionViewZoomOut = CreateAction(ActionNames.ZoomOut, StandardCommandTexts.ZoomOut, StandardImages.ZoomOut, false);

			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionTasksUnindentTask));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionTasksIndentTask));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionTasksMoveUpTask));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionTasksMoveDownTask));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateSeparator());
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionViewZoomIn));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateButton(actionViewZoomOut));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateSeparator());
			// Theme selection ends the Gantt strip as a label with a trailing colon followed by a
			// combo box named ActionNames.Theme, not an action button.
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateLabel(Resources.Text_Theme + ":"));
			toolStripGanttChart.Items.Add(toolStripGanttChart.CreateComboBox(ActionNames.Theme));
		}

		/// <summary>
		/// Bitmap.MakeTransparent changes the bitmap passed in, turning each Color.Magenta pixel
		/// transparent, and the same instance is returned as an Image.
		/// </summary>
		private Image MakeTransparent(Bitmap bitmap)
		{
			bitmap.MakeTransparent(Color.Magenta);
			return bitmap;
		}

		#region IDesktop Members

		/// <summary>
		/// Exposed as the interface; MenuStripImpl casts it back to ActionCollectionImpl to add
		/// actions.
		/// </summary>
		public IActionCollection Actions
		{
			get { return this.actions; }
		}

		public IMenuStrip MenuStrip
		{
			get { return menuStrip; }
		}

		public IToolStripManager ToolStripManager
		{
			get { return toolStripManager; }
		}

		public IViewManager ViewManager
		{
			get { return viewManager; }
		}

		public IThemeManager ThemeManager
		{
			get { return themeManager; }
		}

		/// <summary>
		/// Each call builds a new ActionImpl without adding it to Actions; MenuStripImpl adds an
		/// action there when a menu item carrying it is added to the menu strip's Items.
		/// </summary>
		public IAction CreateAction(string name, string text, Image image)
		{
			return new ActionImpl(name, text, image);
		}

		public IAction CreateAction(string name, string text, Image image, bool enabled)
		{
			return new ActionImpl(name, text, image, enabled);
		}

		#endregion
	}
}
