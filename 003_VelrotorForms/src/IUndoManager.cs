namespace Velrotor.Forms
{
	/// <summary>
	/// An undo manager of one view. The undo service holds one per view and makes the active
	/// view's manager current.
	/// </summary>
	public interface IUndoManager
	{
	}
}
