using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velrotor.Forms
{
	/// <summary>
	/// A borderless top-level window that does not take the focus, shaped by PreparePath and
	/// casting a drop shadow to the right and below. Subclasses leave room for the shadow around
	/// the shape and paint their content over the base's background.
	/// </summary>
	public class ShadowedWindow : Form
	{
		private const int WS_EX_TOOLWINDOW = 0x80;
		private const int WS_EX_NOACTIVATE = 0x08000000;

		#region Fields

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// How far the shadow reaches to the right of and below the shape, in pixels.
		/// </summary>
		private int shadowOffset;

		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		public ShadowedWindow()
		{
			InitializeComponent();

			shadowOffset = 10;

			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			ControlBox = false;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// The window is a tool window that is not activated when clicked or shown.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
				return cp;
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the shape of the window in client coordinates. The base shape is the whole
		/// client area less the shadow.
		/// </summary>
		protected virtual GraphicsPath PreparePath()
		{
			GraphicsPath path = new GraphicsPath();
			Rectangle r = ClientRectangle;
			r.Width -= shadowOffset;
			r.Height -= shadowOffset;
			path.AddRectangle(r);
			return path;
		}

		/// <summary>
		/// The visible part of the window is the shape with the shadow's copies of it, each one
		/// pixel further to the right and below. The shape's region is also grown by a pixel to
		/// the right, where its outline is drawn.
		/// </summary>
		private void UpdateShape()
		{
			using (GraphicsPath path = PreparePath())
			{
				Region region = new Region(path);
				using (Region shape = new Region(path))
				{
					shape.Translate(1, 0);
					region.Union(shape);
					shape.Translate(-1, 0);
					for (int i = 1; i <= shadowOffset; i++)
					{
						shape.Translate(1, 1);
						region.Union(shape);
					}
				}

				Region old = Region;
				Region = region;
				if (old != null)
					old.Dispose();
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			UpdateShape();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateShape();
		}

		/// <summary>
		/// Paints the shadow, then the shape in the tooltip colours with its outline.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			using (GraphicsPath path = PreparePath())
			{
				// The copies are drawn from the farthest, lightest one in; each one nearer is
				// darker, which fades the shadow out toward its edge.
				Color dark = SystemColors.ControlDark;
				for (int i = shadowOffset; i > 0; i--)
				{
					float light = (float)(i - 1) / shadowOffset;
					Color color = Color.FromArgb(
						(int)(dark.R + (BackColor.R - dark.R) * light),
						(int)(dark.G + (BackColor.G - dark.G) * light),
						(int)(dark.B + (BackColor.B - dark.B) * light));
					using (GraphicsPath shadow = (GraphicsPath)path.Clone())
					using (Matrix offset = new Matrix())
					using (Brush brush = new SolidBrush(color))
					{
						offset.Translate(i, i);
						shadow.Transform(offset);
						g.FillPath(brush, shadow);
					}
				}

				g.FillPath(SystemBrushes.Info, path);
				g.DrawPath(SystemPens.WindowFrame, path);
			}
		}
	}
}
