/*
 * Describes one tier of a timeline's time scale: its time unit, the number of units per cell, a
 * date format and an optional style. The style is resolved against the owning timeline's default
 * tier. Timeline must therefore be set before InheritedStyle or GetMinimumCellSize is read. The
 * minimum cell size comes from measuring the formatter's longest date in the resolved font.
 */
using System;
using System.Drawing;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.Timeline
{
	public class TimescaleTier
	{
		private const int MINIMUM_CELL_WIDTH = 10;
		private const int MINIMUM_TEXT_PADDING = 5;
		private int count;
		private TimeUnit unit;
		private TimescaleTierStyle style;
		private string textFormat;
		private double size;
		private GTimeline timeline;

		internal TimescaleTier()
		{
			count = 1;
			size = 1;
		}

		public int Count
		{
			get { return count; }
			set
			{
				if (count != value)
				{
					count = value;
				}
			}
		}

		internal double Size
		{
			get { return size; }
			set { size = value; }
		}

		public TimescaleTierStyle InheritedStyle
		{
			get { return GetInheritedStyle(timeline.TimelineStyle.DefaultTier); }
		}

		public TimescaleTierStyle Style
		{
			get { return style; }
			internal set
			{
				if (style != value)
				{
					style = value;
				}
			}
		}

		public string TextFormat
		{
			get { return textFormat; }
			set
			{
				if (textFormat != value)
				{
					textFormat = value;
				}
			}
		}

		internal GTimeline Timeline
		{
			set { timeline = value; }
			get { return timeline; }
		}

		public TimeUnit Unit
		{
			get { return unit; }
			set
			{
				if (unit != value)
				{
					unit = value;
					// A different unit always resets Count to one unit per cell, while setting the
					// same unit keeps the current Count.
					Count = 1;
				}
			}
		}

		internal Size GetMinimumCellSize()
		{
			TimelineDateTimeFormatter formatter = new TimelineDateTimeFormatter();
			string format = "{0:" + this.textFormat + "}";
			string longestDate = String.Format(formatter, format, TimelineDateTimeFormatter.GetLongestDate());
			SizeF textSize;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// The 1x1 bitmap only supplies a Graphics object for text measuring.
				textSize = g.MeasureString(longestDate, InheritedStyle.Font);
			}
			// Padding is added and the width is floored at 10. A text width of 3.2 gives ceil(8.2)
			// = 9, which is raised to 10, and a width of 20.4 gives 26.
			int width = (int)Math.Max(Math.Ceiling(textSize.Width + MINIMUM_TEXT_PADDING), MINIMUM_CELL_WIDTH);
			int height = (int)Math.Ceiling(textSize.Height);
			return new Size(width, height);
		}

		public TimescaleTierStyle GetInheritedStyle(TimescaleTierStyle defaultStyle)
		{
			// With no own style, the default instance itself is returned, not a copy.
			if (this.style == null)
				return defaultStyle;
			// The clone leaves the default untouched. Align always comes from this tier, other
			// values override only when set, and Height overrides only when positive.
			TimescaleTierStyle result = defaultStyle.Clone() as TimescaleTierStyle;
			result.Align = this.style.Align;
			if (this.style.BackColor != null)
				result.BackColor = this.style.BackColor;
			if (this.style.Font != null)
				result.Font = this.style.Font;
			if (this.style.ForeColor != null)
				result.ForeColor = this.style.ForeColor;
			if (this.style.Height > 0)
				result.Height = this.style.Height;
			if (this.style.Padding != null)
				result.Padding = this.style.Padding;
			return result;
		}
	}
}
