using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// A horizontal etched line that separates parts of a dialog. It is two pixels high: a dark
	/// line over a light one.
	/// </summary>
	public class GHorizRule : Control
	{
		private System.ComponentModel.IContainer components;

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

		public GHorizRule() : base()
		{
			InitializeComponent();

			// The line is only drawn, never focused.
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.ResizeRedraw, true);
			TabStop = false;
		}

		protected override Size DefaultSize
		{
			get { return new Size(100, 2); }
		}

		/// <summary>
		/// A rule taller than two pixels draws its line at the top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width - 1, 0);
			e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width - 1, 1);
		}
	}
}
