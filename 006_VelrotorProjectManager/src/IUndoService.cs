/*
 * Exposes the collection of undo managers and the currently active one, which callers can set.
 */
using Velrotor.Forms;

namespace Velrotor.ProjectManager
{
    public interface IUndoService
    {
        IUndoManager CurrentManager { get; set; }
        IUndoManagerCollection Managers { get; }
    }
}
