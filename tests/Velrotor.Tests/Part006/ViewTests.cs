using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.ResourceUsage;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Views;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The charts and grids of the Tasks and Resources views under Mono, on a project built for
	/// each test and opened from its file; the grids' editors, the Resource Type combo and the
	/// Resources view's splitter have their parts of the class in files of their own.
	/// </summary>
	[Collection("AppForm")]
	public partial class ViewTests : IDisposable
	{
		private static readonly DateTime Monday = new DateTime(2024, 3, 4);

		private readonly AppFixture app;
		private readonly string path = Path.Combine(Path.GetTempPath(), "h16-" + Guid.NewGuid().ToString("N") + ".xml");

		public ViewTests(AppFixture app)
		{
			this.app = app;
		}

		public void Dispose()
		{
			File.Delete(path);
		}

		#region Helpers

		private static void Mouse(Control control, string handler, Point p)
		{
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
		}

		/// <summary>
		/// The control painted as a paint of the clip, such as one that a closed window leaves.
		/// </summary>
		private static Bitmap Paint(Control control, Rectangle clip)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.SetClip(clip);
				typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(control, new object[] { new PaintEventArgs(g, clip) });
			}
			return bitmap;
		}

		private static int Count(Bitmap bitmap, Rectangle area, Func<Color, bool> match)
		{
			int count = 0;
			for (int x = Math.Max(area.Left, 0); x < Math.Min(area.Right, bitmap.Width); x++)
			{
				for (int y = Math.Max(area.Top, 0); y < Math.Min(area.Bottom, bitmap.Height); y++)
				{
					if (match(bitmap.GetPixel(x, y)))
					{
						count++;
					}
				}
			}
			return count;
		}

		private static void Invoke(Control control, string method, object args)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
		}

		#endregion

		[Fact]
		public void DragTooltipLeavesTheKeysToTheChart()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				GGanttTimelineBase timeline = Find<PGanttChart>(app.Form).Timeline;
				timeline.StartDate = Monday.AddDays(-3);
				timeline.Refresh();
				Task task = DocumentProject.Tasks[0];
				Rectangle bar = ((GanttTimelineMath)timeline.TimelineMath).GetBarRect(task, timeline.GanttStyle.Bars.GetStyle(task.Category));
				Point from = new Point(bar.X + bar.Width / 2, bar.Y + bar.Height / 2);
				Point to = new Point(from.X + 2 * (int)timeline.ColumnWidth, from.Y);
				DateTime start = task.Start;

				// while the drag tooltip shows the keys go to the chart, where Esc drops the drag
				Mouse(timeline, "OnMouseDown", from);
				Mouse(timeline, "OnMouseMove", to);
				Application.DoEvents();
				Assert.True(timeline.Focused);
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(timeline, new object[] { new KeyEventArgs(Keys.Escape) });
				Mouse(timeline, "OnMouseUp", to);
				Assert.Equal(start, task.Start);

				// after a drag the keys still reach the window
				Mouse(timeline, "OnMouseDown", from);
				Mouse(timeline, "OnMouseMove", to);
				Application.DoEvents();
				Mouse(timeline, "OnMouseUp", to);
				Application.DoEvents();
				Assert.NotEqual(start, task.Start);
				Assert.True(timeline.Focused);
			});
		}

		[Fact]
		public void HeaderIsDrawnByAPaintThatReachesIt()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				GGanttTimelineBase timeline = Find<PGanttChart>(app.Form).Timeline;
				Rectangle header = ((GanttTimelineMath)timeline.TimelineMath).HeaderRectangle;
				// the paint that follows an invalidation, then one without
				Paint(timeline, timeline.ClientRectangle).Dispose();
				using (Bitmap bitmap = Paint(timeline, header))
				{
					// the dates of the header's tiers, where a paint that skips the header leaves
					// the bitmap transparent
					Assert.True(Count(bitmap, header, c => c.A == 255 && c.GetBrightness() < 0.4) > 50);
				}
			});
		}

		[Fact]
		public void OverAllocationIsFilledAboveTheAvailableLine()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					Resource ann = AddResource(built, "Ann");
					for (int i = 0; i < 2; i++)
					{
						AddTask(built, "Pour " + i, null, Monday, 3).Assignments.Add(new Assignment(ann, 1));
					}
				});
				ResourcesView view = Find<ResourcesView>(app.Form);
				app.InResourcesView(() =>
				{
					DataGridView grid = ResourcesGrid;
					grid.CurrentCell = grid.Rows[0].Cells["columnName"];
					((TabControl)view.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
					GResourceUsageChart usage = Find<GResourceUsageChart>(view);
					usage.StartDate = Monday.AddDays(-1);
					using (Bitmap bitmap = new Bitmap(usage.Width, usage.Height))
					{
						usage.DrawToBitmap(bitmap, new Rectangle(Point.Empty, usage.Size));
						Color overAllocated = ((System.Drawing.Drawing2D.HatchBrush)new ResourceUsageChartStyle().OverlocatedBrush).ForegroundColor;
						// two units of work where one is available: the upper half of the load
						int above = Count(bitmap, new Rectangle(0, usage.HeaderHeight, usage.Width, usage.Height), c => c.ToArgb() == overAllocated.ToArgb());
						Assert.True(above > 100, above + " pixels of the over-allocation");
					}
				});
			});
		}

		[Fact]
		public void NewRowLeftWithNothingTypedAddsNoTask()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;

				// entering the new row adds its task
				sheet.CurrentCell = sheet.Rows[1].Cells["Name"];
				Assert.Equal(2, DocumentProject.Tasks.Count);
				// the new row below it is that task's row while nothing is typed into it
				sheet.CurrentCell = sheet.Rows[2].Cells["Name"];
				Application.DoEvents();
				Assert.Equal(1, sheet.CurrentCellAddress.Y);
				Assert.Equal(2, DocumentProject.Tasks.Count);
				// leaving it drops it again
				sheet.CurrentCell = sheet.Rows[0].Cells["Name"];
				Assert.Single(DocumentProject.Tasks);
			});
		}

		[Fact]
		public void RightClickOnAHeaderOpensItsMenu()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				object support = Get(Find<TasksView>(app.Form), "sheetMenuSupport");
				ContextMenuStrip columnMenu = (ContextMenuStrip)Get(support, "ColumnContextMenu");
				ContextMenuStrip rowMenu = (ContextMenuStrip)Get(support, "RowContextMenu");
				Rectangle column = sheet.GetCellDisplayRectangle(sheet.Columns["Name"].Index, -1, false);
				Rectangle row = sheet.GetCellDisplayRectangle(-1, 0, false);
				try
				{
					Invoke(sheet, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, column.X + 5, column.Y + 5, 0));
					Assert.True(columnMenu.Visible);
					columnMenu.Close();
					Invoke(sheet, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, row.Y + 5, 0));
					Assert.True(rowMenu.Visible);
				}
				finally
				{
					columnMenu.Close();
					rowMenu.Close();
				}
			});
		}

		[Fact]
		public void LinkMenuOfAReadOnlyTimelineDeletesNoLink()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) =>
				{
					Task pour = AddTask(built, "Pour", null, Monday, 2);
					AddTask(built, "Cure", null, Monday, 2).Predecessors.Add(new Link(pour));
				});
				Task cure = DocumentProject.Tasks[1];
				GGanttTimelineBase timeline = Find<PGanttChart>(app.Form).Timeline;
				object support = Get(Find<TasksView>(app.Form), "timelineMenuSupport");
				ToolStripItem delete = (ToolStripItem)Get(support, "linkDeleteItem");
				timeline.ReadOnly = true;
				try
				{
					Invoke(timeline, "OnLinkClick", new GanttLinkMouseEventArgs(cure.Predecessors[0], new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
					Assert.False(delete.Enabled);
					delete.PerformClick();
					Assert.Single(cure.Predecessors);
				}
				finally
				{
					timeline.ReadOnly = false;
					((ContextMenuStrip)Get(support, "linkContextMenu")).Close();
				}
			});
		}

		[Fact]
		public void DeleteKeyAsksFirstWhenDeletesAreConfirmed()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				((DGVSupport)Get(Find<TasksView>(app.Form), "support")).ConfirmDelete = true;
				sheet.CurrentCell = sheet.Rows[0].Cells["Name"];
				sheet.Rows[0].Selected = true;

				AppFixture.Answer("No");
				Invoke(sheet, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Delete));
				Application.DoEvents();
				Assert.Single(DocumentProject.Tasks);

				AppFixture.Answer("Yes");
				Invoke(sheet, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Delete));
				Assert.Empty(DocumentProject.Tasks);
			});
		}

		[Fact]
		public void ResourceNamesCellIsReadOnlyAndOpensTheResourcesTab()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddTask(built, "Pour", null, Monday, 2));
				DataGridView sheet = Find<PGanttChart>(app.Form).Sheet;
				int column = sheet.Columns["ResourceNames"].Index;
				sheet.CurrentCell = sheet.Rows[0].Cells[column];
				Assert.False(sheet.BeginEdit(true));

				int tab = -1;
				AppFixture.WhenShown<TaskForm>(form =>
				{
					tab = ((TabControl)form.Controls.Find("tabControl1", true)[0]).SelectedIndex;
					form.Close();
				});
				Invoke(sheet, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(column, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
				Assert.Equal(1, tab);
			});
		}
	}
}
