/*
 * A list of tool strips that can also be looked up by name.
 */
using System.Collections.Generic;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripCollection : IList<IToolStrip>
    {
        IToolStrip this[string name] { get; }
    }
}
