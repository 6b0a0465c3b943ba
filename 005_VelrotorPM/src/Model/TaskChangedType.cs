/*
 * Kinds of task change: a link, part or assignment added, removed or changed.
 */
namespace Velrotor.PM.Model
{
	public enum TaskChangedType
	{
		LinkAdded,
		LinkRemoved,
		LinkChanged,
		PartAdded,
		PartRemoved,
		PartChanged,
		AssignmentAdded,
		AssignmentRemoved,
		AssignmentChanged
	}
}
