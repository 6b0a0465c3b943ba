/*
 * Delegate signature for events that carry TimelineColumnEventArgs from a sender.
 */
namespace Velrotor.PM.Controls.Timeline
{
	public delegate void TimelineColumnEventHandler(object sender, TimelineColumnEventArgs e);
}
