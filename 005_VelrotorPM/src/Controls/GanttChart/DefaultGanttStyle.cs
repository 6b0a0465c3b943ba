using System.Drawing;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// The system bar set in fixed colours: blue task bars with a dark blue frame, red critical
	/// tasks, black summaries, milestones and progress lines, green deadline arrows and dark blue
	/// links.
	/// </summary>
	public class DefaultGanttStyle : SystemGanttStyle
	{
		public DefaultGanttStyle()
		{
			Color color = Color.FromArgb(80, 120, 220);
			Color darkColor = Color.FromArgb(30, 60, 150);

			GanttBarStyle barStyle = this.Bars["Task"];
			barStyle.Middle.Fill = new SolidBrush(color);
			barStyle.Middle.Frame = new Pen(darkColor);
			barStyle = this.Bars["Split"];
			barStyle.Middle.Fill = new SolidBrush(color);
			barStyle = this.Bars["CriticalTask"];
			barStyle.Middle.Fill = new SolidBrush(Color.FromArgb(230, 60, 60));
			barStyle.Middle.Frame = new Pen(Color.FromArgb(150, 30, 30));

			barStyle = this.Bars["Summary"];
			barStyle.Middle.Fill = Brushes.Black;
			barStyle.Start.Fill = Brushes.Black;
			barStyle.End.Fill = Brushes.Black;
			this.Bars["Milestone"].Start.Fill = Brushes.Black;
			this.Bars["Progress"].Middle.Fill = Brushes.Black;
			this.Bars["Deadline"].Start.Frame = Pens.Black;

			GanttLinkStyle linkStyle = this.Links.GetStyle(GanttTaskCategory.Normal);
			linkStyle.Line = new Pen(darkColor);
			linkStyle.ArrowFill = new SolidBrush(darkColor);

			this.BarTextColor = Brushes.Black;
		}
	}
}
