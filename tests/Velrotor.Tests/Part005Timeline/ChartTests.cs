using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Controls;
using Velrotor.PM.Controls.ResourceUsage;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Xunit;

namespace Velrotor.Tests.Part005Timeline
{
	public class ChartTests
	{
		public class Item : HierarchicalItem
		{
			public string Name { get; set; }

			public override bool IsEmpty
			{
				get { return Name == null; }
			}
		}

		[Fact]
		public void SheetAndTimelineStayRowAligned()
		{
			HierarchicalList<Item> list = new HierarchicalList<Item>();
			Item parent = new Item { Name = "p" };
			list.Add(parent);
			list.Add(new Item { Name = "c1" }, parent);
			list.Add(new Item { Name = "c2" }, parent);
			for (int i = 0; i < 30; i++)
			{
				list.Add(new Item { Name = "r" + i });
			}

			using (Form form = new Form())
			{
				GTimelineChart chart = new GTimelineChart();
				chart.Dock = DockStyle.Fill;
				form.ClientSize = new Size(600, 200);
				form.Controls.Add(chart);
				chart.Sheet.Columns.Add(new DataTreeViewTextBoxColumn { DataPropertyName = "Name" });
				form.Show();
				chart.DataSource = list;
				Application.DoEvents();

				GTimeline timeline = chart.Timeline;
				Assert.Equal(list.Count, timeline.RowCount);
				Assert.Equal(timeline.HeaderHeight, chart.Sheet.ColumnHeadersHeight);

				chart.Sheet.Rows[3].Height = 40;
				Assert.Equal(40, timeline.Rows[3].Height);
				Assert.Equal(chart.Sheet.Rows[4].Height, timeline.Rows[4].Height);

				// Collapsing the parent hides its children in both halves.
				((DataTreeViewRow)chart.Sheet.Rows[0]).IsCollapsed = true;
				Assert.False(timeline.Rows[1].Visible);
				Assert.False(timeline.Rows[2].Visible);
				((DataTreeViewRow)chart.Sheet.Rows[0]).IsCollapsed = false;
				Assert.True(timeline.Rows[2].Visible);

				// A row inserted into the list takes the place and the height of the sheet's.
				list.Insert(4, new Item { Name = "new" });
				Assert.Equal(list.Count, timeline.RowCount);
				Assert.Equal(40, timeline.Rows[3].Height);
				Assert.Equal(chart.Sheet.Rows[4].Height, timeline.Rows[4].Height);

				// The timeline scrolls with the sheet.
				chart.Sheet.FirstDisplayedScrollingRowIndex = 10;
				Application.DoEvents();
				Assert.Equal(10, timeline.RowScrollOffset);
				form.Close();
			}
		}

		[Fact]
		public void ResourceUsageChartShowsThePeak()
		{
			// Two one-day-apart three-day tasks of one resource overlap on Tuesday and Wednesday.
			DateTime monday = new DateTime(2024, 3, 4);
			Project project = new Project(new ResourceList());
			project.Start = monday;
			Resource resource = new Resource();
			resource.Name = "R";
			project.Resources.Add(resource);
			List<Assignment> assignments = new List<Assignment>();
			for (int i = 0; i < 2; i++)
			{
				Task task = new Task();
				project.Tasks.Add(task);
				task.Parts.Add(new TaskPart(monday.AddDays(i), new Length(3)));
				task.Assignments.Add(new Assignment(resource, 1));
				assignments.Add(task.Assignments[0]);
			}

			using (GResourceUsageChart chart = new GResourceUsageChart())
			{
				chart.Size = new Size(400, 248);
				chart.Calendar = project.Calendar;
				chart.StartDate = monday.AddDays(-1);
				chart.Assignments = assignments;
				chart.AvailableUnits = 1;

				using (Bitmap bitmap = new Bitmap(400, 248))
				{
					chart.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 248));

					// The row spans the grid: the peak of 2 units is drawn 20 pixels below the grid
					// top, 0 units at the bottom, and the 1 unit available half way between.
					int peak = chart.HeaderHeight + 20;
					int oneUnit = (peak + 248) / 2;
					TimelineMath math = chart.TimelineMath;
					int monday12 = math.GetClientXFromDate(monday.AddHours(12));
					int tuesday12 = math.GetClientXFromDate(monday.AddDays(1).AddHours(12));
					int friday12 = math.GetClientXFromDate(monday.AddDays(4).AddHours(12));
					Color utilized = Color.FromArgb(79, 78, 240);

					Assert.True(Contains(bitmap, tuesday12, peak, Color.Black));
					Assert.False(Contains(bitmap, monday12, peak, Color.Black));
					Assert.True(Contains(bitmap, monday12, (oneUnit + 248) / 2, utilized));
					Assert.True(Contains(bitmap, tuesday12, (oneUnit + 248) / 2, utilized));
					Assert.False(Contains(bitmap, friday12, (oneUnit + 248) / 2, utilized));
				}
			}
		}

		[Fact]
		public void InfoCellsLayOutTheIconsOfTheAskedRow()
		{
			using (Form form = new Form())
			using (Bitmap image = new Bitmap(16, 16))
			{
				DataGridView grid = new DataGridView();
				grid.Columns.Add(new InfoColumn());
				grid.Rows.Add(2);
				form.Controls.Add(grid);
				form.Show();
				InfoCell first = (InfoCell)grid.Rows[0].Cells[0];
				InfoCell second = (InfoCell)grid.Rows[1].Cells[0];
				first.Items.Add(new InfoIcon("Note", "no image", null));
				first.Items.Add(new InfoIcon("Warning", "first", image));
				second.Items.Add(new InfoIcon("Warning", "second", image));
				MethodInfo iconRectangle = typeof(InfoCell).GetMethod("GetIconRectangle", BindingFlags.Instance | BindingFlags.NonPublic);

				Rectangle own = (Rectangle)iconRectangle.Invoke(second, new object[] { 1, 0 });
				Assert.Equal(new Size(16, 16), own.Size);
				Assert.Equal(own, iconRectangle.Invoke(first, new object[] { 1, 0 }));
				// the icon without an image takes no room
				Assert.Equal(new Size(16, 16), ((Rectangle)iconRectangle.Invoke(first, new object[] { 0, 1 })).Size);

				// a cell not yet in a grid takes icons too
				InfoCell loose = new InfoCell();
				loose.Items.Add(new InfoIcon("Warning", "loose", image));
				Assert.Single(loose.Items);
			}
		}

		[Fact]
		public void RateTextThatDoesNotParseIsAFormatError()
		{
			RateCell cell = new RateCell();
			Assert.Throws<FormatException>(() => cell.ParseFormattedValue("abc", new DataGridViewCellStyle(), null, null));
		}

		private static bool Contains(Bitmap bitmap, int x, int y, Color color)
		{
			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					if (bitmap.GetPixel(x + dx, y + dy).ToArgb() == color.ToArgb())
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
