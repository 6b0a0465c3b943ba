/*
 * Builds a theme from the system timeline and Gantt styles and a new default print style.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Controls.GanttChart.Printing;
using Velrotor.PM;

namespace Velrotor.ProjectManager.Forms.Themes
{
    class SystemTheme : ThemeImpl
    {
        internal SystemTheme(string name) : base(name)
		{
            ChartTheme = new GanttThemeImpl(new SystemTimelineStyle(), new SystemGanttStyle(), new DefaultGanttTimelineRenderer());
            // The "Task" bar entry must already exist in the style; its right-hand text is set to
            // the ResourceNames field.
            ChartTheme.GanttStyle.Bars["Task"].Texts.Right = "{ResourceNames}";

			// Replaces the print style with a fresh default one, then gives its task bars the same
			// right-hand resource-name text as the screen chart.
			ChartPrintStyle = new GanttPrintDocumentStyle();
            ChartPrintStyle.GanttStyle.Bars["Task"].Texts.Right = "{ResourceNames}";
		}
    }
}
