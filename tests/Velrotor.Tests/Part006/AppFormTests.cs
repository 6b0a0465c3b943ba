using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.PM.Controls;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;
using Velrotor.ProjectManager;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Views;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The program's jobs, driven through its main window as the user reaches them: menu items,
	/// toolbar buttons, the task sheet and the theme combo.
	/// </summary>
	[Collection("AppForm")]
	public class AppFormTests
	{
		private readonly AppFixture app;

		public AppFormTests(AppFixture app)
		{
			this.app = app;
		}

		#region Helpers

		private static object Settings
		{
			get { return typeof(AppForm).Assembly.GetType("Velrotor.ProjectManager.Properties.Settings").GetProperty("Default").GetValue(null, null); }
		}

		private void NewProject()
		{
			// the project typed in before is not saved
			if ((bool)Get(Document, "IsModified"))
			{
				AppFixture.Answer("No");
			}
			app.Menu("File", "New").PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Types a value into a cell of the sheet as the user does: make it current, edit, commit.
		/// </summary>
		private static void Type(DataGridView sheet, int row, string column, string text)
		{
			sheet.CurrentCell = sheet.Rows[row].Cells[column];
			// entering the new row adds the item and stays in its cell
			Assert.Equal(new Point(sheet.Columns[column].Index, row), sheet.CurrentCellAddress);
			Assert.True(sheet.BeginEdit(true));
			// the column's own editor, as its cell's EditType names it
			Assert.IsType(sheet.CurrentCell.EditType, sheet.EditingControl);
			sheet.EditingControl.Text = text;
			sheet.NotifyCurrentCellDirty(true);
			Assert.True(sheet.EndEdit());
			Application.DoEvents();
		}

		private static Bitmap Paint(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(control, new object[] { new PaintEventArgs(g, control.ClientRectangle) });
			}
			return bitmap;
		}

		#endregion

		[Fact]
		public void MainWindowHasItsMenusToolbarsAndActions()
		{
			app.Run(() =>
			{
				string[] menus = app.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Name).ToArray();
				Assert.Equal(new[] { "File", "Edit", "View", "Project", "Tools", "Help" }, menus);
				foreach (string name in new[] { "New", "Open", "Save", "SaveAs", "Close", "PageSetup", "PrintPreview", "Print", "Exit" })
				{
					Assert.NotNull(app.Menu("File", name));
				}
				Assert.NotNull(app.Menu("Project", "ProjectProperties"));
				Assert.NotNull(app.Menu("Tools", "Options"));
				Assert.NotNull(app.Menu("Help", "HelpAbout"));

				// both toolbars shown, the Gantt one beside or below the standard one
				ToolStrip standard = app.Toolbar("Standard");
				ToolStrip gantt = app.Toolbar("GanttChart");
				Assert.True(standard.Visible && gantt.Visible);
				Assert.True(app.Toolbars.ClientRectangle.Contains(gantt.Bounds), "Gantt Chart toolbar outside its panel: " + gantt.Bounds);
				Assert.False(standard.Bounds.IntersectsWith(gantt.Bounds));

				// the shown Tasks view has enabled the shared and the Gantt actions
				Assert.True(app.Menu("File", "Print").Enabled);
				Assert.True(app.Menu("Edit", "Copy").Enabled);
				Assert.True(app.Button("GanttChart", "Text_IndentTask").Enabled);

				// View > Toolbars hides and shows a toolbar
				ToolStripMenuItem toolbarsMenu = app.Menu("View").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == Texts.GetString("Text_Toolbars"));
				ToolStripMenuItem standardEntry = (ToolStripMenuItem)toolbarsMenu.DropDownItems["Standard"];
				standardEntry.PerformClick();
				Assert.False(standard.Visible);
				standardEntry.PerformClick();
				Assert.True(standard.Visible && standardEntry.Checked);
			});
		}

		[Fact]
		public void ItemAddedToADropDownButtonShowsInItsList()
		{
			app.Run(() =>
			{
				const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				Assembly program = typeof(AppForm).Assembly;
				object desktop = ClientServices.GetService(program.GetType("Velrotor.ProjectManager.Forms.Services.IDesktop"));
				object strip = Activator.CreateInstance(program.GetType("Velrotor.ProjectManager.Forms.Services.ToolStripImpl"), Any, null, new object[] { desktop, new ToolStrip(), "Test", "Test" }, null);
				object action = Activator.CreateInstance(program.GetType("Velrotor.ProjectManager.Forms.Services.ActionImpl"), Any, null, new object[] { "Drop", "Drop", null }, null);
				object drop = Call(strip, "CreateDropDownButton", action);
				object child = Call(strip, "CreateSeparator");
				((System.Collections.IList)Get(drop, "DropDownItems")).Add(child);
				Assert.Contains((ToolStripItem)Get(child, "toolItem"), ((ToolStripDropDownItem)Get(drop, "toolItem")).DropDownItems.Cast<ToolStripItem>());
			});
		}

		/// <summary>
		/// The help file where ClientForms.ShowHelp looks for it, next to the exe, holds the topic
		/// of each dialog's Help button, as chmls lists them.
		/// </summary>
		[Fact]
		public void HelpFileNextToTheExeHoldsTheDialogsTopics()
		{
			// the test host runs a shadow copy of the exe; its code base is the build's
			string chm = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(AppForm).Assembly.CodeBase).LocalPath), "ProjectManager.chm");
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("chmls", "-n list \"" + chm + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			string[] names;
			using (System.Diagnostics.Process chmls = System.Diagnostics.Process.Start(start))
			{
				names = chmls.StandardOutput.ReadToEnd().Split('\n').Select(line => line.Trim()).ToArray();
				chmls.WaitForExit();
			}
			foreach (string topic in new[] { "Views/Tasks/ProjectProperties.html", "Views/Tasks/CustomizedWorkingTime.html", "Views/Tasks/TaskProperties.html", "Printing/PageSetup.html" })
			{
				Assert.Contains("/" + topic, names);
			}
		}

		[Fact]
		public void NewBindsTheTasksSheetToTheDocumentsProject()
		{
			app.Run(() =>
			{
				PGanttChart chart = Find<PGanttChart>(app.Form);
				Project before = DocumentProject;
				Assert.Same(before, chart.Project);

				NewProject();

				Project project = DocumentProject;
				Assert.NotSame(before, project);
				Assert.Same(project, chart.Project);
				Assert.Same(project.Resources, (ResourceList)Get(Document, "Resources"));

				Assert.IsType<PGanttSheet>(chart.Sheet);
				string[] columns = chart.Sheet.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
				Assert.Equal(new[] { "Info", "Name", "Length", "Start", "Finish", "Work", "Cost", "Progress", "ActualWork", "ActualCost", "ResourceNames", "Notes" }, columns);
				Assert.Same(project.Tasks, chart.Sheet.DataSource);
			});
		}

		[Fact]
		public void TaskTypedIntoTheSheetGetsABarAndAFinish()
		{
			app.Run(() =>
			{
				NewProject();
				PGanttChart chart = Find<PGanttChart>(app.Form);
				Project project = DocumentProject;

				Type(chart.Sheet, 0, "Name", "Design");
				Type(chart.Sheet, 0, "Length", "3d");

				Task task = project.Tasks[0];
				Assert.Equal("Design", task.Name);
				Assert.Equal(3m, task.Length.Value);
				Assert.Equal(project.Calendar.AddLength(task.Start, task.Length), task.Finish);
				Assert.True(task.Finish > task.Start);

				// the bar: the middle of the task's first row differs from an empty row below it
				chart.Timeline.StartDate = task.Start.Date.AddDays(-1);
				using (Bitmap bitmap = Paint(chart.Timeline))
				{
					var math = chart.Timeline.TimelineMath;
					int x = math.GetClientXFromDate(task.Start.AddTicks((task.Finish - task.Start).Ticks / 2));
					int rowHeight = math.GetRowHeight(0);
					int y = math.GridRectangle.Top + rowHeight / 2;
					Assert.NotEqual(bitmap.GetPixel(x, y + 3 * rowHeight), bitmap.GetPixel(x, y));
				}
			});
		}

		/// <summary>
		/// A typed row copied and pasted into a new project: File › New still offers the new row
		/// (Mono's grid stayed "adding" the row left behind and showed none), and the paste into
		/// the empty sheet adds the task.
		/// </summary>
		[Fact]
		public void RowTypedCopiedAndPastedIntoANewProject()
		{
			app.Run(() =>
			{
				NewProject();
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				Type(sheet, 0, "Name", "Design");
				sheet.Rows[0].Selected = true;
				app.Menu("Edit", "Copy").PerformClick();

				NewProject();
				Assert.Equal(1, sheet.Rows.Count);
				Assert.True(sheet.Rows[0].IsNewRow);

				app.Menu("Edit", "Paste").PerformClick();
				Assert.Equal("Design", DocumentProject.Tasks[0].Name);
				Assert.Equal(DocumentProject.Tasks.Count + 1, sheet.Rows.Count);
			});
		}

		[Fact]
		public void IndentMakesTheRowAboveASummary()
		{
			app.Run(() =>
			{
				NewProject();
				PGanttChart chart = Find<PGanttChart>(app.Form);
				Type(chart.Sheet, 0, "Name", "Phase");
				Type(chart.Sheet, 1, "Name", "Step");
				// an empty row takes no children, so both tasks get a length
				chart.Sheet.Rows[0].Cells["Length"].Value = new Length(LengthUnit.Day, 1);
				chart.Sheet.Rows[1].Cells["Length"].Value = new Length(LengthUnit.Day, 2);
				chart.Sheet.CurrentCell = chart.Sheet.Rows[1].Cells["Name"];

				app.Button("GanttChart", "Text_IndentTask").PerformClick();

				Task phase = DocumentProject.Tasks[0];
				Task step = DocumentProject.Tasks[1];
				Assert.Same(phase, step.Parent);
				Assert.Equal(GanttTaskCategory.Summary, phase.Category);
			});
		}

		[Fact]
		public void SwitchingToResourcesAndBackSwapsTheViewAndItsActions()
		{
			app.Run(() =>
			{
				TasksView tasks = Find<TasksView>(app.Form);
				ResourcesView resources = Find<ResourcesView>(app.Form);

				app.Button("Standard", "Text_Resources").PerformClick();
				Assert.True(resources.Visible);
				Assert.False(tasks.Visible);
				Assert.False(app.Toolbar("GanttChart").Enabled);
				Assert.True(app.Menu("Edit", "Paste").Enabled);

				app.Button("Standard", "Text_Tasks").PerformClick();
				Assert.True(tasks.Visible);
				Assert.False(resources.Visible);
				Assert.True(app.Toolbar("GanttChart").Enabled);
				Assert.True(app.Menu("Edit", "Paste").Enabled);
			});
		}

		/// <summary>
		/// Each name typed into the Resources grid's new row adds one resource (Mono's grid added
		/// two and stayed "adding").
		/// </summary>
		[Fact]
		public void ResourceTypedIntoTheResourcesGridIsAddedOnce()
		{
			app.Run(() =>
			{
				NewProject();
				DataGridView grid = (DataGridView)Find<ResourcesView>(app.Form).Controls.Find("resourcesGrid", true)[0];
				app.InResourcesView(() =>
				{
					Type(grid, 0, "columnName", "Ann");
					Type(grid, 1, "columnName", "Bob");
					Assert.Equal(new[] { "Ann", "Bob" }, DocumentProject.Resources.Select(r => r.Name).ToArray());
					Assert.Equal(3, grid.Rows.Count);
				});
			});
		}

		[Fact]
		public void ChoosingAThemeChangesTheChartsTheme()
		{
			app.Run(() =>
			{
				PGanttChart chart = Find<PGanttChart>(app.Form);
				ToolStripComboBox combo = (ToolStripComboBox)app.Toolbar("GanttChart").Items["Theme"];
				Assert.Equal(new object[] { "Blue1", "Blue2", "Green", "System" }, combo.Items.Cast<object>().ToArray());

				combo.SelectedItem = "Green";
				Assert.IsType<Green1GanttStyle>(chart.Timeline.GanttStyle);
				GanttStyle green = chart.Timeline.GanttStyle;
				Assert.Equal("Green", Get(Get(Document, "ChartSettings"), "ThemeName"));

				// the System theme's own edit of its style reaches the chart
				combo.SelectedItem = "System";
				Assert.Equal("{ResourceNames}", chart.Timeline.GanttStyle.Bars["Task"].Texts.Right);

				// a theme hands the chart the same style each time it is chosen
				combo.SelectedItem = "Green";
				Assert.Same(green, chart.Timeline.GanttStyle);

				combo.SelectedItem = "Blue1";
				Assert.IsType<DefaultGanttStyle>(chart.Timeline.GanttStyle);
			});
		}
	
		/// <summary>
		/// The two faults mended in the Resources view: the grid took the old value of a changing
		/// setting, and after New while the view was shown it stayed subscribed to the previous
		/// project's resources (and unsubscribed from the new list on hiding).
		/// </summary>
		[Fact]
		public void ResourcesViewFollowsItsSettingAndANewProjectWhileShown()
		{
			app.Run(() =>
			{
				DataGridView grid = (DataGridView)Find<ResourcesView>(app.Form).Controls.Find("resourcesGrid", true)[0];
				ResourceList previous = DocumentProject.Resources;
				app.InResourcesView(() =>
				{
					PropertyInfo visualStyles = Settings.GetType().GetProperty("EnableSheetVisualStyles");
					bool old = (bool)visualStyles.GetValue(Settings, null);
					visualStyles.SetValue(Settings, !old, null);
					Assert.Equal(!old, grid.EnableHeadersVisualStyles);
					visualStyles.SetValue(Settings, old, null);
					Assert.Equal(old, grid.EnableHeadersVisualStyles);

					NewProject();
					Assert.Same(DocumentProject.Resources, grid.DataSource);
				});

				// the previous project's list no longer reaches the view: its rows are not the grid's
				previous.Add(new Resource());
				previous.Add(new Resource());
			});
		}
	}
}
