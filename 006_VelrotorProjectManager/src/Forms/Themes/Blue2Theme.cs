/*
 * Sets up a theme whose on-screen chart uses Blue2GanttStyle with the default timeline style and
 * renderer, and whose existing print style gets its own separate Blue2GanttStyle instance.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Controls.GanttChart.Printing;

namespace Velrotor.ProjectManager.Forms.Themes
{
    class Blue2Theme : ThemeImpl
    {
        internal Blue2Theme(string name)
            : base(name)
        {
            ChartTheme = new GanttThemeImpl(new DefaultTimelineStyle(), new Blue2GanttStyle(), new DefaultGanttTimelineRenderer());
            ChartPrintStyle.GanttStyle = new Blue2GanttStyle();
        }
    }
}
