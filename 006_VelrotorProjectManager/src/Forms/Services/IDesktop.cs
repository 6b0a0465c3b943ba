/*
 * Describes the main window's services: tool strips, views, themes, the menu strip and the action
 * registry, plus two CreateAction overloads, one taking an initial enabled state.
 */
using System.Drawing;
using Velrotor.ProjectManager.Forms.Themes;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IDesktop
    {
        IToolStripManager ToolStripManager { get; }
        IViewManager ViewManager { get; }
        IThemeManager ThemeManager { get; }
        IMenuStrip MenuStrip { get; }
        IActionCollection Actions { get; }

        IAction CreateAction(string name, string text, Image image);
        IAction CreateAction(string name, string text, Image image, bool enabled);
    }
}
