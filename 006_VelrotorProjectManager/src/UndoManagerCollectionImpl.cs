using System.Collections.Generic;
using Velrotor.Collections;
using Velrotor.Forms;

namespace Velrotor.ProjectManager
{
	/// <summary>
	/// Collection implementation to avoid some compiler issues under CF (GetEnumerator returns IEnumerator<T>, so we
	/// need to implement at two levels). 
	/// </summary>
	internal class UndoManagerCollectionImpl : CollectionBase<IUndoManager>, IUndoManagerCollection
    {
    }
}
