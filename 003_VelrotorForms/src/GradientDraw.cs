using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrotor.Forms
{
	/// <summary>
	/// Fills shapes with a LinearGradientBrush laid over the bounds of each shape, so every shape
	/// shows the whole gradient whatever rectangle the brush was made for. A brush used directly
	/// repeats its gradient from its own rectangle instead.
	/// </summary>
	public class GradientDraw
	{
		private GradientDraw()
		{
		}

		public static void FillPath(Graphics g, GraphicsPath path, LinearGradientBrush brush)
		{
			using (LinearGradientBrush fill = CreateBrush(brush, path.GetBounds()))
			{
				if (fill != null)
					g.FillPath(fill, path);
			}
		}

		public static void FillRectangle(Graphics g, RectangleF rect, LinearGradientBrush brush)
		{
			using (LinearGradientBrush fill = CreateBrush(brush, rect))
			{
				if (fill != null)
					g.FillRectangle(fill, rect);
			}
		}

		public static void FillRegion(Graphics g, Region region, LinearGradientBrush brush)
		{
			using (LinearGradientBrush fill = CreateBrush(brush, region.GetBounds(g)))
			{
				if (fill != null)
					g.FillRegion(fill, region);
			}
		}

		/// <summary>
		/// Copies the brush, with its colours, blend and angle, and maps its rectangle onto bounds.
		/// Empty bounds cover no pixel, so they give null and nothing is filled.
		/// </summary>
		private static LinearGradientBrush CreateBrush(LinearGradientBrush brush, RectangleF bounds)
		{
			RectangleF source = brush.Rectangle;
			if (bounds.Width <= 0 || bounds.Height <= 0 || source.Width <= 0 || source.Height <= 0)
				return null;

			LinearGradientBrush fill = (LinearGradientBrush)brush.Clone();
			// The brush's own transform (its angle) works inside its rectangle; the mapping onto
			// the bounds is applied after it.
			using (Matrix map = new Matrix())
			{
				map.Translate(bounds.X, bounds.Y);
				map.Scale(bounds.Width / source.Width, bounds.Height / source.Height);
				map.Translate(-source.X, -source.Y);
				fill.MultiplyTransform(map, MatrixOrder.Append);
			}
			return fill;
		}
	}
}
