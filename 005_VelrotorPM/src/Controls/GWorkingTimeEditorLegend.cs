/*
 * A Windows Forms control that paints a fixed legend of the cell styles used by a working time
 * editor. On every paint, OnPaint hands off to PaintControl, which draws the caption and then
 * stacks rows of fixed height inside a dotted frame below it. Each row goes through PaintLegend,
 * which places a small swatch and writes the label to its right, and PaintIcon, which fills the
 * swatch, may draw sample text in it, and outlines it. The style object and label strings are only
 * read at paint time, and only the EditorStyle setter requests a repaint, so a changed label shows
 * up on the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Velrotor.Forms;
using Velrotor.PM.Properties;
using Drawing2D = System.Drawing.Drawing2D;

namespace Velrotor.PM.Controls
{
	public class GWorkingTimeEditorLegend : Control
	{
		private IContainer components = null;
		/// <summary>
		/// Supplies the CellStyle for each legend row; all rows read it again on every paint.
		/// </summary>
		private WorkingTimeEditorStyle editorStyle;
		/// <summary>
		/// Dotted black pen shared by every swatch outline and by the outer frame.
		/// </summary>
		private Pen cellBorderPen;

		/// <summary>
		/// Label texts loaded from resources in the constructor; a literal backslash-n in them
		/// becomes a line break when painted.
		/// </summary>
		private string workingTimeLegend;
		private string nonworkingTimeLegend;
		private string editedWorkingTimeLegend;
		private string editsToIndividualDayLegend;
		private string editsToDayOfWeekLegend;
		private string thisCalendarText;

		/// <summary>
		/// Row layout: with a row height of 30 and an icon height of 20, each swatch sits (30 - 20)
		/// / 2 = 5 pixels below its row top.
		/// </summary>
		private Size legendIconSize;
		private Padding legendPadding;
		private int legendRowHeight;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			// The pen is released only on the disposing path, together with the components
			// container.
			if (disposing && (this.cellBorderPen != null))
			{
				this.cellBorderPen.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public GWorkingTimeEditorLegend()
		{
			InitializeComponent();

			this.legendIconSize = new Size(24, 20);
			this.legendRowHeight = 30;
			this.legendPadding = new Padding(7, 2, 3, 3);

			this.editorStyle = new WorkingTimeEditorStyle();
			// The control disposes this pen in Dispose.
			this.cellBorderPen = new Pen(Color.Black);
			this.cellBorderPen.DashStyle = Drawing2D.DashStyle.Dot;

			// The whole legend is repainted each time, so double buffering avoids flicker.
			this.DoubleBuffered = true;

			this.Size = new Size(140, 190);
			this.Text = Resources.WorkingTimeEditorLegend_Text;
			this.workingTimeLegend = Resources.WorkingTimeEditorLegend_WorkingTimeLegend;
			this.nonworkingTimeLegend = Resources.WorkingTimeEditorLegend_NonworkingTimeLegend;
			this.editedWorkingTimeLegend = Resources.WorkingTimeEditorLegend_EditedWorkingTimeLegend;
			this.editsToIndividualDayLegend = Resources.WorkingTimeEditorLegend_EditedDayLegend;
			this.editsToDayOfWeekLegend = Resources.WorkingTimeEditorLegend_EditedDayOfWeekLegend;
			this.thisCalendarText = Resources.WorkingTimeEditorLegend_ThisCalendarText;
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WorkingTimeEditorStyle EditorStyle
		{
			get { return this.editorStyle; }
			// Invalidate so that the swatches are repainted with the new style.
			set { this.editorStyle = value; Invalidate(); }
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string WorkingTimeLegend
		{
			get{ return this.workingTimeLegend; }
			// No Invalidate here or in the other label setters, so a new text appears only on the
			// next repaint.
			set{ this.workingTimeLegend = value; }
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string NonworkingTimeLegend
		{
			get { return this.nonworkingTimeLegend; }
			set { this.nonworkingTimeLegend = value; }
		}

		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string EditedWorkingTimeLegend
		{
			get { return this.editedWorkingTimeLegend; }
			set { this.editedWorkingTimeLegend = value; }
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string EditsToIndividualDayLegend
		{
			get { return this.editsToIndividualDayLegend; }
			set { this.editsToIndividualDayLegend = value; }
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute
			(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string EditsToDayOfWeekLegend
		{
			get { return this.editsToDayOfWeekLegend; }
			set { this.editsToDayOfWeekLegend = value; }
		}

		private void PaintControl(PaintEventArgs pe)
		{
			// The caption height decides where the framed legend area starts: two pixels below the
			// caption.
			Size captionSize = TextRenderer.MeasureText(this.Text, this.Font);
			int captionY = captionSize.Height;

			TextRenderer.DrawText(pe.Graphics, this.Text, this.Font, new Point(0, 0), this.ForeColor);
			// Width and height are reduced by one because DrawRectangle covers one pixel more than
			// the rectangle size, which keeps the dotted frame inside the control.
			Rectangle rcLegend = new Rectangle(0, captionY + 2,
				this.DisplayRectangle.Width - 1, this.DisplayRectangle.Height - 1 - (captionY + 2));
			
			// The first row is inset by the padding, 7 left and 2 top, and is 10 narrower. For
			// example, a 140-wide display gives a 139-wide frame and a 129-wide row.
			Rectangle rect = new Rectangle(
				rcLegend.X + this.legendPadding.Left,
				rcLegend.Y + this.legendPadding.Top,
				rcLegend.Width - this.legendPadding.Horizontal, this.legendRowHeight);

			// The three general style rows pass an empty cell text, so their swatches show only
			// the fill and the outline.
			this.PaintLegend(pe, rect, this.editorStyle.DefaultWorkingTimeStyle,
				this.workingTimeLegend, string.Empty, false);

			rect.Offset(0, this.legendRowHeight);
			this.PaintLegend(pe, rect, this.editorStyle.NonworkingTimeStyle,
				this.nonworkingTimeLegend, string.Empty, false);

			rect.Offset(0, this.legendRowHeight);
			this.PaintLegend(pe, rect, this.editorStyle.NondefaultWorkingTimeStyle, this.editedWorkingTimeLegend, string.Empty, false);

			// The second caption goes 7 pixels below the third row's bottom and 5 pixels in from
			// the frame.
			TextRenderer.DrawText(pe.Graphics, this.thisCalendarText, this.Font, new Point(rcLegend.X + 5, rect.Bottom + 7), this.ForeColor);

			// The step skips the caption just drawn. The new top is the third row's bottom plus
			// the caption height plus 10, measured with the height of this.Text.
			rect.Offset(0, this.legendRowHeight + captionY + 10);
			// The sample shows the current culture's shortest name for the first entry of
			// ShortestDayNames (Sunday), drawn in the edited font.
			this.PaintLegend(pe, rect, this.editorStyle.DayOfWeekStyle,
				this.editsToDayOfWeekLegend, CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames[0], true);

			rect.Offset(0, this.legendRowHeight);
			// The individual-day row reuses the default working time fill with the sample text
			// "21", also drawn in the edited font.
			this.PaintLegend(pe, rect, this.editorStyle.DefaultWorkingTimeStyle,
				this.editsToIndividualDayLegend, "21", true);

			// The frame is drawn last, on top of the rows.
			pe.Graphics.DrawRectangle(this.cellBorderPen, rcLegend);
		}

		private void PaintLegend(PaintEventArgs pe, Rectangle rect,
			WorkingTimeEditorStyle.CellStyle cellStyle, string labelText, string cellText, bool isEdited)
		{
			// The swatch is centered vertically within the row height, not within the height of
			// the passed rectangle.
			Rectangle legendRect = new Rectangle(rect.X, rect.Y + (this.legendRowHeight - this.legendIconSize.Height) / 2,
				this.legendIconSize.Width, this.legendIconSize.Height);

			this.PaintIcon(pe, legendRect, cellStyle, cellText, isEdited);

			// The label starts 5 pixels right of the swatch.
			int textX = legendRect.Right + 5;
			Rectangle cellRect = new Rectangle(textX, rect.Y, rect.Width - textX - 2, rect.Height);
			// Resource strings hold the two characters backslash and n; replacing them lets the
			// label wrap onto two lines.
			labelText = labelText.Replace("\\n", "\n");
			TextRenderer.DrawText(pe.Graphics, labelText, this.Font,
				cellRect, this.ForeColor, TextDraw.GetTextFormatFlagsForAlignmentGDI(ContentAlignment.MiddleLeft));
		}

		private void PaintIcon(PaintEventArgs pe, Rectangle cellRect, WorkingTimeEditorStyle.CellStyle cellStyle, string cellText, bool isEdited)
		{
			pe.Graphics.FillRectangle(cellStyle.BackColor, cellRect);

			Rectangle textRect = cellRect;
			// Text is drawn only for a non-null, non-empty cellText, so the first three rows stay
			// plain.
			if (cellText != null && !cellText.ToString().Equals(string.Empty))
			{
				// isEdited switches to the style's EditedFont; otherwise DefaultFont is used.
				TextRenderer.DrawText(pe.Graphics, cellText, isEdited ? cellStyle.EditedFont : cellStyle.DefaultFont, textRect,
					cellStyle.ForeColor, TextDraw.GetTextFormatFlagsForAlignmentGDI(ContentAlignment.MiddleCenter));
			}

			// The outline comes after the fill and the text so that it stays visible on top.
			pe.Graphics.DrawRectangle(this.cellBorderPen, cellRect);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// base.OnPaint raises the Paint event first, so the legend is drawn after any attached
			// handlers.
			base.OnPaint(pe);
			this.PaintControl(pe);
		}
	}
}
