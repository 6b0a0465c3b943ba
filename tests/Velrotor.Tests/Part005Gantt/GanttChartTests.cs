using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids;
using Velrotor.PM.Controls;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.GanttChart.Printing;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Controls.Timeline.Printing;
using Velrotor.PM.Model;
using Xunit;

namespace Velrotor.Tests.Part005Gantt
{
	public class GanttChartTests
	{
		private static readonly DateTime Friday = new DateTime(2024, 3, 1);
		private static readonly DateTime Monday = new DateTime(2024, 3, 4, 8, 0, 0);

		private class TestTimeline : GGanttTimeline
		{
			public Bitmap PaintToBitmap()
			{
				Bitmap bitmap = new Bitmap(Width, Height);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					OnPaint(new PaintEventArgs(g, ClientRectangle));
				}
				return bitmap;
			}

			public void Mouse(string what, Point p)
			{
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
				if (what == "down") OnMouseDown(e);
				else if (what == "move") OnMouseMove(e);
				else OnMouseUp(e);
			}
		}

		private class TestChart : GGanttChart
		{
			protected override GTimeline CreateTimelineInstance()
			{
				return new TestTimeline();
			}
		}

		private static Task AddTask(Project project, DateTime start, Length length)
		{
			Task task = new Task();
			project.Tasks.Add(task);
			task.Parts.Add(new TaskPart(start, length));
			return task;
		}

		/// <summary>
		/// A summary (row 0) over a two-day task (row 1), a task linked after it (row 2) and a free
		/// task (row 3), in a chart on a shown form.
		/// </summary>
		private static TestChart NewChart(Form form, out Project project)
		{
			project = new Project(new ResourceList());
			project.Start = Friday;
			AddTask(project, Monday, new Length(1));
			Task task = AddTask(project, Monday, new Length(2));
			Task linked = AddTask(project, Monday, new Length(1));
			AddTask(project, Monday, new Length(1));
			project.Tasks.Indent(task);
			linked.Predecessors.Add(new Link(task));

			TestChart chart = new TestChart();
			chart.Size = new Size(900, 300);
			chart.SplitterDistance = 200;
			form.ClientSize = chart.Size;
			form.Controls.Add(chart);
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.DataPropertyName = "Name";
			chart.Sheet.Columns.Add(column);
			chart.Project = project;
			form.Show();
			Application.DoEvents();
			chart.Timeline.StartDate = Friday.AddDays(-3);
			// painting sets the layout the hit tests use
			((TestTimeline)chart.Timeline).PaintToBitmap().Dispose();
			return chart;
		}

		private static Rectangle BarOf(TestChart chart, Task task)
		{
			GanttTimelineMath math = (GanttTimelineMath)chart.Timeline.TimelineMath;
			return math.GetBarRect(task, chart.Timeline.GanttStyle.Bars.GetStyle(task.Category));
		}

