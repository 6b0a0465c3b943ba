/*
 * Defines one drawing pass for a timeline. Draw stores the graphics, rectangles, first row, start
 * date, cell width, style and action in fields. It then calls overridable hooks in a fixed order:
 * background, timeline, sheet and gridlines. Subclasses override these hooks and read the per-pass
 * values through the protected properties, which hold whatever the latest Draw call set.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Velrotor.PM.Controls.Timeline
{
    public abstract class TimelineRenderer
    {
        /// <summary>
        /// Set through the Timeline property; Draw itself does not read it.
        /// </summary>
        private GTimeline      timeline;

        private RendererAction action;

        private Graphics       graphics;
        private Rectangle      clientRectangle;
        private Rectangle      clipRectangle;
        private Double         cellWidth;
        private Int32          startRowIndex;
        private TimelineStyle  style;
        private DateTime       startDate;

        public TimelineRenderer()
        {
        }

        public virtual GTimeline Timeline
        {
            get { return timeline; }
            set { timeline = value; }
        }

        protected RendererAction Action
        {
            get { return action; }
        }

        protected Rectangle ClientRectangle
        {
            get { return clientRectangle; }
        }

        protected Rectangle ClipRectangle
        {
            get { return clipRectangle; }
        }

        protected Double CellWidth
        {
            get { return cellWidth; }
        }

        protected Graphics Graphics
        {
            get { return graphics; }
        }

        protected Int32 StartRowIndex
        {
            get { return startRowIndex; }
        }

        protected TimelineStyle Style
        {
            get { return style; }
        }

        /// <summary>
        /// Draw does not call this hook or the next two itself; they do nothing unless a subclass
        /// overrides them.
        /// </summary>
        protected virtual void DrawTimescaleTier(TimescaleTier tier, Rectangle tierRect, TimescaleTierStyle tierStyle)
        {
        }

        protected virtual void DrawTimelineHeader(Rectangle headerRect)
        {
        }

        protected virtual void DrawTimelineGrid(Rectangle gridRect)
        {
        }

        protected virtual void DrawTimeline()
        {
        }

        protected virtual void DrawSheet()
        {
        }

        protected virtual void DrawGridlines()
        {
        }

        protected virtual void DrawBackground()
        {
        }

        /// <summary>
        /// All fields are set before any hook runs, so every hook sees the values of this pass
        /// rather than the previous one.
        /// </summary>
        public virtual void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect, Int32 startRowIndex, DateTime startDate, Double cellWidth, TimelineStyle style, RendererAction action)
        {
            this.graphics        = g;
            this.clientRectangle = clientRect;
            this.clipRectangle   = clipRect;
            this.cellWidth       = cellWidth;
            this.startRowIndex   = startRowIndex;
            this.startDate       = startDate;
            this.style           = style;
            this.action          = action;

            // The background is drawn before any clip is set here, so it uses whatever clip g
            // already had.
            DrawBackground();

            // The clip is reset to the client area before each of the remaining hooks, so a clip
            // narrowed inside one hook does not carry into the next.
            g.SetClip(clientRect);

            DrawTimeline();

            g.SetClip(clientRect);

            DrawSheet();

            g.SetClip(clientRect);

            DrawGridlines();
        }
    }
}
