using System;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.PM.Controls;
using Xunit;

namespace Velrotor.Tests.Part005Timeline
{
	public class WorkingTimeEditorTests
	{
		private class Editor : GWorkingTimeEditor
		{
			public void Press(int x, int y)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}

		[Fact]
		public void SelectionRaisesSelectionChangingAndHonoursCancel()
		{
			using (Editor editor = new Editor())
			{
				WorkingTimeEditorStyle s = editor.EditorStyle;
				// Column 3 of the third week row always holds a day of the shown month.
				int x = s.Border + 3 * (s.CellWidth + s.CellSpacing) + s.CellWidth / 2;
				int y = s.MonthStyle.Height + s.Border + s.DayOfWeekStyle.Height + s.CellSpacing
					+ 2 * (s.CellHeight + s.CellSpacing) + s.CellHeight / 2;
				DateTime[] before = editor.SelectedDays;
				WorkingTimeSelectionEventArgs args = null;
				bool cancel = true;
				editor.SelectionChanging += delegate(object sender, WorkingTimeSelectionEventArgs e)
				{
					args = e;
					e.Cancel = cancel;
				};

				editor.Press(x, y);
				Assert.NotNull(args);
				Assert.Single(args.SelectedDays);
				Assert.Empty(args.SelectedDaysOfWeek);
				Assert.Same(before, editor.SelectedDays);

				cancel = false;
				editor.Press(x, y);
				Assert.Equal(args.SelectedDays, editor.SelectedDays);

				// The weekday header selects a day of week instead.
				editor.Press(x, s.MonthStyle.Height + s.Border + s.DayOfWeekStyle.Height / 2);
				Assert.Empty(args.SelectedDays);
				Assert.Equal(new[] { DayOfWeek.Thursday }, args.SelectedDaysOfWeek);
				Assert.Equal(args.SelectedDaysOfWeek, editor.SelectedDaysOfWeek);
				Assert.Empty(editor.SelectedDays);
			}
		}
	}
}