		private static Point Middle(Rectangle r)
		{
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>
		/// Pixels of that colour; for black, every dark pixel (text is smoothed).
		/// </summary>
		private static int CountPixels(Bitmap bitmap, Rectangle area, Color color)
		{
			int count = 0;
			for (int y = Math.Max(area.Top, 0); y < Math.Min(area.Bottom, bitmap.Height); y++)
				for (int x = Math.Max(area.Left, 0); x < Math.Min(area.Right, bitmap.Width); x++)
				{
					Color pixel = bitmap.GetPixel(x, y);
					if (pixel.ToArgb() == color.ToArgb() ||
						(color.ToArgb() == Color.Black.ToArgb() && pixel.R < 80 && pixel.G < 80 && pixel.B < 80))
						count++;
				}
			return count;
		}

		private static Color FillOf(GanttStyle style, string bar)
		{
			return ((SolidBrush)style.Bars[bar].Middle.Fill).Color;
		}

		[Fact]
		public void BarsArePaintedInTheRowsOfTheirTasks()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				GanttStyle style = chart.Timeline.GanttStyle;
				Rectangle[] rows = new Rectangle[3];
				for (int i = 0; i < 3; i++)
				{
					Rectangle bar = BarOf(chart, project.Tasks[i]);
					rows[i] = new Rectangle(0, bar.Y, chart.Timeline.Width, bar.Height);
				}

				using (Bitmap bitmap = ((TestTimeline)chart.Timeline).PaintToBitmap())
				{
					Color task = FillOf(style, "Task");
					Assert.Equal(0, CountPixels(bitmap, rows[0], task));
					Assert.True(CountPixels(bitmap, rows[1], task) > 100);
					Assert.True(CountPixels(bitmap, rows[2], task) > 50);
					Assert.True(CountPixels(bitmap, rows[0], FillOf(style, "Summary")) > 50);
				}
			}
		}

		[Fact]
		public void DraggingABarMovesItsPartByADay()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				TestTimeline timeline = (TestTimeline)chart.Timeline;
				Task task = project.Tasks[1];
				Point p = Middle(BarOf(chart, task));

				timeline.Mouse("down", p);
				timeline.Mouse("move", new Point(p.X + 5, p.Y));
				timeline.Mouse("up", new Point(p.X + (int)timeline.ColumnWidth, p.Y));

				Assert.Equal(Monday.AddDays(1), task.Parts[0].Start);
				// the linked task follows
				Assert.Equal(Monday.AddDays(3), project.Tasks[2].Start);
			}
		}

		[Fact]
		public void DraggingFromOneBarToAnotherLinksThem()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				TestTimeline timeline = (TestTimeline)chart.Timeline;
				Task predecessor = project.Tasks[2];
				Task successor = project.Tasks[3];
				Point from = Middle(BarOf(chart, predecessor));
				Point to = Middle(BarOf(chart, successor));

				timeline.Mouse("down", from);
				timeline.Mouse("move", to);
				timeline.Mouse("up", to);

				Assert.Single(successor.Predecessors);
				Assert.Same(predecessor, successor.Predecessors[0].Predecessor);
				Assert.Equal(2, ((ITaskShapeList)project.Tasks).Links.Count);
				Assert.True(successor.Start >= predecessor.Finish);
			}
		}

		/// <summary>
		/// The gauge and the down arrow are drawn on both sides of their anchor x, and so is their
		/// region.
		/// </summary>
		[Fact]
		public void BarEndRegionsCoverTheWholeDrawnMarker()
		{
			using (Region gauge = GanttBarDraw.MeasureBarEndRegion(GanttBarEndShape.Gauge, 16))
			using (Region arrow = GanttBarDraw.MeasureBarEndRegion(GanttBarEndShape.ArrowDown, 16))
			{
				Assert.True(gauge.IsVisible(4f, 4f));
				Assert.True(arrow.IsVisible(2f, 4f));
				Assert.True(arrow.IsVisible(4f, 10f));
				Assert.False(arrow.IsVisible(6f, 2f));
			}
		}

		/// <summary>
		/// The pass GanttPrintDocument makes for a page: the print style, inside the page's
		/// rectangle, leaving the caller's clip as it was.
		/// </summary>
		[Fact]
		public void APrintPassDrawsWithItsOwnStyleInsideThePage()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				GanttStyle printStyle = new DefaultGanttStyle();
				printStyle.Bars["Task"].Middle.Fill = new SolidBrush(Color.FromArgb(0, 200, 0));
				Rectangle page = new Rectangle(150, 40, 500, 200);
				using (Bitmap bitmap = new Bitmap(800, 300))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						chart.Timeline.Renderer.Draw(g, page, page, 0, Friday.AddDays(-3), 20,
							new DefaultTimelineStyle(), printStyle, RendererAction.Print);
						Assert.True(g.Clip.IsInfinite(g));
					}
					Color fill = FillOf(printStyle, "Task");
					Assert.True(CountPixels(bitmap, page, fill) > 100);
					Assert.Equal(0, CountPixels(bitmap, new Rectangle(0, 0, 800, 300), FillOf(chart.Timeline.GanttStyle, "Task")));
					Assert.Equal(CountPixels(bitmap, page, fill), CountPixels(bitmap, new Rectangle(0, 0, 800, 300), fill));
				}
			}
		}

		/// <summary>
		/// What the renderer and the drag code look up in every style: the main bar of each kind
		/// of task, its progress and deadline bars, and its links.
		/// </summary>
		[Fact]
		public void EveryStyleHasTheBarsTheChartLooksUp()
		{
			GanttStyle[] styles = { new SystemGanttStyle(), new DefaultGanttStyle(), new Blue2GanttStyle(), new Green1GanttStyle() };
			foreach (GanttStyle style in styles)
			{
				Assert.Same(style.Bars["Task"], style.Bars.GetStyle(GanttTaskCategory.Normal));
				Assert.Same(style.Bars["CriticalTask"], style.Bars.GetStyle(GanttTaskCategory.Normal | GanttTaskCategory.Critical));
				Assert.Same(style.Bars["Summary"], style.Bars.GetStyle(GanttTaskCategory.Summary | GanttTaskCategory.Critical));
				Assert.Same(style.Bars["Milestone"], style.Bars.GetStyle(GanttTaskCategory.Milestone));
				Assert.NotNull(style.Bars["Task"].Texts);
				foreach (GanttTaskCategory category in new[] { GanttTaskCategory.Normal, GanttTaskCategory.Summary, GanttTaskCategory.Milestone })
				{
					Assert.NotNull(style.Bars.GetStyle(category, GanttBarAnchor.Start, GanttBarAnchor.Progress));
					Assert.NotNull(style.Bars.GetStyle(category, GanttBarAnchor.Deadline, GanttBarAnchor.Deadline));
					Assert.NotNull(style.Links.GetStyle(category));
				}
			}
		}

		[Fact]
		public void CopiedRowsArePastedWithTheLinksBetweenThem()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				GanttSheetSupport support = new GanttSheetSupport();
				support.RowPasteMode = DGVRowPasteMode.InsertCopy;
				support.DataGridView = chart.Sheet;
				chart.Sheet.ClearSelection();
				chart.Sheet.Rows[1].Selected = true;
				chart.Sheet.Rows[2].Selected = true;
				support.CopyRows();
				chart.Sheet.ClearSelection();
				chart.Sheet.Rows[3].Selected = true;
				support.PasteRows();

				Assert.Equal(6, project.Tasks.Count);
				Task predecessor = project.Tasks[3];
				Task successor = project.Tasks[4];
				Assert.NotSame(project.Tasks[1], predecessor);
				Assert.Single(successor.Predecessors);
				Assert.Same(predecessor, successor.Predecessors[0].Predecessor);
				Assert.Empty(predecessor.Predecessors);
			}
		}

		/// <summary>
		/// Mono prints only with an installed printer (PageSettings throws "No printers are
		/// installed" otherwise), so the printing test waits for one.
		/// </summary>
		private class PrinterFactAttribute : FactAttribute
		{
			public PrinterFactAttribute()
			{
				if (PrinterSettings.InstalledPrinters.Count == 0)
				{
					Skip = "No printers are installed";
				}
			}
		}

		[PrinterFact]
		public void PrintingYieldsPagesWithBars()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				GanttPrintDocument document = new GanttPrintDocument(chart);
				document.Style.GanttStyle = new DefaultGanttStyle();
				PreviewPrintController controller = new PreviewPrintController();
				document.PrintController = controller;
				document.Print();

				PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
				Assert.NotEmpty(pages);
				Color task = FillOf(document.Style.GanttStyle, "Task");
				int barPixels = 0;
				foreach (PreviewPageInfo page in pages)
				{
					using (Bitmap bitmap = new Bitmap(page.Image))
					{
						barPixels += CountPixels(bitmap, new Rectangle(Point.Empty, bitmap.Size), task);
					}
				}
				Assert.True(barPixels > 100);
			}
		}

		[Fact]
		public void BarTextShowsTheResourceNames()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				Resource resource = new Resource();
				resource.Name = "Ann";
				project.Resources.Add(resource);
				Task task = project.Tasks[3];
				task.Assignments.Add(new Assignment(resource, 0.5m));

				// as the renderer formats a bar text
				string text = string.Format(chart.Timeline.BarTextFormatter, "{0:" + "{{ResourceNames}} of {{Name}}" + "}", task);
				Assert.Equal("Ann[50%] of " + task.Name, text);
				Assert.Throws<FormatException>(() => string.Format(chart.Timeline.BarTextFormatter, "{0:{{NoSuchField}}}", task));

				Rectangle bar = BarOf(chart, task);
				Rectangle right = new Rectangle(bar.Right + 1, bar.Y - 4, 100, bar.Height + 8);
				TestTimeline timeline = (TestTimeline)chart.Timeline;
				int before, after;
				using (Bitmap bitmap = timeline.PaintToBitmap())
					before = CountPixels(bitmap, right, Color.Black);
				chart.Timeline.GanttStyle.Bars["Task"].Texts.Right = "{ResourceNames}";
				using (Bitmap bitmap = timeline.PaintToBitmap())
					after = CountPixels(bitmap, right, Color.Black);
				Assert.Equal(0, before);
				Assert.True(after > 10);
			}
		}

		[Fact]
		public void AZeroLengthTaskHasProgressZeroOrOne()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				Task task = AddTask(project, Monday.AddHours(2), new Length(0));
				GanttTimelineMath math = (GanttTimelineMath)chart.Timeline.TimelineMath;
				int x = math.GetClientXFromDate(task.Start);

				Assert.Equal(1M, math.GetProgressFromX(x + 10, task));
				Assert.Equal(0M, math.GetProgressFromX(x - 10, task));
			}
		}

		[Fact]
		public void ProgressDragsWithoutAProgressBarStyle()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				TestTimeline timeline = (TestTimeline)chart.Timeline;
				GanttBarStyleCollection bars = timeline.GanttStyle.Bars;
				for (int i = bars.Count - 1; i >= 0; i--)
					if (bars[i].AnchorTo == GanttBarAnchor.Progress)
						bars.RemoveAt(i);
				Task task = project.Tasks[3];
				GanttTimelineMath math = (GanttTimelineMath)timeline.TimelineMath;
				Point p = new Point(math.GetXFromProgress(task), math.GetBarY(task.Index) + timeline.GanttStyle.BarHeight / 2);

				timeline.Mouse("down", p);
				timeline.Mouse("move", new Point(p.X + 5, p.Y));
				timeline.Mouse("up", new Point(p.X + 10, p.Y));

				Assert.True(task.Progress > 0);
			}
		}

		/// <summary>
		/// Five cells on pages almost three cells wide: two whole cells a page, so three pages.
		/// </summary>
		[PrinterFact]
		public void UnfittedPagesHoldWholeCells()
		{
			using (Form form = new Form())
			{
				Project project;
				TestChart chart = NewChart(form, out project);
				GanttPrintDocument document = new GanttPrintDocument(chart);
				document.Style.FitToPageWidth = false;
				Rectangle page = new Rectangle(0, 0, (int)(2.9 * chart.Timeline.ColumnWidth), 100);
				object[] args = { Monday, Monday.AddDays(5), page, 0d, 0 };

				object pages = typeof(TimelinePrintDocument).GetMethod("GetHorizPageCount", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, args);
				Assert.Equal(2, args[4]);
				Assert.Equal(3, pages);
			}
		}

		[Fact]
		public void AnEmptyWorkCellOpensAnEmptyEditor()
		{
			using (Form form = new Form())
			{
				DataTable table = new DataTable();
				table.Columns.Add("Work", typeof(Work));
				table.Rows.Add(DBNull.Value);
				DataGridView grid = new DataGridView();
				grid.Columns.Add(new WorkColumn { DataPropertyName = "Work" });
				grid.AutoGenerateColumns = false;
				form.Controls.Add(grid);
				grid.DataSource = table;
				form.Show();
				grid.CurrentCell = grid[0, 0];

				Assert.True(grid.BeginEdit(false));
				Assert.Null(((WorkUpDown)grid.EditingControl).Value);
			}
		}
	}
}
