using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// Timeline style in system colours: window background, control-coloured header and
	/// non-working time, and a pen under every gridline the default renderer draws.
	/// </summary>
	public class SystemTimelineStyle : TimelineStyle
	{
		public SystemTimelineStyle()
		{
			BackColor = SystemBrushes.Window;
			HeaderColor = SystemBrushes.Control;
			WorkingDayColor = SystemBrushes.Window;
			NonworkingDayColor = SystemBrushes.Control;
			DefaultRowHeight = 22;
			FillGridBackground = false;

			DefaultSheetCell = TimelineCellStyle.Default;
			TimelineCellStyle headerCell = TimelineCellStyle.Default;
			headerCell.BackColor = SystemBrushes.Control;
			headerCell.Border3D = Border3DStyle.RaisedInner;
			DefaultSheetColumnHeaderCell = headerCell;

			// Lines of the header and the frame.
			Gridlines[(int)TimelineGridline.TitleHorizontal] = SystemPens.ControlDark;
			Gridlines[(int)TimelineGridline.TitleVertical] = SystemPens.ControlDark;
			Gridlines[(int)TimelineGridline.Border] = SystemPens.ControlDark;
			// Lines of the timeline's own columns.
			Gridlines[(int)TimelineGridline.SheetRows] = SystemPens.ControlLight;
			Gridlines[(int)TimelineGridline.SheetColumns] = SystemPens.ControlDark;
			// Column lines in the grid, darker for the coarser tiers.
			Gridlines[(int)TimelineGridline.BottomTierColumn] = SystemPens.ControlLight;
			Gridlines[(int)TimelineGridline.MiddleTierColumn] = SystemPens.ControlDark;
			Gridlines[(int)TimelineGridline.TopTierColumn] = SystemPens.ControlDarkDark;

			Pen p = new Pen(SystemColors.Highlight);
			Gridlines[(int)TimelineGridline.CurrentDate] = p;

			// One dashed pen marks both ends of the project.
			p = new Pen(SystemColors.ControlDarkDark);
			p.DashStyle = DashStyle.Dash;
			Gridlines[(int)TimelineGridline.ProjectStart] = p;
			Gridlines[(int)TimelineGridline.ProjectFinish] = p;
		}
	}
}
