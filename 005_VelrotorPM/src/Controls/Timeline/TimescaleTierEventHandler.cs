/*
 * Delegate signature for events that carry TimescaleTierEventArgs from a sender.
 */
namespace Velrotor.PM.Controls.Timeline
{
	public delegate void TimescaleTierEventHandler(object sender, TimescaleTierEventArgs e);
}
