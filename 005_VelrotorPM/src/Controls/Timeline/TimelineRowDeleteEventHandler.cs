/*
 * Delegate signature for events that carry TimelineRowDeleteEventArgs from a sender.
 */
namespace Velrotor.PM.Controls.Timeline
{
	public delegate void TimelineRowDeleteEventHandler(object sender, TimelineRowDeleteEventArgs e);
}
