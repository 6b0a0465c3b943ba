/*
 * A margin editor that shows four GNumericUpDown boxes in centimetres around a small sheet
 * preview, whose margins are drawn as dotted lines. The Margins and MaximumMargins properties
 * convert between the editors' centimetres and Margins units through GetUnitCoef. ArrangeControls
 * positions the labels and editors from the control's size and runs again on each resize and
 * orientation change. Every editor change only triggers a repaint, which reads the editor values
 * afresh. Landscape affects only the preview's shape, not the margin values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Velrotor.Forms.Controls;
using Velrotor.Globalization;

namespace Velrotor.Forms.Printing
{
	/// <summary>
	/// Summary description for PageMarginsControl.
	/// </summary>
	public class PageMarginsControl : Control
	{
		private System.ComponentModel.IContainer components;

		private Label labelLeft;
		private Label labelRight;
		private Label labelTop;
		private Label labelBottom;
		private Label labelLeftUnit;
		private Label labelRightUnit;
		private Label labelTopUnit;
		private Label labelBottomUnit;
		private GNumericUpDown editLeft;
		private GNumericUpDown editRight;
		private GNumericUpDown editTop;
		private GNumericUpDown editBottom;
		
		/// <summary>
		/// Chooses which preview size GetSheetRectangle uses; the margin values do not depend on
		/// it.
		/// </summary>
		private bool landscape;
		/// <summary>
		/// Preview sheet sizes in pixels, fixed and independent of any paper size.
		/// </summary>
		private Size landscapeSize;
		private Size portraitSize;
		private int editWidth;
		/// <summary>
		/// Kept exactly as assigned, in Margins units; the getter does not read the editors back.
		/// </summary>
		private Margins maximumMargins;
		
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
		
		public PageMarginsControl()
		{
			InitializeComponent();

			// Paints go to an off-screen buffer first; the preview is repainted whole on every
			// editor change.
			DoubleBuffered = true;

			landscape = false;
			// Used both as each editor's width and to place the right column 10 px inside the
			// right edge.
			editWidth = 60;
			landscapeSize = new Size(150, 100);
			portraitSize = new Size(110, 125);

			labelLeft = new Label();
			labelRight = new Label();
			labelTop = new Label();
			labelBottom = new Label();
			labelLeftUnit = new Label();
			labelRightUnit = new Label();
			labelTopUnit = new Label();
			labelBottomUnit = new Label();
			editLeft = new GNumericUpDown();
			editRight = new GNumericUpDown();
			editTop = new GNumericUpDown();
			editBottom = new GNumericUpDown();
			
			Controls.Add(labelLeft);
			Controls.Add(labelRight);
			Controls.Add(labelTop);
			Controls.Add(labelBottom);
			Controls.Add(labelLeftUnit);
			Controls.Add(labelRightUnit);
			Controls.Add(labelTopUnit);
			Controls.Add(labelBottomUnit);
			
			Controls.Add(editLeft);
			Controls.Add(editRight);
			Controls.Add(editTop);
			Controls.Add(editBottom);

			editLeft.Format = "F2";
			editLeft.Width = editWidth;
			editLeft.Parent = this;
			// Each arrow step moves a margin by 0.1 cm; the decimal comes from a double constant.
			editLeft.Increment = new decimal(0.1);
		    editLeft.ValueChanged += new EventHandler(editLeft_ValueChanged);
            
			editRight.Format = "F2";
			editRight.Width = editWidth;
			editRight.Parent = this;
			editRight.Increment = new decimal(0.1);
		    editRight.ValueChanged += new EventHandler(editRight_ValueChanged);

			editTop.Format = "F2";
			editTop.Width = editWidth;
			editTop.Parent = this;
			editTop.Increment = new decimal(0.1);
		    editTop.ValueChanged += new EventHandler(editTop_ValueChanged);

			editBottom.Format = "F2";
			editBottom.Width = editWidth;
			editBottom.Parent = this;
			editBottom.Increment = new decimal(0.1);
		    editBottom.ValueChanged += new EventHandler(editBottom_ValueChanged);
			
			labelBottomUnit.AutoSize = true;
			labelBottomUnit.Text = "cm";
			labelRightUnit.AutoSize = true;
			labelRightUnit.Text = "cm";
			labelTopUnit.AutoSize = true;
			labelTopUnit.Text = "cm";
			labelLeftUnit.AutoSize = true;
			labelLeftUnit.Text = "cm";

			labelBottom.AutoSize = true;
			labelBottom.Text = StandardAdverbs.Bottom + ":";
			labelTop.AutoSize = true;
			labelTop.Text = StandardAdverbs.Top + ":";
			labelLeft.AutoSize = true;
			labelLeft.Text = StandardAdverbs.Left + ":";
			labelRight.AutoSize = true;
			labelRight.Text = StandardAdverbs.Right + ":";

			// Bounds are five times the default page margins on each side. MaximumMargins is
			// assigned before Margins so every editor already has its upper bound when its value
			// is set. The default margins are those of new Margins(); reading them from a new
			// PageSettings needs an installed printer under Mono.
			Margins pageMargins = new Margins();
			MaximumMargins = new Margins(pageMargins.Left * 5, pageMargins.Right * 5, 
				pageMargins.Top * 5, pageMargins.Bottom * 5);
			Margins = pageMargins;

			// The layout here uses the size at construction; OnResize repeats it whenever the size
			// changes.
			ArrangeControls();
		}

		public bool Landscape
		{
			get { return landscape; }
			set
			{
				if (landscape != value)
				{
					landscape = value;
					ArrangeControls();
				}
			}
		}

		public Margins Margins
		{
			get
			{
				// Rounds to the nearest unit, so 5.00 gives 196.85 and then 197, which shows as 5.00
				// again.
				decimal coef = Convert.ToDecimal(GetUnitCoef());
				// Math.Round on decimal rounds halves to even, so an editor value mapping to
				// exactly 98.5 units gives 98.
				return new Margins(
					(int)Math.Round((decimal)editLeft.Value * coef), 
					(int)Math.Round((decimal)editRight.Value * coef), 
					(int)Math.Round((decimal)editTop.Value * coef), 
					(int)Math.Round((decimal)editBottom.Value * coef));
			}
			set
			{
				// For example, 100 / 39.37 = 2.54 in the editor.
				double coef = GetUnitCoef();
				editLeft.Value = value.Left / coef;
				editTop.Value = value.Top / coef;
				editRight.Value = value.Right / coef;
				editBottom.Value = value.Bottom / coef;
				// Repaints even when no editor reports a change.
				Invalidate();
			}
		}

		/// <summary>
		/// This one factor is shared by Margins, MaximumMargins and the preview scale, so changing
		/// it changes all three. Margins are in hundredths of an inch, which makes 100 / 2.54 of
		/// them a centimetre.
		/// </summary>
		private double GetUnitCoef()
		{
			return 100 / 2.54;
		}

		/// <summary>
		/// Only the editors' upper bounds change here; current values are not revisited. For
		/// example, 500 / 39.37 = 12.7.
		/// </summary>
		public Margins MaximumMargins
		{
			get { return maximumMargins; }
			set
			{
				maximumMargins = value;
				double coef = GetUnitCoef();
				editTop.Maximum = Convert.ToDecimal(value.Top / coef);
				editLeft.Maximum = Convert.ToDecimal(value.Left / coef);
				editRight.Maximum = Convert.ToDecimal(value.Right / coef);
				editBottom.Maximum = Convert.ToDecimal(value.Bottom / coef);
			}
		}

		private Rectangle GetSheetRectangle()
		{
			// Centres the chosen size: a portrait preview in a 300 × 250 control gives left (300 -
			// 110) / 2 = 95 and top (250 - 125) / 2 = 62, with integer division dropping the half.
			int left = landscape ? (Width - landscapeSize.Width) / 2 : (Width - portraitSize.Width) / 2;
			int top = landscape ? (Height - landscapeSize.Height) / 2 : (Height - portraitSize.Height) / 2;
			int right = left + (landscape ? landscapeSize.Width : portraitSize.Width);
			int bottom = top + (landscape ? landscapeSize.Height : portraitSize.Height);
			return new Rectangle(left, top, right - left, bottom - top);
		}

		private void ArrangeControls()
		{
			// top
			int x = Width / 2 - 65;
			// The top row starts 65 px left of centre, with its editor 50 px right of the label
			// and 3 px higher; a width of 300 puts the label at 85 and the editor at 135.
			int y = 10;
			labelTop.Location = new Point(x, y);
			editTop.Location = new Point(x + 50, y - 3);
			labelTopUnit.Location = new Point(editTop.Right + 7, y);

			// bottom
			y = Height - 25;
			// The bottom row reuses the top row's x and sits 25 px above the lower edge.
			labelBottom.Location = new Point(x, y);
			editBottom.Location = new Point(x + 50, y - 3);
			labelBottomUnit.Location = new Point(editBottom.Right + 7, y);

			// left
			x = 10;
			// The left column stacks label, editor and unit with 2 px gaps, starting 20 px above
			// the vertical centre; the gaps follow the auto-sized label heights.
			y = Height / 2 - 20;
			labelLeft.Location = new Point(x, y);
			editLeft.Location = new Point(x, labelLeft.Bottom + 2);
			labelLeftUnit.Location = new Point(x, editLeft.Bottom + 2);

			// right
			x = Width - editWidth - 10;
			// The right column keeps that y and ends 10 px from the right edge: a width of 300
			// gives x = 230.
			labelRight.Location = new Point(x, y);
			editRight.Location = new Point(x, labelRight.Bottom + 2);
		    labelRightUnit.Location = new Point(x, editRight.Bottom + 2);		
						
			// The sheet rectangle depends on size and orientation, so the preview is repainted
			// after every layout.
			Invalidate();
		}

		/// <summary>
		/// The preview draws one pixel per ten Margins units, so 2.54 becomes 100 / 10 = 10 px. A
		/// null value draws a 5 px margin.
		/// </summary>
		private float GetMarginSize(object value)
		{
			if (value == null)
				return 5;
			
			// Converts centimetres to Margins units, then to pixels.
			double size = (Convert.ToDouble(value) * GetUnitCoef()) / 10;

			return Convert.ToSingle(size);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Rectangle sheet = GetSheetRectangle();
			
			// sheet
			e.Graphics.FillRectangle(Brushes.White, sheet);
			
			// draw margins
			using (Pen pen = new Pen(Brushes.MediumVioletRed, 1))
			{
				pen.DashStyle = DashStyle.Dot;

				// left
				float margin = GetMarginSize(editLeft.Value);
				// Each line sits inward from its sheet edge; with the sheet at x 95 and a 2.54 cm
				// left margin it lands at x 105.
				e.Graphics.DrawLine(pen, sheet.X + margin, sheet.Y, sheet.X + margin, sheet.Bottom);
				// right
				margin = GetMarginSize(editRight.Value);
				e.Graphics.DrawLine(pen, sheet.Right - margin, sheet.Y, sheet.Right - margin, sheet.Bottom);
				// top
				margin = GetMarginSize(editTop.Value);
				e.Graphics.DrawLine(pen, sheet.X, sheet.Y + margin, sheet.Right, sheet.Y + margin);
				// bottom
				margin = GetMarginSize(editBottom.Value);
				e.Graphics.DrawLine(pen, sheet.X, sheet.Bottom - margin, sheet.Right, sheet.Bottom - margin);
			}
            
			// The border is drawn last so it stays on top of the fill and the margin lines.
			e.Graphics.DrawRectangle(Pens.Black, sheet);
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Layout runs before base.OnResize raises Resize, so Resize handlers already see the
			// children in place.
			ArrangeControls();
			
			base.OnResize(e);
		}
		
		#region Changes of margin-values
		
		/// <summary>
		/// The four handlers share one job, a repaint, so OnPaint reads all four editor values
		/// again.
		/// </summary>
		private void editBottom_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void editTop_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void editRight_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void editLeft_ValueChanged(object sender, EventArgs e)
		{
			Invalidate();
		}
		
		#endregion
	}
}
