using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Xunit;

namespace Velrotor.Tests.Part005Timeline
{
	public class TimelineTests
	{
		private class MouseTimeline : GTimeline
		{
			public void Mouse(string what, MouseButtons button, int x, int y)
			{
				MouseEventArgs e = new MouseEventArgs(button, 1, x, y, 0);
				if (what == "down") OnMouseDown(e);
				else if (what == "move") OnMouseMove(e);
				else OnMouseUp(e);
			}
		}

		[Fact]
		public void RowsFollowTheBoundList()
		{
			BindingList<string> list = new BindingList<string>(new List<string> { "a", "b", "c" });
			using (GTimeline timeline = new GTimeline())
			{
				timeline.DataSource = list;
				Assert.Equal(3, timeline.Rows.Count);

				// Rows keep their places: the first row moves down when an item is inserted above it.
				timeline.Rows[0].Height = 40;
				list.Insert(0, "x");
				Assert.Equal(4, timeline.RowCount);
				Assert.Equal(40, timeline.Rows[1].Height);
				list.RemoveAt(1);
				Assert.Equal(3, timeline.RowCount);
				Assert.DoesNotContain(timeline.Rows, r => r.Height == 40);

				// Bound rows belong to the list; unbinding drops them.
				Assert.Throws<InvalidOperationException>(() => timeline.Rows.Add(new TimelineRow()));
				timeline.DataSource = null;
				Assert.Equal(0, timeline.RowCount);
			}
		}

		[Fact]
		public void ZoomChangesTheBottomTierAndStopsAtTheEnds()
		{
			using (GTimeline timeline = new GTimeline())
			{
				TimescaleTier bottom = timeline.BottomTier;
				Assert.Equal(3, timeline.TimescaleZoom);
				Assert.Equal(TimeUnit.Day, timeline.TimescaleUnit);
				double dayWidth = timeline.ColumnWidth;

				timeline.TimescaleZoom += 1;
				Assert.Same(bottom, timeline.BottomTier);
				Assert.Equal(TimeUnit.Week, timeline.BottomTier.Unit);
				Assert.NotEqual(dayWidth, timeline.ColumnWidth);
				Assert.Equal(timeline.Calendar.GetStart(timeline.StartDate, TimeUnit.Week), timeline.StartDate);

				timeline.TimescaleZoom = 42;
				Assert.Equal(9, timeline.TimescaleZoom);
				Assert.Equal(TimeUnit.Half, timeline.TimescaleUnit);
				timeline.TimescaleZoom += 1;
				Assert.Equal(9, timeline.TimescaleZoom);

				timeline.TimescaleZoom = -3;
				Assert.Equal(0, timeline.TimescaleZoom);
				Assert.Equal(TimeUnit.Minute, timeline.TimescaleUnit);
				Assert.Equal(15, timeline.BottomTier.Count);

				// The size factor scales the cells and is held between 0.5 and 2.
				double width = timeline.ColumnWidth;
				timeline.TimescaleSize = 10;
				Assert.Equal(2, timeline.TimescaleSize);
				Assert.Equal(2 * width, timeline.ColumnWidth, 6);
			}
		}

		[Fact]
		public void DatesMapToClientXAndHeaderDragScrollsInTime()
		{
			using (MouseTimeline timeline = new MouseTimeline())
			{
				timeline.Size = new Size(600, 200);
				TimelineMath math = timeline.TimelineMath;
				DateTime start = timeline.StartDate;
				DateTime date = start.AddDays(5);

				int x = math.GetClientXFromDate(date);
				Assert.Equal(math.GridRectangle.X + (int)Math.Round(5 * timeline.ColumnWidth), x);
				Assert.Equal(date, math.GetDateFromGrid(math.GetGridXFromClient(x)));
				Assert.Equal(timeline.HeaderHeight, math.GridRectangle.Y);
				// Half a row above the grid (a run that does not end in time fails).
				int above = 0;
				System.Threading.Thread walk = new System.Threading.Thread(() => above = math.GetClientYFromGrid(-0.5)) { IsBackground = true };
				walk.Start();
				Assert.True(walk.Join(5000));
				Assert.Equal(math.GridRectangle.Y - (int)Math.Round(0.5 * math.GetRowHeight(-1)), above);

				int clicks = 0;
				timeline.HeaderClick += delegate { clicks++; };
				int y = math.HeaderRectangle.Y + 2;

				// Dragging the header three cells to the left shows three days later.
				timeline.Mouse("down", MouseButtons.Left, 300, y);
				timeline.Mouse("move", MouseButtons.Left, 300 - (int)(3 * timeline.ColumnWidth), y);
				timeline.Mouse("up", MouseButtons.Left, 300 - (int)(3 * timeline.ColumnWidth), y);
				Assert.Equal(start.AddDays(3), timeline.StartDate);
				Assert.Equal(start.AddDays(3), math.StartDate);
				Assert.Equal(0, clicks);

				// A click raises HeaderClick; one in the grid does not.
				timeline.Mouse("down", MouseButtons.Right, 100, y);
				timeline.Mouse("up", MouseButtons.Right, 100, y);
				timeline.Mouse("up", MouseButtons.Right, 100, math.GridRectangle.Y + 10);
				Assert.Equal(1, clicks);
				Assert.Equal(start.AddDays(3), timeline.StartDate);
			}
		}

		[Fact]
		public void ACellWithoutItsOwnPaddingKeepsTheDefault()
		{
			TimelineCellStyle style = new TimelineCell().GetInheritedStyle(TimelineCellStyle.Default);
			Assert.Equal(new Padding(2), style.Padding);
		}

		[Fact]
		public void ALoneQuarterOrHalfYearCodeGivesItsNumber()
		{
			TimelineDateTimeFormatter formatter = new TimelineDateTimeFormatter();
			DateTime may = new DateTime(2024, 5, 1);
			Assert.Equal("2", formatter.Format("Q", may, null));
			Assert.Equal("1", formatter.Format("H", may, null));
			Assert.Equal("Q2 2024", formatter.Format("\\QQ yyyy", may, null));
		}
	}
}
