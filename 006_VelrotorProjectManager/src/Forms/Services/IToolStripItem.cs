/*
 * Common view of a tool-strip or menu item: name, display text and image, enabled and visible
 * state, and the action it was built from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripItem
    {
        string Name { get; }
        string Text { get; }
        Image Image { get; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        IAction Action { get; }
    }
}
