using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velrotor.Forms;
using Velrotor.Forms.Controls;
using Xunit;

namespace Velrotor.Tests.Part003
{
	[Collection("Part003")]
	public class DrawingTests
	{
		[Fact]
		public void GradientIsLaidOverEachShape()
		{
			using (Bitmap bitmap = new Bitmap(200, 40))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (LinearGradientBrush brush = new LinearGradientBrush(
				new Rectangle(0, 0, 10, 10), Color.Red, Color.Blue, LinearGradientMode.Horizontal))
			{
				GradientDraw.FillRectangle(g, new RectangleF(100, 0, 100, 10), brush);
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddRectangle(new Rectangle(100, 20, 100, 10));
					GradientDraw.FillPath(g, path, brush);
				}

				foreach (int y in new int[] { 5, 25 })
				{
					// The whole gradient spans the shape: red at its left, blue at its right.
					Color left = bitmap.GetPixel(101, y);
					Color right = bitmap.GetPixel(198, y);
					Assert.True(left.R > 200 && left.B < 60, "left " + left);
					Assert.True(right.B > 200 && right.R < 60, "right " + right);
				}
			}
		}

		[Fact]
		public void InvertedFrameDrawnTwiceOnTheWindowLeavesNoTrace()
		{
			using (Form form = new Form())
			{
				form.BackColor = Color.White;
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new Point(50, 50);
				form.Show();
				// Lets the window paint before drawing over it.
				for (int i = 0; i < 10; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}

				Rectangle frame = new Rectangle(20, 20, 60, 40);
				Point onFrame = form.PointToScreen(new Point(21, 21));
				Point inside = form.PointToScreen(new Point(40, 40));

				RectangleDraw.DrawInvertedFrame(form.Handle, frame, 3, InvertedBrushes.Solid);
				Assert.Equal(Color.Black.ToArgb(), ScreenPixel(onFrame));
				Assert.Equal(Color.White.ToArgb(), ScreenPixel(inside));

				RectangleDraw.DrawInvertedFrame(form.Handle, frame, 3, InvertedBrushes.Solid);
				Assert.Equal(Color.White.ToArgb(), ScreenPixel(onFrame));
			}
		}

		private static int ScreenPixel(Point p)
		{
			using (Bitmap b = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(b))
					g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
				return b.GetPixel(0, 0).ToArgb();
			}
		}

		private class ClickableSplitter : GCollapsibleSplitter
		{
			public void ClickAt(Point p)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			}
		}

		[Fact]
		public void SplitterButtonHidesAndShowsTheControl()
		{
			// As in the resources view: a bottom panel under a bottom splitter.
			using (Form form = new Form())
			{
				form.ClientSize = new Size(400, 300);
				Panel panel = new Panel();
				panel.Dock = DockStyle.Bottom;
				panel.Height = 100;
				ClickableSplitter splitter = new ClickableSplitter();
				splitter.Dock = DockStyle.Bottom;
				splitter.ControlToHide = panel;
				splitter.UseAnimations = false;
				splitter.VisualStyle = VisualStyles.Encarta;
				form.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true });
				form.Controls.Add(splitter);
				form.Controls.Add(panel);
				form.Show();

				Point button = new Point(splitter.Width / 2, splitter.Height / 2);
				splitter.ClickAt(new Point(2, 2));
				Assert.True(panel.Visible);

				splitter.ClickAt(button);
				Assert.False(panel.Visible);
				Assert.Equal(100, panel.Height);

				splitter.ClickAt(button);
				Assert.True(panel.Visible);
				Assert.Equal(100, panel.Height);
			}
		}
	}
}
