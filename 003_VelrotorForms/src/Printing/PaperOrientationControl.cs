/*
 * An orientation picker with a portrait and a landscape radio button, each beside a drawn sheet
 * icon marked with an "A". ArrangeControls places only the two radios, using Padding, Spacing,
 * ImageBeforeText and VerticalButtons. OnPaint then derives each icon's position from its radio,
 * so the radios must be placed before painting. Landscape reads and sets the radios' checked
 * state, and their handlers raise LandscapeChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Velrotor.Globalization;

namespace Velrotor.Forms.Printing
{
	/// <summary></summary>
	public class PaperOrientationControl : Control
	{
		#region Fields

		private RadioButton radioPortrait;
		private RadioButton radioLandscape;

		/// <summary>
		/// Gap in pixels between the two radio-and-sheet pairs, across or down; it starts at 0.
		/// </summary>
		private int spacing;
		private bool imageBeforeText;
		/// <summary>
		/// False by default, placing the pairs side by side.
		/// </summary>
		private bool verticalButtons;
		/// <summary>
		/// Icon sizes in pixels; the icons are drawn in OnPaint, not as child controls.
		/// </summary>
		private Size landscapeSheetSize;
		private Size portraitSheetSize;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		public event EventHandler LandscapeChanged;
		
		public PaperOrientationControl()
		{
			InitializeComponent();

			radioPortrait = new RadioButton();
			radioLandscape = new RadioButton();
			
			Controls.Add(radioPortrait);
			Controls.Add(radioLandscape);

			radioPortrait.Text = Velrotor.Forms.Properties.Resources.Text_Portrait;
			// Portrait is checked before the handlers are attached, so construction raises no
			// LandscapeChanged.
			radioPortrait.Checked = true;
			radioPortrait.CheckedChanged += new EventHandler(radioPortrait_CheckedChanged);
			
			radioLandscape.Text = Velrotor.Forms.Properties.Resources.Text_Landscape;
			radioLandscape.CheckedChanged += new EventHandler(radioLandscape_CheckedChanged);
			
			landscapeSheetSize = new Size(45, 30);
			portraitSheetSize = new Size(30, 40);

			imageBeforeText = true;

			ArrangeControls();
		}
		
		/// <summary>
		/// Checking one radio unchecks its sibling; the radio that becomes checked raises
		/// LandscapeChanged, once for each change.
		/// </summary>
		public bool Landscape
		{
			get { return radioLandscape.Checked; }
			set 
			{
				// Assigning the current orientation does nothing and raises no event.
				if (Landscape != value)
				{
					if (value)
						radioLandscape.Checked = true;
					else
						radioPortrait.Checked = true;
				}
			}
		}

		public int Spacing
		{
			get { return spacing; }
			set 
			{
				spacing = value;
				ArrangeControls();
			}
		}
		
		public bool ImageBeforeText
		{
			get { return imageBeforeText; }
			set 
			{
				imageBeforeText = value;
				ArrangeControls();
			}
		}

		public bool VerticalButtons
		{
			get { return verticalButtons; }
			set 
			{
				verticalButtons = value;
				ArrangeControls();
			}
		}
		
		// arrange controls
		private void ArrangeControls()
		{
			var padding = Padding;
			int x = padding.Left; // left position
			int y = padding.Top; // top position
			if (verticalButtons)
			{
				// Both radios share one column wide enough for the wider landscape icon plus a 10
				// px gap: a Padding.Left of 0 puts them at x 55.
				int posX = imageBeforeText ? x + landscapeSheetSize.Width + 10 : x; 
				// portrait radio | landscape radio / portrait sheet | landscape sheet

				radioPortrait.Location = new Point(posX, y + portraitSheetSize.Height / 2 - radioPortrait.Height / 2);
				// The landscape radio is centred on its sheet, which starts below the portrait sheet.
				int posY = y + portraitSheetSize.Height + spacing + landscapeSheetSize.Height / 2 - radioLandscape.Height / 2;
				// With top 0, spacing 5 and a 24 px radio, posY = 0 + 40 + 5 + 15 - 12 = 48.
				radioLandscape.Location = new Point(posX, posY);
			}
			else
			{
				// portrait radio | portrait sheet / landscape radio | landscape sheet
				int posX = imageBeforeText ? x + portraitSheetSize.Width + 10 : x; 

				// Centred on the 40 px portrait sheet, so its top is y + 20 minus half the radio
				// height.
				radioPortrait.Location = new Point(posX, y + portraitSheetSize.Height / 2 - radioPortrait.Height / 2);
				// The landscape radio starts after the portrait radio, the spacing, and room for
				// the 45 px landscape icon and its 10 px gap.
				posX = radioPortrait.Right + spacing + landscapeSheetSize.Width + 10;
				radioLandscape.Location = new Point(posX, radioPortrait.Top);
			}
			
			Invalidate();
		}
		
		private void DrawSheet(Graphics g, int x, int y, Size size)
		{
			// Size of the folded top-right corner in pixels.
			int marginDown = 5;
			Point[] points = new Point[] {
				new Point(x, y),
				new Point(x + size.Width - marginDown, y),
				new Point(x + size.Width, y + marginDown),
				new Point(x + size.Width, y + size.Height),
				new Point(x, y + size.Height)};
			// The small triangle outlines the fold cut from the page outline above.
			Point[] points2 = new Point[] {
				new Point(x + size.Width - marginDown, y),
				new Point(x + size.Width - marginDown, y + marginDown),
				new Point(x + size.Width, y + marginDown)};
			
			// sheet
			g.FillPolygon(Brushes.White, points);
			g.DrawPolygon(Pens.Black, points);
			g.DrawPolygon(Pens.Black, points2);
			
			// "A"
			using (Font font = new Font(FontFamily.GenericSerif, 22, FontStyle.Regular))
			{
				// The 22 pt letter is the same in both icons and centred on each.
				var sizeText = g.MeasureString("A", font);
				g.DrawString("A", font, Brushes.Black, 
					x + (size.Width - sizeText.Width) / 2, 
					y + (size.Height - sizeText.Height) / 2);
			}
		}
		
		protected virtual void OnLandscapeChanged()
		{
			if (LandscapeChanged != null)
				LandscapeChanged(this, new EventArgs());
			
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			
			// portrait sheet
			int posX = imageBeforeText ? radioPortrait.Left - portraitSheetSize.Width - 10 : radioPortrait.Right + 10;
			// Icons sit 10 px before or after their radio, matching the gap ArrangeControls
			// reserves, and are centred on it vertically.
			int posY = radioPortrait.Top + radioPortrait.Height / 2 - portraitSheetSize.Height / 2;
			DrawSheet(pe.Graphics, posX, posY, portraitSheetSize);
			
			// landscape sheet
			posX = imageBeforeText ? radioLandscape.Left - landscapeSheetSize.Width - 10 : radioLandscape.Right + 10;
			posY = radioLandscape.Top + radioLandscape.Height / 2 - landscapeSheetSize.Height / 2;
			DrawSheet(pe.Graphics, posX, posY, landscapeSheetSize);
		}
		
		protected override void OnPaddingChanged(EventArgs e)
		{
			// Padding sets the layout origin, so the radios are re-placed before PaddingChanged is
			// raised.
			ArrangeControls();

			base.OnPaddingChanged(e);
		}
		
		private void radioLandscape_CheckedChanged(object sender, EventArgs e)
		{
			if (radioLandscape.Checked)
				OnLandscapeChanged();
		}

		private void radioPortrait_CheckedChanged(object sender, EventArgs e)
		{
			if (radioPortrait.Checked)
				OnLandscapeChanged();
		}
	}
}
