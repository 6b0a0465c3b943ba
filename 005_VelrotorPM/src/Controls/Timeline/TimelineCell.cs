/*
 * A timeline cell holds text and a style of its own, and its effective style is a copy of a
 * timeline-wide default with the cell's set values laid over it. Plain cells start from the
 * timeline's default sheet cell style; header cells start from the default column header style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Velrotor.PM.Controls.Timeline
{
    public class TimelineCell
    {
        private GTimeline timeline;
        private String text;
        private TimelineCellStyle style;

        public TimelineCell()
        {
            // Every cell starts with its own style instance rather than null.
            this.style = new TimelineCellStyle();
        }

        internal GTimeline Timeline
        {
            get { return timeline; }
            set { timeline = value; }
        }

        public String Text
        {
            get { return text; }
            set 
            {
                if (value != text)
                {
                    text = value; 
                }
            }
        }

        public virtual TimelineCellStyle InheritedStyle
        {
            // This reads the timeline's style, so it works only once the Timeline property has
            // been set on the cell.
            get { return GetInheritedStyle(this.timeline.TimelineStyle.DefaultSheetCell); }
        }

        public TimelineCellStyle Style
        {
            get { return style; }
            set
            {
                if (value != this.style)
                {
                    this.style = value;
                }
            }
        }

        /// <summary>
        /// The default is cloned so the timeline's shared style is never changed. Align is always
        /// taken from the cell; BackColor, Font and ForeColor are taken only when not null, and
        /// Padding only when not empty. Example: a cell with only Font set yields the default's
        /// colors and padding with the cell's font and align. A null own style returns the
        /// unchanged clone.
        /// </summary>
        public TimelineCellStyle GetInheritedStyle(TimelineCellStyle timelineSheetCellStyle)
        {
            TimelineCellStyle style = timelineSheetCellStyle.Clone() as TimelineCellStyle;

            if (this.style == null)
            {
                return style;
            }

            style.Align = this.style.Align;

            if (this.style.BackColor != null)
            {
                style.BackColor = this.style.BackColor;
            }

            if (this.style.Font != null)
            {
                style.Font = this.style.Font;
            }

            if (this.style.ForeColor != null)
            {
                style.ForeColor = this.style.ForeColor;
            }

            // Padding is a value type, so an unset padding is Padding.Empty and keeps the default.
            if (this.style.Padding != Padding.Empty)
            {
                style.Padding = this.style.Padding;
            }

            return style;
        }
    }

    public class TimelineHeaderCell : TimelineCell
    {
        public TimelineHeaderCell() : base()
        {
        }

        public override TimelineCellStyle InheritedStyle
        {
            get
            {
                // Same layering as a plain cell, but the base is the column header default.
                return GetInheritedStyle(this.Timeline.TimelineStyle.DefaultSheetColumnHeaderCell);
            }
        }
    }

    public class TimelineCellCollection : Velrotor.Collections.CollectionBase<TimelineCell>
    {
        public TimelineCellCollection()
        {
        }
    }
}
