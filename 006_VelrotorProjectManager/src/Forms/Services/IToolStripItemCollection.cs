/*
 * A list of tool-strip items that can also be looked up by item name.
 */
using System.Collections.Generic;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripItemCollection : IList<IToolStripItem>
    {
        IToolStripItem this[string name] { get; }
    }
}
