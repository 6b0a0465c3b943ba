/*
 * Holds the visual settings for a working-time calendar editor. These cover the grid's border,
 * spacing, padding and cell size, plus one CellStyle per kind of cell: month header, day-of-week
 * header, default working days, nonworking days, days with non-default working time, next-month
 * filler and the selection. Every setter stores its value and raises Changed. Each CellStyle
 * raises its own Changed in the same way, and that event is not forwarded to the outer object. A
 * listener therefore has to subscribe at both levels to hear every edit. The classes are
 * serializable, but their events are not, so subscriptions are not carried through serialization.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Velrotor.PM.Controls
{
    [Serializable()]
    public class WorkingTimeEditorStyle
    {
        /// <summary>
        /// Fills the fields directly instead of going through the setters, so no Changed event
        /// fires while the object is being built.
        /// </summary>
        internal WorkingTimeEditorStyle()
        {
            border = 1;
            borderColor = Color.Black;
            // Brushes.Black and SystemBrushes.Control are shared system brushes. The hatch and
            // solid brushes created below are new instances held only by their styles.
            backColor = Brushes.Black;
            cellSpacing = 1;
            cellPadding = new Padding(2);
            cellWidth = 25;
            cellHeight = 25;

            // Both template fonts are disposed when this block ends. Each style receives its own
            // Clone, so every style holds font objects that outlive the constructor and are
            // separate from one another.
            using (Font defaultFont = new Font("Tahoma", 8.25F))
            using (Font editedFont = new Font("Tahoma", 8.25F, FontStyle.Bold | FontStyle.Underline))
            {

                monthStyle = new CellStyle();
                monthStyle.Align = ContentAlignment.MiddleCenter;
                monthStyle.BackColor = SystemBrushes.Control;
                monthStyle.BorderStyle = Border3DStyle.Flat;
                monthStyle.DefaultFont = (Font) defaultFont.Clone();
                monthStyle.EditedFont = (Font) editedFont.Clone();
                monthStyle.ForeColor = Color.Black;
                // Only the two header styles get a Height. The day-cell styles leave it at 0, and
                // cell size is given by cellWidth and cellHeight above.
                monthStyle.Height = 20;

                dayOfWeekStyle = new CellStyle();
                dayOfWeekStyle.Align = ContentAlignment.MiddleCenter;
                dayOfWeekStyle.BackColor = SystemBrushes.Control;
                dayOfWeekStyle.BorderStyle = Border3DStyle.RaisedInner;
                dayOfWeekStyle.DefaultFont = (Font) defaultFont.Clone();
                dayOfWeekStyle.EditedFont = (Font) editedFont.Clone();
                dayOfWeekStyle.ForeColor = Color.Black;
                dayOfWeekStyle.Height = 16;

                defaultWorkingTimeStyle = new CellStyle();
                defaultWorkingTimeStyle.Align = ContentAlignment.TopCenter;
                defaultWorkingTimeStyle.BackColor = Brushes.White;
                defaultWorkingTimeStyle.BorderStyle = Border3DStyle.Flat;
                defaultWorkingTimeStyle.DefaultFont = (Font)defaultFont.Clone();
                defaultWorkingTimeStyle.EditedFont = (Font)editedFont.Clone();
                defaultWorkingTimeStyle.ForeColor = Color.Black;

                nonworkingTimeStyle = new CellStyle();
                nonworkingTimeStyle.Align = ContentAlignment.TopCenter;
                // Nonworking days use a 50 percent pink-on-white hatch.
                nonworkingTimeStyle.BackColor = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, Color.LightPink, Color.White);
                nonworkingTimeStyle.BorderStyle = Border3DStyle.Flat;
                nonworkingTimeStyle.DefaultFont = (Font)defaultFont.Clone();
                nonworkingTimeStyle.EditedFont = (Font)editedFont.Clone();
                nonworkingTimeStyle.ForeColor = Color.Black;

                nondefaultWorkingTimeStyle = new CellStyle();
                nondefaultWorkingTimeStyle.Align = ContentAlignment.TopCenter;
                // Days with non-default working time use the same colours in a diagonal hatch, so
                // they differ from nonworking days only by pattern.
                nondefaultWorkingTimeStyle.BackColor = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal, Color.LightPink, Color.White);
                nondefaultWorkingTimeStyle.BorderStyle = Border3DStyle.Flat;
                nondefaultWorkingTimeStyle.DefaultFont = (Font)defaultFont.Clone();
                nondefaultWorkingTimeStyle.EditedFont = (Font)editedFont.Clone();
                nondefaultWorkingTimeStyle.ForeColor = Color.Black;

                // Only background and border are set here. The fonts stay null, Height stays 0,
                // and alignment and fore colour keep their zero defaults.
                nextMonthStyle = new CellStyle();
                nextMonthStyle.BackColor = new SolidBrush(Color.White);
                nextMonthStyle.BorderStyle = Border3DStyle.Flat;

                // Inverts the ordinary cell look: a black background with white text.
                selectionStyle = new CellStyle();
                selectionStyle.Align = ContentAlignment.TopCenter;
                selectionStyle.BackColor = Brushes.Black;
                selectionStyle.BorderStyle = Border3DStyle.Flat;
                selectionStyle.DefaultFont = (Font)defaultFont.Clone();
                selectionStyle.EditedFont = (Font)editedFont.Clone();
                selectionStyle.ForeColor = Color.White;
            }
        }

        private int border;
        private Color borderColor;
        private int cellSpacing;
        private Padding cellPadding;
        private int cellWidth;
        private int cellHeight;

        private Brush backColor;
        private CellStyle monthStyle;
        private CellStyle dayOfWeekStyle;
        private CellStyle defaultWorkingTimeStyle;
        private CellStyle nonworkingTimeStyle;
        private CellStyle nondefaultWorkingTimeStyle;
        private CellStyle nextMonthStyle;
        private CellStyle selectionStyle;

        /// <summary>
        /// Raises Changed on every assignment, including one that repeats the current value. No
        /// range check is made, so zero or negative sizes are stored as given.
        /// </summary>
        public int Border
        {
            get { return border; }
            set
            {
                border = value;
                OnChanged(new EventArgs());
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                OnChanged(new EventArgs());
            }
        }

        public int CellSpacing
        {
            get { return cellSpacing; }
            set
            {
                cellSpacing = value;
                OnChanged(new EventArgs());
            }
        }

        public Padding CellPadding
        {
            get { return cellPadding; }
            set
            {
                cellPadding = value;
                OnChanged(new EventArgs());
            }
        }

        public int CellWidth
        {
            get { return cellWidth; }
            set
            {
                cellWidth = value;
                OnChanged(new EventArgs());
            }
        }

        public int CellHeight
        {
            get { return cellHeight; }
            set
            {
                cellHeight = value;
                OnChanged(new EventArgs());
            }
        }

        public Brush BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                OnChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Replacing a style raises this object's Changed. Later edits to that CellStyle's own
        /// properties raise only the style's Changed, not this one.
        /// </summary>
        public CellStyle MonthStyle
        {
            get { return monthStyle; }
            set
            {
                monthStyle = value;
                OnChanged(new EventArgs());
            }
        }

        public CellStyle DayOfWeekStyle
        {
            get { return dayOfWeekStyle; }
            set
            {
                dayOfWeekStyle = value;
                OnChanged(new EventArgs());
            }
        }

        public CellStyle DefaultWorkingTimeStyle
        {
            get { return defaultWorkingTimeStyle; }
            set
            {
                defaultWorkingTimeStyle = value;
                OnChanged(new EventArgs());
            }
        }

        public CellStyle NonworkingTimeStyle
        {
            get { return nonworkingTimeStyle; }
            set
            {
                nonworkingTimeStyle = value;
                OnChanged(new EventArgs());
            }
        }

        public CellStyle NondefaultWorkingTimeStyle
        {
            get { return nondefaultWorkingTimeStyle; }
            set
            {
                nondefaultWorkingTimeStyle = value;
                OnChanged(new EventArgs());
            }
        }

        public CellStyle NextMonthStyle
        {
            get { return nextMonthStyle; }
            set
            {
                nextMonthStyle = value;
                OnChanged(new EventArgs());
            }
        }


        /// <summary>
        /// Internal, unlike the other styles, so only code in this assembly can read or replace the
        /// selection style.
        /// </summary>
        internal CellStyle SelectionStyle
        {
            get { return selectionStyle; }
            set
            {
                selectionStyle = value;
                OnChanged(new EventArgs());
            }
        }

        /// <summary>
        /// The field: target applies the attribute to the event's backing delegate field.
        /// Serialization skips the subscribers, and the event is empty after deserialization.
        /// </summary>
        [field: NonSerializedAttribute()]
        internal event EventHandler Changed;

        /// <summary>
        /// Handlers run synchronously with this object as sender, before the calling setter
        /// returns.
        /// </summary>
        protected void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        /// <summary>
        /// Appearance of one kind of calendar cell. The editor style's constructor gives
        /// DefaultFont a plain font and EditedFont a bold, underlined one.
        /// </summary>
        [Serializable()]
        public class CellStyle
        {
            private int height;
            private Font defaultFont;
            private Font editedFont;

            private Color foreColor;
            private Brush backColor;
            private Border3DStyle borderStyle;
            private ContentAlignment align;

            [field: NonSerializedAttribute()]
            internal event EventHandler Changed;

            public Font DefaultFont
            {
                get { return defaultFont; }
                set
                {
                    defaultFont = value;
                    OnChanged(new EventArgs());
                }
            }

            public Font EditedFont
            {
                get { return editedFont; }
                set
                {
                    editedFont = value;
                    OnChanged(new EventArgs());
                }
            }

            public Color ForeColor
            {
                get { return foreColor; }
                set
                {
                    foreColor = value;
                    OnChanged(new EventArgs());
                }
            }

            public Brush BackColor
            {
                get { return backColor; }
                set
                {
                    backColor = value;
                    OnChanged(new EventArgs());
                }
            }

            public Border3DStyle BorderStyle
            {
                get { return borderStyle; }
                set
                {
                    borderStyle = value;
                    OnChanged(new EventArgs());
                }
            }

            public ContentAlignment Align
            {
                get { return align; }
                set
                {
                    align = value;
                    OnChanged(new EventArgs());
                }
            }

            public int Height
            {
                get { return height; }
                set
                {
                    height = value;
                    OnChanged(new EventArgs());
                }
            }

            /// <summary>
            /// The sender is the CellStyle itself, so a handler shared by several styles can tell
            /// which one changed.
            /// </summary>
            protected void OnChanged(EventArgs e)
            {
                if (Changed != null)
                    Changed(this, e);
            }
        }
    }
}
