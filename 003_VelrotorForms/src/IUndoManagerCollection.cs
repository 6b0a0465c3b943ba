using System.Collections.Generic;

namespace Velrotor.Forms
{
	/// <summary>
	/// The undo managers an undo service knows.
	/// </summary>
	public interface IUndoManagerCollection : ICollection<IUndoManager>
	{
	}
}
