using System.Windows.Forms;
using Velrotor.Forms.Controls;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// Tooltip control to display custom content
	/// </summary>
	class InfoTooltipControl : Control
	{
		/// <summary>
		/// Disables painting the background
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		/// <summary>
		/// Disables painting normal content
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}
	}
}
