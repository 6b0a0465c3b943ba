using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;
using Velrotor.ProjectManager;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Dialogs;
using Velrotor.Tests.Part006;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006Files
{
	/// <summary>
	/// Project files and the dialogs, through the main window's document, menus and dialogs as
	/// the program joins them. Dialogs are answered from a timer while they run modally.
	/// </summary>
	[Collection("AppForm")]
	public class ProjectFileTests : IDisposable
	{
		private static readonly DateTime Monday = new DateTime(2024, 3, 4);
		private static readonly Assembly Program = typeof(AppForm).Assembly;
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		private readonly AppFixture app;
		private readonly string path = Path.Combine(Path.GetTempPath(), "h9-" + Guid.NewGuid().ToString("N") + ".xml");

		public ProjectFileTests(AppFixture app)
		{
			this.app = app;
		}

		public void Dispose()
		{
			File.Delete(path);
		}

		#region Helpers

		private static bool IsModified
		{
			get { return (bool)Get(Document, "IsModified"); }
		}

		private static T Field<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true).Single();
		}

		private static void PressOK(Form form)
		{
			((Button)form.AcceptButton).PerformClick();
		}

		#endregion

		[Fact]
		public void SavedProjectOpensBackEqual()
		{
			app.Run(() =>
			{
				Project project = OpenBuilt(path, Monday, (built, writer) =>
				{
					built.Name = "Bridge";
					ISchedulingCalendar calendar = (ISchedulingCalendar)built.Calendar.Clone();
					calendar.Days.Add(Monday.AddDays(8), new WorkingTime());
					calendar.HoursInDay = 7;
					built.Calendar = calendar;

					Resource ann = new Resource();
					ann.Name = "Ann";
					ann.StandardRate = new Rate(RateUnit.PerHour, 20);
					Resource crane = new Resource();
					crane.Name = "Crane";
					crane.ResourceType = ResourceType.Material;
					crane.PerUseCost = 100;
					crane.StandardRate = new Rate(RateUnit.PerDay, 50);
					built.Resources.Add(ann);
					built.Resources.Add(crane);

					Task phase = AddTask(built, "Phase", null, Monday, 1);
					Task design = AddTask(built, "Design", phase, Monday, 2);
					design.Parts.Add(new TaskPart(Monday.AddDays(3), new Length(LengthUnit.Day, 1)));
					design.Notes = "sketch first";
					design.Text1 = "A";
					design.Work = new Work(WorkUnit.Hour, 12);
					design.Cost = 120;
					design.ActualCost = 30;
					Task build = AddTask(built, "Build", phase, Monday, 3);
					build.Predecessors.Add(new Link(LinkType.FinishToStart, design));
					build.Assignments.Add(new Assignment(ann, 1));
					build.Assignments.Add(new Assignment(crane, 0.5m));
					build.Progress = 0.25m;
					build.IsCritical = true;
					build.ActualWork = new Work(WorkUnit.Hour, 6);
					Task review = AddTask(built, "Review", null, Monday, 0);
					review.IsMilestone = true;
					review.Predecessors.Add(new Link(LinkType.StartToStart, build));
					built.Tasks.Add(new Task());

					object settings = Activator.CreateInstance(Program.GetType("Velrotor.ProjectManager.Documents.NationalSettings"));
					settings.GetType().GetProperty("CurrencySymbol", Any).SetValue(settings, "Kč", null);
					settings.GetType().GetProperty("CurrencyPositivePattern", Any).SetValue(settings, 3, null);
					writer.GetType().GetProperty("NationalSettings").SetValue(writer, settings, null);
				});

				// saved again by the window's document, whose views store their state first
				Find<PGanttChart>(app.Form).Timeline.TimescaleZoom = 4;
				Call(Document, "SaveAs", path);
				Call(Document, "Open", path);

				Project loaded = DocumentProject;
				Assert.Same(loaded, Find<PGanttChart>(app.Form).Project);
				Assert.Equal(4, Find<PGanttChart>(app.Form).Timeline.TimescaleZoom);
				Assert.Equal("Bridge", loaded.Name);
				Assert.Equal(Monday, loaded.Start);
				Assert.Equal(project.Finish, loaded.Finish);
				Assert.Equal(7m, loaded.Calendar.HoursInDay);
				Assert.Equal(0, loaded.Calendar.Days[Monday.AddDays(8)].TotalHours);
				Assert.Equal(project.Calendar.DaysOfWeek.Count, loaded.Calendar.DaysOfWeek.Count);
				Assert.True(WorkingTime.Equals(project.Calendar.DaysOfWeek[DayOfWeek.Monday], loaded.Calendar.DaysOfWeek[DayOfWeek.Monday]));

				Assert.Equal(project.Tasks.Select(t => t.Id), loaded.Tasks.Select(t => t.Id));
				for (int i = 0; i < project.Tasks.Count; i++)
				{
					Task a = project.Tasks[i];
					Task b = loaded.Tasks[i];
					Assert.Equal(a.Name, b.Name);
					Assert.Equal(a.Parent == null ? 0 : ((Task)a.Parent).Id, b.Parent == null ? 0 : ((Task)b.Parent).Id);
					Assert.Equal(a.Parts.Cast<TaskPart>().Select(p => p.Start), b.Parts.Cast<TaskPart>().Select(p => p.Start));
					Assert.Equal(a.Parts.Cast<TaskPart>().Select(p => p.Finish), b.Parts.Cast<TaskPart>().Select(p => p.Finish));
					Assert.Equal(a.Length, b.Length);
					Assert.Equal(a.BaseStart, b.BaseStart);
					Assert.Equal(a.Work, b.Work);
					Assert.Equal(a.ActualWork, b.ActualWork);
					Assert.Equal(a.Cost, b.Cost);
					Assert.Equal(a.ActualCost, b.ActualCost);
					Assert.Equal(a.Progress, b.Progress);
					Assert.Equal(a.Category, b.Category);
					Assert.Equal(a.Notes, b.Notes);
					Assert.Equal(a.Text1, b.Text1);
					Assert.Equal(a.Predecessors.Cast<Link>().Select(l => l.Predecessor.Id + ":" + l.Type), b.Predecessors.Cast<Link>().Select(l => l.Predecessor.Id + ":" + l.Type));
					Assert.Equal(a.ResourceNames, b.ResourceNames);
					Assert.Equal(a.Assignments.Select(x => x.Units), b.Assignments.Select(x => x.Units));
				}
				Assert.Equal(GanttTaskCategory.Summary, loaded.Tasks[0].Category);
				Assert.Equal(2, loaded.Tasks[1].Parts.Count);
				Assert.True(loaded.Tasks[4].IsEmpty);

				Assert.Same(loaded.Resources, Get(Document, "Resources"));
				Assert.Equal(new[] { "Ann:Human:PerHour:20", "Crane:Material:PerDay:50" },
					loaded.Resources.Select(r => r.Name + ":" + r.ResourceType + ":" + r.StandardRate.Unit + ":" + r.StandardRate.Value));
				Assert.Equal(100m, loaded.Resources[1].PerUseCost);
				Assert.Same(loaded.Resources[0], loaded.Tasks[2].Assignments[0].Resource);

				object loadedSettings = Get(Document, "NationalSettings");
				Assert.Equal("Kč", Get(loadedSettings, "CurrencySymbol"));
				Assert.Equal(3, Get(loadedSettings, "CurrencyPositivePattern"));
				Assert.Equal(path, Get(Document, "FileName"));
				Assert.False(IsModified);
			});
		}

		[Fact]
		public void FileNamedOnTheCommandLineShowsItsTasksInTheSheet()
		{
			File.WriteAllText(path,
				"<?xml version=\"1.0\"?>\n" +
				"<projectChartDocument xmlns=\"http://tempuri.org/ProjectFile.xsd\">\n" +
				"  <project name=\"Survey\" start=\"2024-03-04T00:00:00\">\n" +
				"    <tasks>\n" +
				"      <task id=\"1\" name=\"Measure\" lengthUnit=\"2\" baseStart=\"2024-03-04T08:00:00\">\n" +
				"        <parts><part start=\"2024-03-04T08:00:00\" finish=\"2024-03-05T17:00:00\"><length>2</length></part></parts>\n" +
				"      </task>\n" +
				"      <task id=\"2\" name=\"Draw\" lengthUnit=\"2\" baseStart=\"2024-03-04T08:00:00\">\n" +
				"        <parts><part start=\"2024-03-04T08:00:00\" finish=\"2024-03-04T17:00:00\"><length>1</length></part></parts>\n" +
				"      </task>\n" +
				"    </tasks>\n" +
				"    <links><link><predecessorId>1</predecessorId><successorId>2</successorId><type>0</type></link></links>\n" +
				"  </project>\n" +
				"</projectChartDocument>\n");

			app.Run(() =>
			{
				Type program = Program.GetType("Velrotor.ProjectManager.Program");
				program.GetField("args", Any).SetValue(null, new[] { path });
				Call(program, "appForm_Load", app.Form, EventArgs.Empty);

				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				Assert.Equal("Survey", DocumentProject.Name);
				Assert.Equal("Measure", sheet.Rows[0].Cells["Name"].FormattedValue);
				Assert.Equal("Draw", sheet.Rows[1].Cells["Name"].FormattedValue);
				Assert.Equal(new DateTime(2024, 3, 6, 8, 0, 0), DocumentProject.Tasks[1].Start);
			});
		}

		[Fact]
		public void EditsMarkTheDocumentModifiedUntilSaved()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					AddTask(built, "Plan", null, Monday, 1);
					built.Resources.Add(new Resource());
				});
				Assert.False(IsModified);

				DocumentProject.Tasks[0].Name = "Plan again";
				Assert.True(IsModified);
				app.Menu("File", "Save").PerformClick();
				Assert.False(IsModified);
				Assert.Contains("Plan again", File.ReadAllText(path));

				// the resources, which the project's own flag does not cover
				DocumentProject.Resources[0].Name = "Eve";
				Assert.True(IsModified);
				app.Menu("File", "Save").PerformClick();
				Assert.False(IsModified);

				Call(Document, "New");
				Assert.False(IsModified);
				Assert.Null(Get(Document, "FileName"));
			});
		}

		[Fact]
		public void ClosingAModifiedProjectAsksToSaveIt()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Plan", null, Monday, 1));
				Project project = DocumentProject;
				project.Tasks[0].Name = "Plan again";

				AppFixture.Answer("Cancel");
				app.Menu("File", "Close").PerformClick();
				Assert.Same(project, DocumentProject);
				Assert.True(IsModified);

				AppFixture.Answer("Yes");
				app.Menu("File", "Close").PerformClick();
				Assert.NotSame(project, DocumentProject);
				Assert.Empty(DocumentProject.Tasks);
				Assert.Contains("Plan again", File.ReadAllText(path));
			});
		}

		[Fact]
		public void FileThatCannotBeWrittenIsReportedAndTheProjectStays()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Keep", null, Monday, 1));
				Project project = DocumentProject;
				project.Tasks[0].Name = "Keep on";
				string error = null;
				AppFixture.SaveAs(Path.Combine(Path.GetTempPath(), "h13-" + Guid.NewGuid().ToString("N"), "plan.xml"));
				using (AppFixture.WhenShown<Form>(form =>
				{
					error = (string)Get(form, "msgbox_text");
					form.Controls.OfType<Button>().Single().PerformClick();
				}, form => form.GetType().Name == "MessageBoxForm"))
				{
					app.Menu("File", "SaveAs").PerformClick();
				}

				Assert.Contains("plan.xml", error);
				Assert.Same(project, DocumentProject);
				Assert.Equal(path, Get(Document, "FileName"));
				Assert.True(IsModified);
			});
		}

		[Fact]
		public void ExitAfterTheErrorDialogAsksNothing()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Keep", null, Monday, 1));
				DocumentProject.Tasks[0].Name = "Keep on";
				FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
				using (AppFixture.Answer("Cancel"))
				{
					Call(app.Form, "OnFormClosing", e);
				}
				Assert.False(e.Cancel);
			});
		}

		[Fact]
		public void ResourceWithoutANameIsListedEmptyInTheTaskDialog()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					AddTask(built, "Lift", null, Monday, 1);
					Resource crane = new Resource();
					crane.StandardRate = new Rate(RateUnit.PerHour, 20);
					built.Resources.Add(crane);
				});
				string[] listed = null;
				AppFixture.WhenShown<TaskForm>(form =>
				{
					try
					{
						DataGridView grid = Field<DataGridView>(form, "editAssignments");
						grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["columnResource"];
						grid.BeginEdit(true);
						ComboBox combo = (ComboBox)grid.EditingControl;
						combo.DroppedDown = true;
						combo.Refresh();
						listed = combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
						combo.DroppedDown = false;
					}
					finally
					{
						form.Close();
					}
				});
				Program.GetType("Velrotor.ProjectManager.Forms.ClientForms").GetMethod("ShowTask", Any, null, new[] { typeof(Task), typeof(int) }, null)
					.Invoke(null, new object[] { DocumentProject.Tasks[0], 1 });

				Assert.Equal(new[] { "" }, listed);
			});
		}

		[Fact]
		public void MoveProjectShiftsTheTasks()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday.AddDays(1), 2));
				Task task = DocumentProject.Tasks[0];
				DateTime start = task.Start;

				AppFixture.WhenShown<MoveProjectForm>(form =>
				{
					Field<DateTimePicker>(form, "editStart").Value = Monday.AddDays(7);
					PressOK(form);
				});
				app.Menu("Project", "MoveProject").PerformClick();

				Assert.Equal(Monday.AddDays(7), DocumentProject.Start);
				Assert.Equal(start.AddDays(7), task.Start);
			});
		}

		/// <summary>
		/// Cancel closes the working-time dialog even while the hours typed are invalid.
		/// </summary>
		[Fact]
		public void CalendarDialogWithInvalidHoursCancels()
		{
			app.Run(() =>
			{
				using (CalendarForm form = new CalendarForm())
				{
					typeof(CalendarForm).GetProperty("Calendar", Any).SetValue(form, DocumentProject.Calendar.Clone(), null);
					form.Show();
					// a start with no finish
					Field<Velrotor.Forms.Controls.GTimeBox>(form, "editHourTo1").Value = null;
					using (AppFixture.Answer("OK"))
					{
						Field<Button>(form, "buttonCancel").PerformClick();
						form.Close();
					}
					Assert.False(form.Visible);
				}
			});
		}

		[Fact]
		public void LinkTypeChangedInLinkFormMovesTheSuccessor()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					Task dig = AddTask(built, "Dig", null, Monday, 2);
					AddTask(built, "Fill", null, Monday, 1).Predecessors.Add(new Link(LinkType.FinishToStart, dig));
				});
				Task first = DocumentProject.Tasks[0];
				Task second = DocumentProject.Tasks[1];
				Link link = second.Predecessors[0];
				Assert.Equal(first.Finish.AddHours(15), second.Start);

				AppFixture.WhenShown<LinkForm>(form =>
				{
					Field<ComboBox>(form, "editType").SelectedItem = Texts.GetString("Text_LinkType_StartToStart");
					PressOK(form);
				});
				Call(Program.GetType("Velrotor.ProjectManager.Forms.ClientForms"), "ShowLink", link);

				Assert.Equal(LinkType.StartToStart, link.Type);
				Assert.Equal(first.Start, second.Start);
			});
		}

		[Fact]
		public void SavedOptionsChangeTheSheetsTreeLinesAndLengthFormat()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Plan", null, Monday, 2));
				PGanttChart chart = Find<PGanttChart>(app.Form);
				Assert.True(chart.Sheet.ShowLines);
				try
				{
					AppFixture.WhenShown<OptionsForm>(form =>
					{
						Field<CheckBox>(form, "editShowTreeLines").Checked = false;
						Field<ComboBox>(form, "editLengthFormat").SelectedIndex = 2;
						PressOK(form);
					});
					app.Menu("Tools", "Options").PerformClick();

					Assert.False(chart.Sheet.ShowLines);
					Assert.Equal(new Length(LengthUnit.Day, 2).ToString("l"), chart.Sheet.Rows[0].Cells["Length"].FormattedValue);
				}
				finally
				{
					AppFixture.WhenShown<OptionsForm>(form =>
					{
						Field<CheckBox>(form, "editShowTreeLines").Checked = true;
						Field<ComboBox>(form, "editLengthFormat").SelectedIndex = 0;
						PressOK(form);
					});
					app.Menu("Tools", "Options").PerformClick();
				}
				Assert.True(chart.Sheet.ShowLines);
			});
		}

		[Fact]
		public void DamagedFileFailsToOpenAndKeepsTheOpenProject()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Keep", null, Monday, 1));
				Project project = DocumentProject;
				Task task = project.Tasks[0];

				File.WriteAllText(path, "<projectChartDocument xmlns=\"http://tempuri.org/ProjectFile.xsd\"><project name=");
				Assert.ThrowsAny<Exception>(() => Call(Document, "Open", path));
				Assert.Same(project, DocumentProject);

				// well-formed, but its link names tasks the file does not have
				File.WriteAllText(path,
					"<projectChartDocument xmlns=\"http://tempuri.org/ProjectFile.xsd\"><project name=\"Other\" start=\"2024-03-04T00:00:00\">" +
					"<links><link><predecessorId>7</predecessorId><successorId>8</successorId><type>0</type></link></links>" +
					"</project></projectChartDocument>");
				Assert.ThrowsAny<Exception>(() => Call(Document, "Open", path));
				Assert.Same(project, DocumentProject);
				Assert.Same(project, Find<PGanttChart>(app.Form).Project);
				Assert.Same(task, DocumentProject.Tasks[0]);
			});
		}
	}
}
