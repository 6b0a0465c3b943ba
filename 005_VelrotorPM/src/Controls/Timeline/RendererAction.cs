/*
 * Names the three targets a renderer works for: print, preview, control.
 */
namespace Velrotor.PM.Controls.Timeline
{
	public enum RendererAction
	{
		Print,
		Preview,
		Control
	}
}
