/*
 * A tool-strip item that holds its own collection of drop-down child items.
 */
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripDropDownItem : IToolStripItem
    {
        IToolStripItemCollection DropDownItems { get; }
    }
}
