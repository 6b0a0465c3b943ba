/*
 * Draws the Gantt chart's task bars, split segments, bar texts and dependency links onto the
 * timeline grid. Draw first passes this frame's client rectangle, first row, start date and cell
 * width to a GanttTimelineMath helper. It then hands off to the base renderer. DrawTimelineGrid
 * clips to the grid and finds the row range that is on screen. It draws links first and then
 * tasks, and both use the helper to turn dates and row indexes into pixels. Drop shadows are drawn
 * at an offset, and only when the action is not printing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Velrotor.PM.Properties;

namespace Velrotor.PM.Controls.GanttChart
{
    /// <summary>
    /// Provides methods to draw a timeline.
    /// You can override this class to create your own timeline renderer.
    /// </summary>
    public class DefaultGanttTimelineRenderer : GanttTimelineRenderer
    {
        /// <summary>
        /// Maps dates and row indexes to client pixels and back. The Timeline setter creates it and
        /// Draw sets its geometry, so it is null until Timeline has been assigned.
        /// </summary>
        private GanttTimelineMath math;

        ///<summary>
        ///Initializes an instance of DefaultGanttTimelineRenderer.
        ///</summary>
        public DefaultGanttTimelineRenderer()
        {
        }

        public override GGanttTimelineBase Timeline
        {
            get { return base.Timeline; }
            set
            {
                base.Timeline = value;
                // A new helper is built for each assigned timeline, so its coordinates always
                // refer to the current one.
                math = new GanttTimelineMath(this.Timeline);
            }
        }

        #region Formatting helper function
        // Format the text according to the BarTextFormatter property.
        // Returns "####" if an exception is raised (invalid format)
        private string FormatBarText(string format, ITaskShape task)
        {
            string s;
            try
            {
                // The user format is wrapped as a single item, so "Name" becomes "{0:Name}".
                // Braces inside it are doubled so they are not read as item delimiters. The task
                // is the only argument, and BarTextFormatter is the provider that formats it.
                s = string.Format(this.Timeline.BarTextFormatter,
                    "{0:" + format.Replace("{", "{{").Replace("}", "}}") + "}", task);
            }
            catch
            {
                // Any failure while formatting shows a fixed placeholder instead of breaking the
                // paint.
                s = "####";
            }
            return s;
        }
        #endregion

        /// <summary>
        /// Creates a new <see cref="Timeline.TimelineRenderer"/> object.
        /// </summary>
        ///<returns>A new <see cref="Timeline.TimelineRenderer"/> object. The default implementation creates a <see cref="DefaultTimelineRenderer"/> object.</returns>
        protected override TimelineRenderer CreateTimelineRenderer()
        {
            return new DefaultTimelineRenderer();
        }

        #region Draw timeline grid
        /// <summary>
        /// Draws each link whose rows are both visible and whose larger row index is at or after
        /// firstIndex, so links lying wholly above the visible range are skipped.
        /// </summary>
        private void DrawLinks(int firstIndex, int lastIndex)
        {
            if (this.Timeline.DataSource == null)
                return;
            int i1, i2;
            bool i1gt2;
            foreach (ILinkShape link in (this.Timeline.DataSource as ITaskShapeList).Links)
            {
                i1 = link.Predecessor.Index;
                i2 = link.Successor.Index;
                i1gt2 = i1 > i2;
                // For example, with firstIndex 10, a link from row 3 to row 12 passes, because its
                // larger index is 12. A link from row 3 to row 8 is skipped. When the predecessor
                // row is below the successor, only i1 is tested against firstIndex.
                if (i2 >= firstIndex || i1gt2)
                    if (i1 >= firstIndex || !i1gt2)
                        if (Timeline.Rows[i1].Visible && Timeline.Rows[i2].Visible)
                            DrawLink(link);
            }
        }

        /// <summary>
        /// Walks the visible row range, starting no lower than 0. Each row's task is drawn only if
        /// the row is visible and the task has a start date, meaning Start is not
        /// DateTime.MinValue.
        /// </summary>
        private void DrawTasks(int firstIndex, int lastIndex)
        {
            if (this.Timeline.DataSource == null)
                return;
            for (int i = Math.Max(firstIndex, 0); i <= lastIndex; i++)
            {
                TimelineRow row = Timeline.Rows[i];
                ITaskShape task = this.Timeline.DataSource[i] as ITaskShape;
                if (row.Visible)
                    if (task.Start != DateTime.MinValue)
                        DrawTask(task);
            }
        }

        /// <summary>
        /// Clips to the grid and converts its top and bottom edges into row indexes, offset by the
        /// first scrolled row.
        /// </summary>
        protected override void DrawTimelineGrid()
        {
            // Restrict drawing to timeline grid region
            Graphics.SetClip(this.math.GridRectangle);
            int y1 = this.math.GetGridYFromClient(math.GridRectangle.Top) + this.StartRowIndex;
            // Capped at the last non-empty row, so rows past the data are never indexed.
            int y2 = Math.Min(
                this.math.GetGridYFromClient(math.GridRectangle.Bottom) + this.StartRowIndex,
                this.Timeline.LastNonEmptyRowIndex);
            // Links are drawn before tasks, so the bars paint over the link lines.
            this.DrawLinks(y1, y2);
            this.DrawTasks(y1, y2);
        }

        #endregion

        #region Derived members relevant to bars and links

        /// <summary>
        /// The link style comes from the predecessor's category. A link with no line style, or
        /// whose two tasks lack a bar style, is not drawn, because its endpoints cannot be located.
        /// </summary>
        protected override void DrawLink(ILinkShape link)
        {
            bool isPrint = this.Action == RendererAction.Print;

            GanttLinkStyle linkStyle = this.GanttStyle.Links.GetStyle(link.Predecessor.Category);
            if (linkStyle == null)
                return;

            GanttBarStyle predBarStyle = this.GanttStyle.Bars.GetStyle(link.Predecessor.Category);
            GanttBarStyle succBarStyle = this.GanttStyle.Bars.GetStyle(link.Successor.Category);
            if (predBarStyle == null || succBarStyle == null)
                return;

            Rectangle predRect = math.GetBarBounds(link.Predecessor, predBarStyle);
            Rectangle succRect = math.GetBarBounds(link.Successor, succBarStyle);
            // When shadows are on, both bar rectangles are shifted by the shadow offset. The path
            // is computed at that shifted position, the shadow is drawn there, and then the path
            // is moved back.
            bool hasShadow = (this.Action != RendererAction.Print && this.Timeline.GanttStyle.DropShadows);
            if (hasShadow)
            {
                predRect.Offset(this.Timeline.GanttStyle.ShadowHorizontalOffset, this.Timeline.GanttStyle.ShadowVerticalOffset);
                succRect.Offset(this.Timeline.GanttStyle.ShadowHorizontalOffset, this.Timeline.GanttStyle.ShadowVerticalOffset);
            }

            PointF[] path = GanttLinkDraw.GetLinkPath(predRect, succRect, link.Type, this.GanttStyle.LinkArrowSize, isPrint);
            if (hasShadow)
            {
                GanttShadowDraw.DrawLinkShadow(this.Graphics, path, this.GanttStyle.LinkArrowSize, 4, Color.DimGray);
                // Subtracting the offset returns each point to the bar's real position. With an
                // offset of (3, 2), a point computed at (103, 52) is drawn at (100, 50).
                for (int i = 0; i < path.Length; i++)
                    path[i] = new PointF(path[i].X - this.Timeline.GanttStyle.ShadowHorizontalOffset, path[i].Y - this.Timeline.GanttStyle.ShadowVerticalOffset);
            }

            GanttLinkDraw.DrawLine(this.Graphics, path, link.Type, linkStyle.Line, isPrint);
            GanttLinkDraw.DrawArrow(this.Graphics, path, link.Type, this.GanttStyle.LinkArrowSize, linkStyle.ArrowFill, isPrint);
        }

        /// <summary>
        /// Goes through every bar style in collection order, so later styles paint over earlier
        /// ones. Each style that applies to the task's category is drawn. Texts are drawn only for
        /// the style that GetStyle returns for the category.
        /// </summary>
        protected override void DrawTask(ITaskShape task)
        {
            // Get correct bar style
            GanttBarStyle barStyle = this.GanttStyle.Bars.GetStyle(task.Category);

            // Draw all bars: Draw order is defined by BarStyles collection.
            foreach (GanttBarStyle style in this.GanttStyle.Bars)
            {
                // A style applies when every flag in ShowForTasks is also set in the task's
                // category.
                bool showFor = (style.ShowForTasks & task.Category) == style.ShowForTasks;
                if (task.IsNormal)
                {
                    // A normal task also matches a style that carries the Split flag, if the
                    // style's other flags equal the task's category without Split. That style then
                    // draws the gaps between the task's parts.
                    bool showForSplit = (style.ShowForTasks & GanttTaskCategory.Split) != 0 &&
                        (style.ShowForTasks & ~GanttTaskCategory.Split) == (task.Category & ~GanttTaskCategory.Split);
                    showFor = showFor || showForSplit;
                }
                if (showFor)
                {
                    // If target variable is needed, but the task has no such variable,
                    // skip drawing the bar.
                    if (style.AnchorFrom == GanttBarAnchor.Deadline || style.AnchorTo == GanttBarAnchor.Deadline)
                        if (!task.Deadline.HasValue)
                            continue;

                    int leftX = math.GetBarX(task, style.AnchorFrom);
                    // When both anchors are the same, the bar has zero width and only its end
                    // shapes show.
                    int rightX = (style.AnchorFrom == style.AnchorTo) ? leftX : math.GetBarX(task, style.AnchorTo);
                    int y = math.GetBarY(task.Index);
                    Rectangle barRect = new Rectangle(leftX, y, rightX - leftX, this.GanttStyle.BarHeight);

                    DrawBar(task, barRect, style);

                    // Draw bar text if needed
                    if (style == barStyle && style.Texts != null)
                        DrawBarTexts(task, barRect, style);
                }
            }
        }

        /// <summary>
        /// Draws one middle segment at the fixed bar height. A shadow is drawn first, offset, for
        /// the Full and FullRounded shapes, and only when not printing and drop shadows are on.
        /// </summary>
        protected void DrawBarMiddle(int x, int y, int width, GanttBarMiddleShape shape, Brush fill, Pen frame)
        {
            if (this.Action != RendererAction.Print && this.Timeline.GanttStyle.DropShadows)
            {
                if (shape == GanttBarMiddleShape.Full || shape == GanttBarMiddleShape.FullRounded)
                {
                    Rectangle rect = new Rectangle(x, y, width, this.GanttStyle.BarHeight);
                    rect.Offset(this.Timeline.GanttStyle.ShadowHorizontalOffset, this.Timeline.GanttStyle.ShadowVerticalOffset);
                    GanttShadowDraw.DrawBarShadow(this.Graphics, rect, 6, Color.DimGray);
                }
            }

            GanttBarDraw.DrawBarMiddle(this.Graphics,
                new Rectangle(x, y, width, this.GanttStyle.BarHeight),
                shape, fill, frame, this.Action == RendererAction.Print);
        }

        /// <summary>
        /// Draws the middle of the bar, clamped to barRect, and then its start and end shapes. For
        /// multi-part tasks, a split style fills the gaps between parts, and any other style fills
        /// each part.
        /// </summary>
        protected override void DrawBar(ITaskShape task, Rectangle barRect, GanttBarStyle style)
        {
            bool split = task.IsNormal && (style.ShowForTasks & GanttTaskCategory.Split) != 0;
            if (style.Middle.Shape != GanttBarMiddleShape.None)
            {
                if (task.IsNormal && task.Parts.Count > 1)
                {
                    int i = 0;
                    int x1, x2;
                    foreach (ITaskShapePart part in task.Parts)
                    {
                        if (split)
                        {
                            // A split style has no gap after the last part, so the loop stops
                            // there. The gap for part i runs from its Finish to the Start of part
                            // i + 1.
                            if (i == task.Parts.Count - 1)
                                break;
                            x1 = math.GetClientXFromDate(part.Finish);
                            x2 = math.GetClientXFromDate(task.Parts[i + 1].Start);
                        }
                        else
                        {
                            x1 = math.GetClientXFromDate(part.Start);
                            x2 = math.GetClientXFromDate(part.Finish);
                        }
                        // Each segment is clamped to barRect, and segments with zero or negative
                        // width are skipped.
                        x1 = x1 < barRect.X ? barRect.X : x1;
                        x2 = x2 > barRect.Right ? barRect.Right : x2;
                        if (x2 > x1)
                            DrawBarMiddle(x1, barRect.Y, x2 - x1, style.Middle.Shape, style.Middle.Fill, style.Middle.Frame);
                        i++;
                    }
                }
                else
                {
                    // A single-part task has no gaps, so a split style draws no middle for it.
                    if (!split)
                        DrawBarMiddle(barRect.X, barRect.Y,barRect.Width, style.Middle.Shape, style.Middle.Fill, style.Middle.Frame);
                }
            }

            if (style.Start.Shape != GanttBarEndShape.None)
                GanttBarDraw.DrawBarEnd(this.Graphics, barRect.X, barRect.Y - 0.5F, this.GanttStyle.BarHeight, style.Start.Shape, style.Start.Fill, style.Start.Frame);
            // On a zero-width bar with identical start and end shapes, the end shape is skipped so
            // the same shape is not drawn twice on one point.
            if (style.End.Shape != GanttBarEndShape.None)
                if (style.Start.Shape != style.End.Shape || barRect.X != barRect.Right)
                    GanttBarDraw.DrawBarEnd(this.Graphics, barRect.Right, barRect.Y - 0.5F, this.GanttStyle.BarHeight, style.End.Shape, style.End.Fill, style.End.Frame);
        }

        /// <summary>
        /// Each of the five text slots is formatted separately. Slots that are null, or whose text
        /// is empty or only whitespace, are skipped. Each side uses the padding for that side.
        /// </summary>
        protected override void DrawBarTexts(ITaskShape task, Rectangle barRect, GanttBarStyle style)
        {
            GanttBarTexts texts = style.Texts;
            string text;
            if (texts.Left != null)
            {
                text = FormatBarText(texts.Left, task);
                if (text != null && text.Trim() != string.Empty)
                    GanttBarDraw.DrawBarText(this.Graphics, barRect, text, ContentAlignment.MiddleLeft,
                        this.GanttStyle.BarTextFont, this.GanttStyle.BarTextColor, this.GanttStyle.BarTextPadding.Left);
            }
            if (texts.Right != null)
            {
                text = FormatBarText(texts.Right, task);
                if (text != null && text.Trim() != string.Empty)
                    GanttBarDraw.DrawBarText(this.Graphics, barRect, text, ContentAlignment.MiddleRight,
                        this.GanttStyle.BarTextFont, this.GanttStyle.BarTextColor, this.GanttStyle.BarTextPadding.Right);
            }
            if (texts.Top != null)
            {
                text = FormatBarText(texts.Top, task);
                if (text != null && text.Trim() != string.Empty)
                    GanttBarDraw.DrawBarText(this.Graphics, barRect, text, ContentAlignment.TopCenter,
                        this.GanttStyle.BarTextFont, this.GanttStyle.BarTextColor, this.GanttStyle.BarTextPadding.Top);
            }
            if (texts.Bottom != null)
            {
                text = FormatBarText(texts.Bottom, task);
                if (text != null && text.Trim() != string.Empty)
                    GanttBarDraw.DrawBarText(this.Graphics, barRect, text, ContentAlignment.BottomCenter,
                        this.GanttStyle.BarTextFont, this.GanttStyle.BarTextColor, this.GanttStyle.BarTextPadding.Bottom);
            }
            // Inner text is centred on the bar with no padding.
            if (texts.Inner != null)
            {
                text = FormatBarText(texts.Inner, task);
                if (text != null && text.Trim() != string.Empty)
                    GanttBarDraw.DrawBarText(this.Graphics, barRect, text, ContentAlignment.MiddleCenter,
                                this.GanttStyle.BarTextFont, this.GanttStyle.BarTextColor, 0);
            }
        }
        #endregion

        public override void Draw(Graphics g, Rectangle clientRect, Rectangle clipRect,
            int startRowIndex, DateTime startDate, double cellWidth,
            TimelineStyle timelineStyle, GanttStyle ganttStyle, RendererAction action)
        {
            // The helper must have this frame's geometry before base.Draw runs, so any bar or row
            // position computed during this pass uses the current scroll and scale.
            math.SetParameters(clientRect, startRowIndex, startDate, cellWidth);
            base.Draw(g, clientRect, clipRect, startRowIndex, startDate, cellWidth, timelineStyle, ganttStyle, action);
        }
    }
}
