/*
 * Delegate signature for events that carry AssignmentResourceChangingEventArgs from a sender.
 */
namespace Velrotor.PM.Model
{
	public delegate void AssignmentResourceChangingEventHandler(object sender, AssignmentResourceChangingEventArgs e);
}
