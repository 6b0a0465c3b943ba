/*
 * Delegate signature for events that carry TaskChangedEventArgs from a sender.
 */
namespace Velrotor.PM.Model
{
	public delegate void TaskChangedEventHandler(object sender, TaskChangedEventArgs e);
}
