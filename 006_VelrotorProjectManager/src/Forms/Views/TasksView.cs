/*
 * Shows the project's tasks in a Gantt chart as one desktop view, tied to the open document, the
 * undo service, the shared toolbar actions and printing. The constructor builds the print, sheet
 * and context-menu helpers and subscribes to document events. OnInit then fetches the desktop,
 * registers an undo manager, binds the toolbar actions, applies user settings and loads the
 * current project. Showing and hiding the view switches the helpers, the undo manager and the
 * Gantt tool strip on and off. Document load and new rebind project, theme and settings, while
 * save writes the timeline zoom and start date back for SetProject to restore later.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.GanttChart.Printing;
using Velrotor.ProjectManager.Forms.Services;
using Velrotor.Forms.Controls.Grids;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.Forms.Printing;
using Velrotor.Forms;
using System.Drawing.Printing;
using Velrotor.ProjectManager.Forms.Themes;
using System.Globalization;
using System.Threading;

using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.ProjectManager.Documents;
using Velrotor.ProjectManager.Util;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Views {
	public class TasksView : ViewControl {

		private System.ComponentModel.IContainer components;
		private Velrotor.ProjectManager.Forms.Controls.PGanttChart ganttChart;
		/// <summary>
		/// Kept as one delegate instance so SetProject attaches and detaches the same handler on
		/// the document.
		/// </summary>
		private EventHandler nationalSettingsChanged;
		private IDocument document;
		private Forms.Services.IDesktop desktop;
		private IUndoService undoService;
		/// <summary>
		/// Project currently shown; null until SetProject receives one, and read for its name by
		/// the print and export handlers.
		/// </summary>
		private Project project;
		/// <summary>
		/// Undo manager for this view, added once to the undo service and made current only while
		/// the view is shown.
		/// </summary>
		private GanttChartUndoManager undoManager;
		private Velrotor.ProjectManager.Forms.Services.IAction unindentAction;
		private Velrotor.ProjectManager.Forms.Services.IAction indentAction;
		private Velrotor.ProjectManager.Forms.Services.IAction moveUpAction;
		private Velrotor.ProjectManager.Forms.Services.IAction moveDownAction;
		private Velrotor.ProjectManager.Forms.Services.IAction zoomInAction;
		private Velrotor.ProjectManager.Forms.Services.IAction zoomOutAction;
		private Velrotor.ProjectManager.Forms.Services.IAction exportToPDFAction;
		private Velrotor.ProjectManager.Forms.Services.IAction exportToWordAction;
		private Velrotor.ProjectManager.Forms.Services.IAction exportToExcelAction;
		private Velrotor.ProjectManager.Forms.Services.IToolStripComboBox themeCombo;
		private GanttPrintPreviewForm previewForm;
		private GanttPageSetupForm pageSetupForm;
		private GanttPrintDocument printDocument;
		/// <summary>
		/// Sheet helper that performs indent, move, cut, copy, paste and delete on the chart's
		/// sheet; menus and toolbar handlers all go through it.
		/// </summary>
		private GanttSheetSupport support;
		private GanttSheetContextMenuSupport sheetMenuSupport;
		private GanttTimelineContextMenuSupport timelineMenuSupport;		
		
		/// <summary>
		/// Designer-owned components are released only on an explicit Dispose, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent() {
			this.ganttChart = new Velrotor.ProjectManager.Forms.Controls.PGanttChart();
			this.SuspendLayout();
			// 
			// ganttChart
			// 
			this.ganttChart.BackColor = System.Drawing.SystemColors.Control;
			this.ganttChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ganttChart.Location = new System.Drawing.Point( 7, 7 );
			this.ganttChart.Name = "ganttChart";
			this.ganttChart.Size = new System.Drawing.Size( 322, 247 );
			this.ganttChart.SplitterDistance = 180;
			this.ganttChart.TabIndex = 0;
			// 
			// TasksView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.ganttChart );
			this.Name = "TasksView";
			this.Padding = new System.Windows.Forms.Padding( 7 );
			this.Size = new System.Drawing.Size( 336, 261 );
			this.ResumeLayout( false );
		}


        public TasksView()
        {
            InitializeComponent();
            // Created before the design-time check, so the field exists even when the rest of the
            // constructor is skipped.
            nationalSettingsChanged = new EventHandler(this.document_NationalSettingsChanged);

            // The designer host has no ClientContext, so nothing past the designer layout may run
            // there. DesignMode is not set yet in a constructor, so the usage mode tells.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }
            // These handlers use the action fields filled by InitializeToolStrip, so a document
            // event before OnInit would find them still null.
            document = ClientContext.Document;
            document.New += new EventHandler(document_New);
            document.Load += document_Load;
            document.Save += document_Save;
            document.Close += document_Close;

            // print
            printDocument = new GanttPrintDocument(ganttChart);
            // Landscape becomes the default only when at least one printer is installed; otherwise
            // the page settings are left as they are.
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                printDocument.DefaultPageSettings.Landscape = true;
            }
            pageSetupForm = new GanttPageSetupForm();
            pageSetupForm.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(pageSetupForm_HelpButtonClicked);

            previewForm = new GanttPrintPreviewForm();
            previewForm.Icon = Properties.Resources.Icon_Chart;
            // The preview is given the same page-setup form the PageSetup action opens, so both
            // work on one instance.
            previewForm.PageSetupForm = pageSetupForm;

            // sheet
            support = new GanttSheetSupport();
            support.DataGridView = ganttChart.Sheet;
            support.RowPasteMode = DGVRowPasteMode.InsertCopy;
            support.ConfirmDelete = true;

            sheetMenuSupport = new GanttSheetContextMenuSupport();
            sheetMenuSupport.DataGridView = ganttChart.Sheet;
            // Both context-menu helpers share this one support object, so menu and toolbar
            // commands act on the sheet alike.
            sheetMenuSupport.Support = support;

            timelineMenuSupport = new GanttTimelineContextMenuSupport();
            timelineMenuSupport.Timeline = ganttChart.Timeline;
            timelineMenuSupport.SheetSupport = support;

            // Saving user settings reapplies them here, so option changes reach an open chart at
            // once.
            Properties.Settings.Default.SettingsSaving += new System.Configuration.SettingsSavingEventHandler(Default_SettingsSaving);
        }

		/// <summary>
		/// Copies user settings onto the sheet, timeline and the shared default formats, then
		/// repaints; called from OnInit, document load/new and every settings save.
		/// </summary>
		private void ApplySettings()
		{
			this.support.ConfirmDelete = Settings.Default.ConfirmDeletes;
			this.ganttChart.Sheet.ShowLines = Settings.Default.ShowTreeLines;
			this.ganttChart.Timeline.ShowProjectStartAndFinish = Settings.Default.ShowProjectStartAndFinish;
			this.ganttChart.Sheet.EnableHeadersVisualStyles = Settings.Default.EnableSheetVisualStyles;
			this.ganttChart.Timeline.GanttStyle.DropShadows = Settings.Default.DrawShadows;
			// Pattern 0 clears the format, 1 and 2 pick fixed format strings, and any other value
			// matches no case and leaves the previous format in place. The format is set on the
			// type, so it applies to every Length shown, not only this chart.
			switch ( Settings.Default.LengthPattern )
			{
				case 0:
					Length.DefaultFormat = null;
					break;

				case 1:
					Length.DefaultFormat = "#,##0.###s";
					break;

				case 2:
					Length.DefaultFormat = "l";
					break;
			}
			switch ( Settings.Default.WorkPattern )
			{
				case 0:
					Work.DefaultFormat = null;
					break;

				case 1:
					Work.DefaultFormat = "#,##0.###s";
					break;

				case 2:
					Work.DefaultFormat = "l";
					break;
			}
			// All three controls are repainted so cells and bars pick up the new formats and
			// styles.
			this.ganttChart.Sheet.Invalidate();
			this.ganttChart.Timeline.Invalidate();
			this.ganttChart.Invalidate();
		}
        /// <summary>
        /// Applies a named theme to the chart and print style, keeps the combo in step and stores
        /// the name in the document's chart settings.
        /// </summary>
        private void ApplyTheme(string name) {
            ITheme theme = desktop.ThemeManager.Themes[name];
            // An unknown name changes neither chart nor combo, yet it is still stored in the chart
            // settings below.
            if (theme != null) {
                ganttChart.ApplyTheme(theme.ChartTheme);
                printDocument.Style = theme.ChartPrintStyle;

                // Skips the assignment when the combo already shows this theme, so the combo,
                // SetTheme, ThemeChanged and ApplyTheme chain is not started again.
                if (!Object.Equals(themeCombo.SelectedItem, theme.Name)) {
                    themeCombo.SelectedItem = theme.Name;
                }
            }

            if (document.ChartSettings != null) {
                document.ChartSettings.ThemeName = name;
            }

			// Reasserts the user's shadow choice once the theme has been applied.
			this.ganttChart.Timeline.GanttStyle.DropShadows = Settings.Default.DrawShadows;
        }

		/// <summary>
		/// Swaps the shown project: detaches from the old one's national-settings event, restores
		/// saved timeline state, then hands the project to the chart last.
		/// </summary>
		private void SetProject( Project newProject )
		{
			if (project != null)
			{
				ClientContext.Document.NationalSettingsChanged -= nationalSettingsChanged;
			}
			
			// The chart is emptied first, so the timeline values below are set while no project is
			// attached.
			ganttChart.Project = null;
			project = newProject;
			
			if (project != null)
			{
				// A negative zoom or DateTime.MinValue marks a value never saved, and the
				// timeline's current value is kept.
				if (document.ChartSettings.TimescaleZoom >= 0)
				{
					ganttChart.Timeline.TimescaleZoom = document.ChartSettings.TimescaleZoom;
				}
				if (document.ChartSettings.TimescaleStartDate != DateTime.MinValue)
				{
					ganttChart.Timeline.StartDate = document.ChartSettings.TimescaleStartDate;
				}

				// CurrentDate is saved in Project.
				ganttChart.Timeline.CurrentDate = project.CurrentDate;

				// Attached only while a project is shown, matching the detach at the top.
				ClientContext.Document.NationalSettingsChanged += nationalSettingsChanged;
				UpdateNationalSettings();
			}

			ganttChart.Project = project;
		}

		private void UpdateNationalSettings()
		{
			// CurrentCulture is cloned because the current culture may be read-only; the clone is
			// writable. Only the currency symbol and positive pattern come from the document, so
			// everything else keeps the user's locale.
			CultureInfo culture = CultureInfo.CurrentCulture.Clone() as CultureInfo;
			culture.NumberFormat.CurrencySymbol = ClientContext.Document.NationalSettings.CurrencySymbol;
			culture.NumberFormat.CurrencyPositivePattern = ClientContext.Document.NationalSettings.CurrencyPositivePattern;
			// Set on the current thread, so formatting on this thread, including the chart's
			// painting, shows the document's currency.
			Thread.CurrentThread.CurrentCulture = culture;
			this.ganttChart.Invalidate();
		}
        /// <summary>
        /// Looks up the desktop's shared actions and hooks this view's handlers to them. Handlers
        /// are added on every call, so it runs once, from OnInit.
        /// </summary>
        private void InitializeToolStrip()
        {
            unindentAction = desktop.Actions[ActionNames.UnindentTask];
            indentAction = desktop.Actions[ActionNames.IndentTask];
            moveUpAction = desktop.Actions[ActionNames.MoveUpTask];
            moveDownAction = desktop.Actions[ActionNames.MoveDownTask];
            zoomInAction = desktop.Actions[ActionNames.ZoomIn];
            zoomOutAction = desktop.Actions[ActionNames.ZoomOut];
            exportToPDFAction = desktop.Actions[ActionNames.ExportToPDF];
            exportToWordAction = desktop.Actions[ActionNames.ExportToWord];
            exportToExcelAction = desktop.Actions[ActionNames.ExportToExcel];


            // Cut, copy and paste need only their handlers attached, so they are not kept in
            // fields.
            IAction cutAction, copyAction, pasteAction;
            cutAction = desktop.Actions[ActionNames.Cut];
            copyAction = desktop.Actions[ActionNames.Copy];
            pasteAction = desktop.Actions[ActionNames.Paste];

            cutAction.Execute += new EventHandler(cutAction_Execute);
            copyAction.Execute += new EventHandler(copyAction_Execute);
            pasteAction.Execute += new EventHandler(pasteAction_Execute);

            unindentAction.Execute += new EventHandler(unindentAction_Execute);
            indentAction.Execute += new EventHandler(indentAction_Execute);
            moveUpAction.Execute += new EventHandler(moveUpAction_Execute);
            moveDownAction.Execute += new EventHandler(moveDownAction_Execute);
            zoomInAction.Execute += new EventHandler(zoomInAction_Execute);
            zoomOutAction.Execute += new EventHandler(zoomOutAction_Execute);
            exportToPDFAction.Execute += new EventHandler(exportToPDFAction_Execute);
            exportToWordAction.Execute += new EventHandler(exportToWordAction_Execute);
            exportToExcelAction.Execute += new EventHandler(exportToExcelAction_Execute);

            StandardActions.Print.Execute += new EventHandler(printAction_Execute);
            StandardActions.PrintPreview.Execute += new EventHandler(printPreviewAction_Execute);
            StandardActions.PageSetup.Execute += new EventHandler(pageSetup_Execute);


            IToolStrip toolStrip = desktop.ToolStripManager.ToolStrips[ToolStripNames.GanttChart];
            // A null result here would surface later, when the combo is filled.
            themeCombo = toolStrip.Items[ActionNames.Theme] as IToolStripComboBox;

            foreach (ITheme theme in desktop.ThemeManager.Themes)
            {
                themeCombo.Items.Add(theme.Name);
            }
            // The handler is attached before the initial selection, so any change event from that
            // selection already goes to SetTheme.
            themeCombo.SelectedIndexChanged += new EventHandler(themeCombo_SelectedIndexChanged);
            themeCombo.SelectedItem = desktop.ThemeManager.CurrentTheme.Name;
        }

		/// <summary>
		/// Runs once per view after construction: collects services, binds actions, applies
		/// settings and loads the project.
		/// </summary>
		protected override void OnInit( EventArgs e ) {
			if ( DesignMode ) {
				return;
			}

			// Sheet and timeline helpers stay off until OnViewShow, so their commands do not act
			// while the view is hidden.
			this.support.Enabled = false;
			this.timelineMenuSupport.Enabled = false;

			desktop = ClientContext.Desktop;
            desktop.ThemeManager.ThemeChanged += ThemeManager_ThemeChanged;
			
			undoService = ClientServices.GetService(typeof(IUndoService)) as IUndoService;

			undoManager = new GanttChartUndoManager();
			// Registered with the service here but made current only in OnViewShow.
			undoService.Managers.Add(undoManager);

			this.InitializeToolStrip();

			unindentAction.Enabled = true;
            indentAction.Enabled = true;
            moveUpAction.Enabled = true;
            moveDownAction.Enabled = true;
            zoomInAction.Enabled = true;
            zoomOutAction.Enabled = true;

			// Splits the chart evenly, e.g. a client width of 336 puts the splitter at 168.
			this.ganttChart.SplitterDistance = this.ClientRectangle.Width / 2;

			// Settings come before SetProject, so the first project is drawn with the user's
			// formats.
			ApplySettings();

			SetProject(ClientContext.Project);
		}

        protected override void OnViewShow(EventArgs e)
        {
            base.OnViewShow(e);
            // While visible, undo and redo go to this view's manager; OnViewHide clears it again.
            undoService.CurrentManager = undoManager;
            this.support.Enabled = true;
            this.timelineMenuSupport.Enabled = true;
            desktop.ToolStripManager.ToolStrips[ToolStripNames.GanttChart].Enabled = true;
        }

        protected override void OnViewHide(EventArgs e)
        {
            base.OnViewHide(e);
            support.Enabled = false;
            timelineMenuSupport.Enabled = false;
            undoService.CurrentManager = null;
            desktop.ToolStripManager.ToolStrips[ToolStripNames.GanttChart].Enabled = false;
        }


        # region Toolstrip handler

        /// <summary>
        /// Zoom out raises TimescaleZoom by one, e.g. 3 becomes 4; zoom in below lowers it by one.
        /// </summary>
        private void zoomOutAction_Execute(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }
            GGanttTimeline timeline = ganttChart.Timeline;
            timeline.TimescaleZoom = timeline.TimescaleZoom + 1;
        }

        private void zoomInAction_Execute(object sender, EventArgs e)
        {
            GGanttTimeline timeline = ganttChart.Timeline;
            timeline.TimescaleZoom = timeline.TimescaleZoom - 1;
        }

        /// <summary>
        /// With whole rows selected all of them move; otherwise only the row holding the current
        /// cell does. Outdent below follows the same rule.
        /// </summary>
        private void indentAction_Execute(object sender, EventArgs e)
        {
            if (support.DataGridView.SelectedRows.Count > 0)
            {
                support.IndentSelectedRows();
            }
            else
            {
                support.IndentCurrentRow();
            }
        }

        private void unindentAction_Execute(object sender, EventArgs e)
        {
            if (support.DataGridView.SelectedRows.Count > 0)
            {
                support.OutdentSelectedRows();
            }
            else
            {
                support.OutdentCurrentRow();
            }
        }

        private void moveUpAction_Execute(object sender, EventArgs e)
        {
            support.MoveUpCurrentRow();
        }

        private void moveDownAction_Execute(object sender, EventArgs e)
        {
            support.MoveDownCurrentRow();
        }

        /// <summary>
        /// The page-setup form is pointed at the print document each time, so its changes land in
        /// the settings used for preview, print and PDF.
        /// </summary>
        private void pageSetup_Execute(object sender, EventArgs e)
        {
            pageSetupForm.Document = printDocument;
            pageSetupForm.ShowDialog();
        }

        private void printPreviewAction_Execute(object sender, EventArgs e)
        {
            // With no printer installed the user gets an alert and no preview opens.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                FormMessages.Alert(Properties.Resources.Text_NoPrintersInstalled);
                return;
            }

            // Needs a project: its name is copied into the print document before each preview,
            // print or PDF export.
            printDocument.ProjectName = project.Name;
            previewForm.Document = printDocument;
            previewForm.ShowDialog();
        }

        private void printAction_Execute(object sender, EventArgs e)
        {
            printDocument.ProjectName = project.Name;
            previewForm.Document = printDocument;
            // The print dialog belongs to the preview form, and printing starts only when it
            // closes with OK.
            if (previewForm.PrintDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                printDocument.Print();
            }
        }

        private void pasteAction_Execute(object sender, EventArgs e)
        {
            support.PasteRows();
        }

        private void copyAction_Execute(object sender, EventArgs e)
        {
            support.CopyRows();
        }

        private void cutAction_Execute(object sender, EventArgs e)
        {
            support.CutRows();
        }

		# endregion


        #region Document Events

        /// <summary>
        /// A loaded document restores its own stored theme, while a new one below takes the
        /// desktop's current theme.
        /// </summary>
        void document_Load(object sender, EventArgs e)
        {
            SetProject(ClientContext.Project);
            exportToPDFAction.Enabled = true;
            exportToWordAction.Enabled = true;
            exportToExcelAction.Enabled = true;
            ApplyTheme(document.ChartSettings.ThemeName);
            ApplySettings();
        }

        void document_New(object sender, EventArgs e)
        {
            SetProject(ClientContext.Project);
            exportToPDFAction.Enabled = true;
            exportToWordAction.Enabled = true;
            exportToExcelAction.Enabled = true;
            ApplyTheme(desktop.ThemeManager.CurrentTheme.Name);
            ApplySettings();
        }

        /// <summary>
        /// Writes the timeline's zoom and start date into the chart settings, where SetProject
        /// reads them on the next load.
        /// </summary>
        void document_Save(object sender, EventArgs e)
        {
            document.ChartSettings.TimescaleZoom = ganttChart.Timeline.TimescaleZoom;
            document.ChartSettings.TimescaleStartDate = ganttChart.Timeline.StartDate;
        }

        /// <summary>
        /// Exports stay off until a document is loaded or created again.
        /// </summary>
        void document_Close(object sender, EventArgs e)
        {
            exportToPDFAction.Enabled = false;
            exportToWordAction.Enabled = false;
            exportToExcelAction.Enabled = false;
        }

        private void document_NationalSettingsChanged( object sender, EventArgs e )
        {
            UpdateNationalSettings();
        }

        /// <summary>
        /// Only asks the theme manager to switch; the chart follows through
        /// ThemeManager_ThemeChanged.
        /// </summary>
        private void themeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            desktop.ThemeManager.SetTheme(themeCombo.SelectedItem.ToString());
        }


        void ThemeManager_ThemeChanged(object sender, EventArgs e) {
            ApplyTheme(desktop.ThemeManager.CurrentTheme.Name);
        }

        void Default_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ApplySettings();
        }

        /// <summary>
        /// Opens the page-setup help topic relative to this view.
        /// </summary>
        void pageSetupForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ClientForms.ShowHelp(this, "Printing/PageSetup.html");
        }

        #endregion Document Events

        #region Test Actions

        /// <summary>
        /// Builds a performance test over the chart and runs it.
        /// </summary>
        private void testAction_Execute(object sender, EventArgs e)
        {
            TestPerformance performance = new TestPerformance(ganttChart);
            performance.Run();
        }

        private void testSerializable_Execute(object sender, EventArgs e)
        {
            TestSerializable serializable = new TestSerializable(ganttChart);
            serializable.Run();
        }

        #endregion Test Actions


        /// <summary>
        /// Excel export reads only the sheet grid, so the timeline and print settings play no part
        /// in it.
        /// </summary>
        private void exportToExcelAction_Execute(object sender, EventArgs e)
        {
            ExcelExporter exporter = new ExcelExporter();
            exporter.ExportToExcel(this.ganttChart.Sheet);
        }

        /// <summary>
        /// PDF and Word exports render through the print document, so page setup and the theme's
        /// print style apply to them.
        /// </summary>
        private void exportToPDFAction_Execute(object sender, EventArgs e)
        {
            printDocument.ProjectName = project.Name;
            PdfExporter exporter = new PdfExporter();
            exporter.ExportToPdf(printDocument);
        }

        private void exportToWordAction_Execute(object sender, EventArgs e)
        {
            // The project name is passed as a separate argument here instead of being set on the
            // print document.
            WordExporter exporter = new WordExporter();
            exporter.ExportToWord(printDocument, project.Name);
        }
    }
}
