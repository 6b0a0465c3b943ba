using System.Drawing;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Gantt style in system colours, with the bar set the chart relies on, in draw order: Task,
	/// Split (the gaps between the parts of a task), CriticalTask, Summary, Milestone, Progress
	/// and Deadline; and one link style for links from any task.
	/// </summary>
	public class SystemGanttStyle : GanttStyle
	{
		public SystemGanttStyle()
		{
			GanttBarStyle barStyle;

			barStyle = new GanttBarStyle("Task", GanttTaskCategory.Normal, GanttBarAnchor.Start, GanttBarAnchor.Finish);
			barStyle.Middle.Shape = GanttBarMiddleShape.Full;
			barStyle.Middle.Fill = SystemBrushes.Highlight;
			barStyle.Middle.Frame = SystemPens.ControlDarkDark;
			// The task bar carries the texts; they are empty until a theme sets them.
			barStyle.Texts = new GanttBarTexts();
			this.Bars.Add(barStyle);

			// Split styles are drawn between the parts of a normal task, so this thin line joins
			// the parts of a split task.
			barStyle = new GanttBarStyle("Split", GanttTaskCategory.Normal | GanttTaskCategory.Split, GanttBarAnchor.Start, GanttBarAnchor.Finish);
			barStyle.Middle.Shape = GanttBarMiddleShape.LineMiddle;
			barStyle.Middle.Fill = SystemBrushes.Highlight;
			this.Bars.Add(barStyle);

			// Comes after Task, so it is drawn over it and is the main bar of a critical task.
			barStyle = new GanttBarStyle("CriticalTask", GanttTaskCategory.Normal | GanttTaskCategory.Critical, GanttBarAnchor.Start, GanttBarAnchor.Finish);
			barStyle.Middle.Shape = GanttBarMiddleShape.Full;
			barStyle.Middle.Fill = Brushes.Red;
			barStyle.Middle.Frame = SystemPens.ControlDarkDark;
			this.Bars.Add(barStyle);

			barStyle = new GanttBarStyle("Summary", GanttTaskCategory.Summary, GanttBarAnchor.Start, GanttBarAnchor.Finish);
			barStyle.Middle.Shape = GanttBarMiddleShape.LineThickTop;
			barStyle.Middle.Fill = SystemBrushes.ControlText;
			barStyle.Start.Shape = GanttBarEndShape.Gauge;
			barStyle.Start.Fill = SystemBrushes.ControlText;
			barStyle.End.Shape = GanttBarEndShape.Gauge;
			barStyle.End.Fill = SystemBrushes.ControlText;
			this.Bars.Add(barStyle);

			// A point at the task's start.
			barStyle = new GanttBarStyle("Milestone", GanttTaskCategory.Milestone, GanttBarAnchor.Start, GanttBarAnchor.Start);
			barStyle.Start.Shape = GanttBarEndShape.Diamond;
			barStyle.Start.Fill = SystemBrushes.ControlText;
			this.Bars.Add(barStyle);

			// No category flags: progress and deadline are shown on every kind of task.
			barStyle = new GanttBarStyle("Progress", GanttTaskCategory.None, GanttBarAnchor.Start, GanttBarAnchor.Progress);
			barStyle.Middle.Shape = GanttBarMiddleShape.LineMiddle;
			barStyle.Middle.Fill = SystemBrushes.ControlText;
			this.Bars.Add(barStyle);

			barStyle = new GanttBarStyle("Deadline", GanttTaskCategory.None, GanttBarAnchor.Deadline, GanttBarAnchor.Deadline);
			barStyle.Start.Shape = GanttBarEndShape.ArrowDown;
			barStyle.Start.Fill = Brushes.Green;
			barStyle.Start.Frame = SystemPens.ControlText;
			this.Bars.Add(barStyle);

			GanttLinkStyle linkStyle = new GanttLinkStyle();
			linkStyle.ShowForPredecessor = GanttTaskCategory.None;
			linkStyle.Line = SystemPens.ControlText;
			linkStyle.ArrowFill = SystemBrushes.ControlText;
			this.Links.Add(linkStyle);

			this.BarTextColor = SystemBrushes.ControlText;
		}
	}
}
