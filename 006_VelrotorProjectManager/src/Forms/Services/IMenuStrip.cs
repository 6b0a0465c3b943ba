/*
 * Describes the main menu: its top-level items, and factories for menu items built from an action
 * or from a name and text, and for separators.
 */
namespace Velrotor.ProjectManager.Forms.Services
{
    interface IMenuStrip
    {
        IToolStripItemCollection Items { get; }

        IToolStripMenuItem CreateMenuItem(IAction action);
        IToolStripMenuItem CreateMenuItem(string name, string text);
        IToolStripItem CreateSeparator();
    }
}
