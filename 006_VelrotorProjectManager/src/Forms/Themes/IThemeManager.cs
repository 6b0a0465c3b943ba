/*
 * Describes a theme as a name paired with an on-screen Gantt theme and a print style, a list of
 * themes searchable by name, and a manager that switches the current theme by name and exposes a
 * ThemeChanged event.
 */
using System;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.GanttChart.Printing;
using System.Collections.Generic;

namespace Velrotor.ProjectManager.Forms.Themes
{
    interface ITheme
    {
        string Name { get; }
        IGanttTheme ChartTheme { get; }
        GanttPrintDocumentStyle ChartPrintStyle { get; }
    }

    interface IThemeCollection : IList<ITheme>
    {
        ITheme this[string name] { get; }
    }

    interface IThemeManager
    {
        event EventHandler ThemeChanged;

        IThemeCollection Themes { get; }
        ITheme CurrentTheme { get; }

        void SetTheme(string name);
    }
}
