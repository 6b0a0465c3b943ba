using System;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Views;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The cell editors of the task sheet and the Resources grid under Mono: a key typed into a
	/// filled cell, a number out of the column's range, and the dates of a task that has none.
	/// </summary>
	public partial class ViewTests
	{
		#region Helpers

		private DataGridView ResourcesGrid
		{
			get { return (DataGridView)Find<ResourcesView>(app.Form).Controls.Find("resourcesGrid", true)[0]; }
		}

		/// <summary>
		/// Types the digits on the grid's current cell as the X server's key presses reach it,
		/// through the message loop.
		/// </summary>
		private static void Type(DataGridView grid, string digits)
		{
			Assembly forms = typeof(Control).Assembly;
			Type msg = forms.GetType("System.Windows.Forms.Msg");
			MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
			foreach (char digit in digits)
			{
				// WM_KEYDOWN of the digit's key code, which is its character; the message loop
				// translates it into the WM_CHAR
				post.Invoke(null, new object[] { grid.Handle, Enum.ToObject(msg, 0x100), (IntPtr)digit, IntPtr.Zero });
				Application.DoEvents();
			}
		}

		private static Resource AddResource(Project project, string name)
		{
			Resource resource = new Resource();
			resource.Name = name;
			project.Resources.Add(resource);
			return resource;
		}

		#endregion

		[Fact]
		public void DigitTypedIntoALengthReplacesIt()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 3));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				sheet.CurrentCell = sheet.Rows[0].Cells["Length"];

				Type(sheet, "5");
				Assert.Equal("5", sheet.EditingControl.Text);
				Assert.True(sheet.EndEdit());
				Assert.Equal(5m, DocumentProject.Tasks[0].Length.Value);
			});
		}

		[Fact]
		public void DigitTypedIntoAWorkReplacesIt()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 3));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				sheet.CurrentCell = sheet.Rows[0].Cells["Work"];
				Assert.Equal("0 h", sheet.CurrentCell.FormattedValue);

				Type(sheet, "8");
				Assert.Equal("8", sheet.EditingControl.Text);
				Assert.True(sheet.EndEdit());
				Assert.Equal(8m, ((Work)sheet.CurrentCell.Value).Value);
			});
		}

		[Fact]
		public void DigitTypedIntoAvailableUnitsReplacesThem()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddResource(built, "Ann"));
				DataGridView grid = ResourcesGrid;
				app.InResourcesView(() =>
				{
					grid.CurrentCell = grid.Rows[0].Cells["columnAvailableUnits"];
					Assert.Equal("100 %", grid.CurrentCell.FormattedValue);

					Type(grid, "250");
					Assert.Equal("250", grid.EditingControl.Text);
					Assert.True(grid.EndEdit());
					Assert.Equal(2.5m, DocumentProject.Resources[0].AvailableUnits);
				});
			});
		}

		/// <summary>
		/// 20000 % is over the column's Maximum of 10000 %: the grid keeps the edit open on the
		/// typed text, as for text that is no number, and the resource keeps its units.
		/// </summary>
		[Fact]
		public void AvailableUnitsOutOfRangeAreRefused()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddResource(built, "Ann"));
				DataGridView grid = ResourcesGrid;
				app.Button("Standard", "Text_Resources").PerformClick();
				try
				{
					grid.CurrentCell = grid.Rows[0].Cells["columnAvailableUnits"];
					Type(grid, "20000");
					Assert.False(grid.EndEdit());
					Assert.True(grid.IsCurrentCellInEditMode);
					Assert.Equal(1m, DocumentProject.Resources[0].AvailableUnits);
				}
				finally
				{
					grid.CancelEdit();
					grid.EndEdit();
					app.Button("Standard", "Text_Tasks").PerformClick();
				}
			});
		}

		/// <summary>
		/// A task with a name and no length yet has no dates: its cells show none, and the date
		/// picker that F2 opens (BeginEdit(true) under Mono) takes a start that schedules it.
		/// </summary>
		[Fact]
		public void TaskWithoutDatesShowsNoneAndTakesATypedStart()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					Task task = new Task();
					task.Name = "Pour";
					built.Tasks.Add(task, null);
				});
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				Assert.Equal("", sheet.Rows[0].Cells["Start"].FormattedValue);
				Assert.Equal("", sheet.Rows[0].Cells["Finish"].FormattedValue);

				sheet.CurrentCell = sheet.Rows[0].Cells["Start"];
				Assert.True(sheet.BeginEdit(true));
				((DateTimePicker)sheet.EditingControl).Value = Monday.AddDays(7);
				Assert.True(sheet.EndEdit());
				Assert.Equal(Monday.AddDays(7), DocumentProject.Tasks[0].Start.Date);
			});
		}
	}
}
