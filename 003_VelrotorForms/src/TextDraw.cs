/*
 * Static helpers that draw text inside a rectangle, aligned by a ContentAlignment. The DrawTextGDI
 * overloads draw through TextRenderer with TextFormatFlags, and the DrawText overloads draw
 * through Graphics.DrawString with a StringFormat. The Padding overloads shrink the rectangle by
 * the padding on each side before drawing, and each family maps the nine alignments through its
 * own helper.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace Velrotor.Forms
{
	public class TextDraw
	{
		public static void DrawTextGDI(Graphics g, string text, Font font, Color foreColor, Rectangle rect, ContentAlignment align)
		{
			// PreserveGraphicsClipping keeps the Graphics' clip region in force for the text.
			TextRenderer.DrawText(g, text, font, rect, foreColor, 
				GetTextFormatFlagsForAlignmentGDI(align) | TextFormatFlags.PreserveGraphicsClipping);
		}
		
		public static void DrawTextGDI(Graphics g, string text, Font font, 
			Color foreColor, Rectangle rect, ContentAlignment align, Padding padding)
		{
			// Passes PreserveGraphicsClipping as the extra flags; the flags overload adds only
			// what it is given.
			DrawTextGDI(g, text, font, foreColor, rect, align, padding, TextFormatFlags.PreserveGraphicsClipping);
		}

		public static void DrawTextGDI(Graphics g, string text, Font font, 
			Color foreColor, Rectangle rect, ContentAlignment align, Padding padding, 
			TextFormatFlags flags)
		{
			// The rectangle shrinks by the padding: (0, 0, 100, 40) with a padding of 5 on every
			// side gives (5, 5, 90, 30).
			TextRenderer.DrawText(g, text, font, 
				new Rectangle(rect.Left + padding.Left, rect.Top + padding.Top,
					rect.Width - padding.Horizontal, rect.Height - padding.Vertical), 
				foreColor, GetTextFormatFlagsForAlignmentGDI(align) | flags);
		}

		public static TextFormatFlags GetTextFormatFlagsForAlignmentGDI(ContentAlignment align)
		{
			TextFormatFlags flags = TextFormatFlags.Default;

			flags &= ~TextFormatFlags.HorizontalCenter;
			flags &= ~TextFormatFlags.Right;
				
			// Convert the formatting flags for horizontal alignment
			switch (align)
			{
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					flags = TextFormatFlags.HorizontalCenter;
					break;

				case ContentAlignment.TopRight:
				case ContentAlignment.BottomRight:
				case ContentAlignment.MiddleRight:
					flags = TextFormatFlags.Right;
					break;

				// Left alignments and any other value keep Default, which is left and top.
				default:
					flags = TextFormatFlags.Default;
					break;
			}

			// Convert the formatting flags for vertical alignment
			switch (align)
			{
				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					flags |= TextFormatFlags.Bottom;
					break;

				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					flags |= TextFormatFlags.VerticalCenter;
					break;

				// The top row, and any value not listed, gets Top.
				default:
					flags |= TextFormatFlags.Top;
					break;
			}

			// WordBreak is always added, so long text wraps; TopRight, for example, yields Right |
			// Top | WordBreak.
			flags |= TextFormatFlags.WordBreak;

			return flags;
		}

		public static void DrawText(Graphics g, string text, Font font, Brush color, RectangleF rect, ContentAlignment align)
		{
			StringFormat format = CreateStringFormatForAlignment(align);

			g.DrawString(text, font, color, rect, format);
			// Each call makes its own StringFormat and disposes it after drawing.
			format.Dispose();
		}

		public static void DrawText(Graphics g, string text, Font font, 
			Brush color, RectangleF rect, ContentAlignment align, Padding padding)
		{
			StringFormat format = CreateStringFormatForAlignment(align);
			
			// RectangleF is a struct, so this copy is shrunk and the caller's rect stays
			// unchanged.
			RectangleF rectText = rect;
			rectText.X += padding.Left; 
			rectText.Width -= padding.Horizontal; 
			rectText.Y += padding.Top; 
			rectText.Height -= padding.Vertical;

			g.DrawString(text, font, color, rectText, format);
			format.Dispose();
		}
		
		public static void DrawText(Graphics g, string text, Font font, 
			Brush color, RectangleF rect, ContentAlignment align, Padding padding,
			StringFormatFlags flags)
		{
			StringFormat format = CreateStringFormatForAlignment(align);
			// Assignment replaces the new StringFormat's flags instead of adding to them;
			// alignment is set on other properties and is kept.
			format.FormatFlags = flags;
			
			RectangleF rectText = rect;
			rectText.X += padding.Left; 
			rectText.Width -= padding.Horizontal; 
			rectText.Y += padding.Top; 
			rectText.Height -= padding.Vertical;

			g.DrawString(text, font, color, rectText, format);
			format.Dispose();
		}

		private static StringFormat CreateStringFormatForAlignment(ContentAlignment align)
		{
			StringFormat format = new StringFormat();

			// Alignment takes the horizontal part and LineAlignment the vertical. In left-to-right
			// text, Near means left or top, Center means middle, and Far means right or bottom. A
			// value outside the nine cases leaves the defaults.
			switch (align)
			{
				case ContentAlignment.BottomCenter:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Far;
					break;

				case ContentAlignment.BottomLeft:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Far;
					break;

				case ContentAlignment.BottomRight:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Far;
					break;

				case ContentAlignment.MiddleCenter:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					break;

				case ContentAlignment.MiddleLeft:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Center;
					break;

				case ContentAlignment.MiddleRight:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Center;
					break;

				case ContentAlignment.TopCenter:
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Near;
					break;

				case ContentAlignment.TopLeft:
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Near;
					break;

				case ContentAlignment.TopRight:
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Near;
					break;
			}
			return format;
		}
	}
}
