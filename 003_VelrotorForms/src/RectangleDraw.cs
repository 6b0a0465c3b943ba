using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms
{
	/// <summary>
	/// Patterns of an inverted frame.
	/// </summary>
	public enum InvertedBrushes
	{
		/// <summary>Every pixel of the frame is inverted.</summary>
		Solid
	}

	/// <summary>
	/// Draws rectangle frames by inverting the pixels under them, so drawing the same frame a
	/// second time erases it. Used for tracking outlines while dragging.
	/// </summary>
	public class RectangleDraw
	{
		private RectangleDraw()
		{
		}

		/// <summary>
		/// Inverts the frame straight on the screen, inside the window's client area; rect is in
		/// the window's client coordinates. The frame is width pixels thick, inside rect.
		/// </summary>
		public static void DrawInvertedFrame(IntPtr hwnd, Rectangle rect, int width, InvertedBrushes brush)
		{
			Control control = Control.FromHandle(hwnd);
			if (control == null)
				return;

			foreach (Rectangle part in GetFrameParts(rect, width))
			{
				// Parts are clipped to the client area so other windows are not touched.
				Rectangle visible = Rectangle.Intersect(part, control.ClientRectangle);
				if (visible.Width > 0 && visible.Height > 0)
				{
					ControlPaint.FillReversibleRectangle(control.RectangleToScreen(visible), Color.Black);
				}
			}
		}

		/// <summary>
		/// GDI+ cannot invert what a Graphics already holds, so the frame is drawn in black, the
		/// inversion of a light background. Paint passes draw on a freshly painted background, and
		/// the inversion on the window handle then erases the frame over light areas exactly.
		/// </summary>
		public static void DrawInvertedFrame(Graphics g, Rectangle rect, int width, InvertedBrushes brush)
		{
			foreach (Rectangle part in GetFrameParts(rect, width))
			{
				g.FillRectangle(Brushes.Black, part);
			}
		}

		/// <summary>
		/// Splits the frame into four strips that do not overlap, since a pixel inverted twice
		/// would drop out of the frame. A rectangle too small for a hole is one part.
		/// </summary>
		private static Rectangle[] GetFrameParts(Rectangle rect, int width)
		{
			if (width <= 0 || rect.Width <= 0 || rect.Height <= 0)
				return new Rectangle[0];

			if (rect.Width <= 2 * width || rect.Height <= 2 * width)
				return new Rectangle[] { rect };

			return new Rectangle[] {
				new Rectangle(rect.X, rect.Y, rect.Width, width),
				new Rectangle(rect.X, rect.Bottom - width, rect.Width, width),
				new Rectangle(rect.X, rect.Y + width, width, rect.Height - 2 * width),
				new Rectangle(rect.Right - width, rect.Y + width, width, rect.Height - 2 * width)
			};
		}
	}
}
