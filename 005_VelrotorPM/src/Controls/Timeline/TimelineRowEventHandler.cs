/*
 * Delegate signature for events that carry TimelineRowEventArgs from a sender.
 */
namespace Velrotor.PM.Controls.Timeline
{
	public delegate void TimelineRowEventHandler(object sender, TimelineRowEventArgs e);
}
