using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.ProjectManager.Forms.Themes
{
    /// <summary>
    /// The default theme: the default timeline and bar styles on screen and in print.
    /// </summary>
    class Blue1Theme : ThemeImpl
    {
        internal Blue1Theme(string name) : base(name)
        {
            ChartTheme = new GanttThemeImpl(new DefaultTimelineStyle(), new DefaultGanttStyle(), new DefaultGanttTimelineRenderer());
            ChartPrintStyle.GanttStyle = new DefaultGanttStyle();
        }
    }
}
