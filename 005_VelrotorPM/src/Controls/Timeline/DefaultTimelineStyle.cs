/*
 * Replaces the inherited timeline style with a white background, solid black gridlines from year
 * down to first-weekday ticks, dotted ControlDark lines for Quarter2 and Day ticks, dashed black
 * holiday bounds and a hatched nonworking-day brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velrotor.PM.Controls.Timeline
{
	public class DefaultTimelineStyle : SystemTimelineStyle
	{
		public DefaultTimelineStyle()
		{
			BackColor = Brushes.White;
			Gridlines[TimelineTick.Year] = Pens.Black;
			Gridlines[TimelineTick.Semiyear] = Pens.Black;
			Gridlines[TimelineTick.Quarter] = Pens.Black;
			Gridlines[TimelineTick.Month] = Pens.Black;
			Gridlines[TimelineTick.FirstWeekday] = Pens.Black;

			// A single pen object serves both the Quarter2 and Day entries, so changing it affects
			// both.
			Pen p = new Pen(SystemColors.ControlDark);
			p.DashStyle = DashStyle.Dot;
			Gridlines[TimelineTick.Quarter2] = p;
			Gridlines[TimelineTick.Day] = p;

			p = new Pen(Color.Black);
            p.DashStyle = DashStyle.Dash;
			Gridlines[TimelineTick.HolidayEnd] = p;
			Gridlines[TimelineTick.HolidayStart] = p;

			NonworkingDayColor = new HatchBrush(HatchStyle.Percent25, SystemColors.Control, Color.White);

			DefaultRowHeight = 22;
			DefaultSheetCell = new TimelineCellStyle();
			DefaultSheetColumnHeaderCell = new TimelineCellStyle();
			WorkingDayColor = Brushes.White;
			DefaultTier.Border3D = Border3DStyle.RaisedInner;
		}
	}
}
