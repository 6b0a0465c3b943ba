/*
 * Shows a small window beside the pointer while a Gantt task is dragged, with a bold title and
 * rows of label and value. SetTooltip copies the title and rows from the drag tooltip event args,
 * sets the height to fit them and invalidates, and OnPaint then draws from that copied state.
 * MoveTo places the window near a point given in the owner control's client coordinates.
 * PreparePath shapes the window to its display rectangle less 10 pixels at the right and bottom.
 */
using System.Drawing;

namespace Velrotor.PM.Controls.GanttChart
{
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Velrotor.Forms;
    using Velrotor.Forms.Controls;

    public class GanttTaskDragTooltip : ShadowedWindow
    {
        /// <summary>
        /// Used only in MoveTo, to turn the placement point from client into screen coordinates.
        /// </summary>
        private Control ownerControl;

        private int verticalSpacing;
        private int horizontalSpacing;

        private string title;
        private Padding titlePadding;
        private Padding textPadding;

        private Dictionary<string, string> rows;

        internal GanttTaskDragTooltip(Control ownerControl)
        {
            // SetTooltip changes the height later, but the width stays 250.
            this.Size = new Size(250, 80);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;

            this.ownerControl = ownerControl;

            this.verticalSpacing = 30;
            // Negative, so MoveTo puts the window's right edge 20 pixels right of the point: x =
            // p.X + 20 - 250 = p.X - 230.
            this.horizontalSpacing = -20;

            this.titlePadding = new Padding(10, 5, 20, 5);
            this.textPadding = new Padding(10, 5, 20, 20);
            this.rows = new Dictionary<string, string>();

            this.Font = new Font("Tahoma", 8.25F);
        }

        /// <summary>
        /// The window opens without taking focus, so focus stays with the owner control during the
        /// drag.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override GraphicsPath PreparePath()
        {
            var p = new GraphicsPath();
            var r = this.DisplayRectangle;
            r.Width -= 10;
            r.Height -= 10;
            p.AddRectangle(r);

            return p;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var r = this.ClientRectangle;
            // The title band is the title padding (5 + 5) plus one font height tall.
            r.Height = this.titlePadding.Vertical + this.Font.Height;
            using (Font boldFont = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold))
            {
                TextDraw.DrawTextGDI(
                    e.Graphics,
                    this.title,
                    boldFont,
                    SystemColors.InfoText,
                    r,
                    ContentAlignment.MiddleCenter,
                    this.titlePadding);
            }
            // The first row starts below the title band plus the top text padding of 5 pixels.
            int y = this.titlePadding.Vertical + this.Font.Height + this.textPadding.Top;
            foreach (var row in rows)
            {
                var labelSize = TextRenderer.MeasureText(row.Key, this.Font);
                Rectangle rLabel = new Rectangle(
                    this.textPadding.Left,
                    y,
                    this.Width - this.textPadding.Horizontal,
                    labelSize.Height);
                TextDraw.DrawTextGDI(
                    e.Graphics,
                    row.Key + ":",
                    this.Font,
                    SystemColors.InfoText,
                    rLabel,
                    ContentAlignment.MiddleLeft);
                // The value rectangle begins past the measured label width plus a 5-pixel gap, and
                // the value is right-aligned inside it.
                rLabel.Offset(labelSize.Width + 5, 0);
                rLabel.Width -= labelSize.Width;
                TextDraw.DrawTextGDI(
                    e.Graphics,
                    row.Value,
                    this.Font,
                    SystemColors.InfoText,
                    rLabel,
                    ContentAlignment.MiddleRight);
                // Each row takes exactly one font height, the same amount SetTooltip reserves per
                // row.
                y += this.Font.Height;
            }
        }

        internal void SetTooltip(GanttTaskDragTooltipEventArgs args)
        {
            this.title = args.Title;
            this.rows.Clear();
            foreach (var kvp in args.Rows)
            {
                // The source is a dictionary, so its keys are unique and Add cannot meet a
                // duplicate here.
                this.rows.Add(kvp.Key, kvp.Value);
            }
            // Example: a font height of 13 and two rows give 10 + 13 + 25 + 26 = 74 pixels.
            this.Height =
                this.titlePadding.Vertical
                + this.Font.Height
                + this.textPadding.Vertical
                + (this.rows.Count*this.Font.Height);
            Invalidate();
        }

        internal void MoveTo(Point p)
        {
            this.MoveTo(p, false);
        }

        internal void MoveTo(Point p, bool alwaysAbove)
        {
            // The window goes above the point by default. If that would put its top above the
            // owner's client area (y < 0), it flips below the point, unless alwaysAbove is set.
            int y = p.Y  - this.verticalSpacing - this.Height;
            if (!alwaysAbove && y < 0)
            {
                y = p.Y + this.verticalSpacing;
            }
            int x = p.X - this.horizontalSpacing - this.Width;

            var pnt = ownerControl.PointToScreen(new Point(x, y));
            // A window that would start left of the screen origin is moved so that its left edge
            // is at x = 10.
            if (pnt.X < 0)
            {
                pnt.Offset(-pnt.X+10,0);
            }

            this.Location = pnt;
        }
    }
}
