/*
 * Sets up a theme whose chart uses Green1GanttStyle with the default timeline style and renderer,
 * and gives the existing print style a separate Green1GanttStyle.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.ProjectManager.Forms.Themes
{
    class Green1Theme : ThemeImpl
    {
        internal Green1Theme(string name) : base(name)
        {
            ChartTheme = new GanttThemeImpl(new DefaultTimelineStyle(), new Green1GanttStyle(), new DefaultGanttTimelineRenderer());
            ChartPrintStyle.GanttStyle = new Green1GanttStyle();
        }
    }
}
