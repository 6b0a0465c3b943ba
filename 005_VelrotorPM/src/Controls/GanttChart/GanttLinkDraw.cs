/*
 * Works out and draws the connector lines between two bars of a Gantt chart. GetLinkPath turns the
 * predecessor and successor rectangles and a link type into a polyline of points. DrawLine strokes
 * that polyline. DrawArrow fills a triangular head at its last point. Both drawing methods read
 * the first point and the last two points to judge whether the final segment is horizontal or
 * vertical. The forPrint flag turns off small pixel nudges made for screen drawing. Link types
 * other than the three handled ones throw when a path is built and get no arrow.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrotor.PM.Controls.GanttChart
{
    public class GanttLinkDraw
    {
        /// <summary>
        /// Pixel gap kept between a link's bends and the bars it joins; it is public and static, so
        /// changing it affects every path built afterwards.
        /// </summary>
        public static int HORIZONTAL_SPACING = 5;
        public static int VERTICAL_SPACING = 5;

        /// <summary>
        /// All members are static; the private constructor prevents instances.
        /// </summary>
        private GanttLinkDraw() { }

        public static PointF[] GetLinkPath(Rectangle pred, Rectangle succ, 
            GanttLinkType type, float arrowSize, bool forPrint)
        {
            // Only half the arrow size is reserved here, matching DrawArrow, which also halves its
            // size before building the head.
            arrowSize /= 2f;

            switch (type)
            {
                case GanttLinkType.StartToStart:
                    {
                        var start = new PointF(pred.X, pred.Y + pred.Height / 2f);
                        var finish = new PointF(succ.X, succ.Y + succ.Height / 2f);
                        // The vertical leg sits left of both bars and far enough from the
                        // successor to fit the head. For example, pred.X 100, succ.X 120 and
                        // arrowSize 8 (halved to 4) give min(100, 116) - 5, so x is 95.
                        var c1 = new PointF(Math.Min(start.X, finish.X - arrowSize) - HORIZONTAL_SPACING, start.Y);
                        var c2 = new PointF(c1.X, finish.Y);
                        return new PointF[] { start, c1, c2, finish };
                    }
                case GanttLinkType.FinishToFinish:
                    {
                        var start = new PointF(pred.Right, pred.Y + pred.Height / 2f);
                        var finish = new PointF(succ.Right, succ.Y + succ.Height / 2f);
                        // Mirror of the start-to-start case: the leg runs to the right of both
                        // right edges.
                        var c1 = new PointF(Math.Max(start.X, finish.X + arrowSize) + HORIZONTAL_SPACING, start.Y);
                        var c2 = new PointF(c1.X, finish.Y);
                        return new PointF[] { start, c1, c2, finish };
                    }
                case GanttLinkType.FinishToStart:
                    {
                        // True when the successor bar lies higher on screen than the predecessor.
                        bool above = pred.Y > succ.Y;
                        var start = new PointF(pred.Right, pred.Y + pred.Height / 2f);
                        var c1 = new PointF(Math.Max(start.X + HORIZONTAL_SPACING, succ.Left), start.Y);
                        // When the predecessor ends past the successor's left edge by more than
                        // half the successor's height, the link detours around the successor's
                        // near edge and enters it from the left. For example, pred.Right 200,
                        // succ.Left 190 and height 20 give 200 - 190 - 10 = 0, so the three-point
                        // path is used.
                        if (pred.Right - succ.Left - (succ.Height / 2f) > 0)
                        {
                            var c2 = new PointF(c1.X, above ? succ.Bottom + VERTICAL_SPACING : succ.Y - VERTICAL_SPACING);
                            // The last horizontal run starts left of the successor by the half
                            // arrow size plus the spacing, leaving room for the head.
                            var c3 = new PointF(succ.X - arrowSize - HORIZONTAL_SPACING, c2.Y);
                            var c4 = new PointF(c3.X, succ.Y + succ.Height / 2f);
                            var finish = new PointF(succ.X, c4.Y);
                            return new PointF[] { start, c1, c2, c3, c4, finish };
                        }
                        else
                        {
                            // Otherwise the link drops straight onto the successor's top edge, or
                            // onto its bottom edge when the successor is above; printing adds one
                            // pixel in the bottom case.
                            var finish = new PointF(c1.X, above ? forPrint ? succ.Bottom + 1 : succ.Bottom : succ.Y);
                            return new PointF[] { start, c1, finish };
                        }
                    }
                // Any other link type has no path.
                default: throw
                    new InvalidOperationException();
            }
        }

        /// <summary>
        /// Needs at least two points. A horizontal final segment gets a sideways triangle, and a
        /// vertical one gets a triangle pointing up or down.
        /// </summary>
        public static void DrawArrow(Graphics g, PointF[] path, GanttLinkType type, float size, Brush fill, bool forPrint)
        {
            float x2 = path[path.Length - 1].X;
            float x1 = path[path.Length - 2].X;
            float y2 = path[path.Length - 1].Y;
            float y1 = path[path.Length - 2].Y;


            bool straight = (x2 != x1);
            bool above = y2 < path[0].Y;

            // Screen-only adjustments to the head size and tip height, which differ by link type
            // and by the direction of the final segment.
            if (!forPrint)
            {
                switch (type)
                {
                    case GanttLinkType.FinishToStart:
                        if (straight)
                        {
                            size++;
                            y2 -= .5f;
                        }
                        else if (above)
                        {
                            size += 1.3f;
                            y2--;
                        }
                        else
                        {
                            size += 0.3f;
                            y2--;
                        }
                        break;
                    case GanttLinkType.StartToStart:
                    case GanttLinkType.FinishToFinish:
                        y2 -= .5f;
                        size++;
                        break;
                    default: break;
                }
            }

            size /= 2f;

            PointF[] arrow;

            switch (type)
            {
                case GanttLinkType.StartToStart: arrow = new PointF[]{
                        new PointF(x2, y2), 
                        new PointF(x2 - size, y2 + size), 
                        new PointF(x2 - size, y2 - size)};
                    break;

                case GanttLinkType.FinishToFinish: arrow = new PointF[]{
                        new PointF(x2, y2), new PointF (x2 + size, y2 - size), 
                        new PointF (x2 + size, y2 + size)};
                    break;

                case GanttLinkType.FinishToStart:
                    // A horizontal final segment enters the bar from the left, so it shares the
                    // start-to-start head pointing right.
                    if (straight)
                        goto case GanttLinkType.StartToStart;
                    else
                    {
                        // A segment heading down gets its tip at the bottom; otherwise the tip
                        // points up.
                        if (y1 < y2)
                             arrow = new PointF[]{new PointF(x2 - size, y2 - size), 
                                new PointF(x2 + size, y2 - size), 
                                new PointF(x2, y2)};
                        else 
                              arrow = new PointF[]{
                                new PointF(x2 - size, y2 + size), 
                                new PointF(x2 + size, y2 + size), 
                                new PointF(x2, y2)};
                    }
                    break;

                // Unknown types draw nothing.
                default: return;
            }
            g.FillPolygon(fill, arrow);

        }

        public static void DrawLine(Graphics g, PointF[] path, GanttLinkType type, Pen line, bool forPrint)
        {
            float x2 = path[path.Length - 1].X;
            float x1 = path[path.Length - 2].X;
            float y2 = path[path.Length - 1].Y;

            if (!forPrint)
            {
                bool straight = (x2 != x1);
                bool above = y2 < path[0].Y;

                // On screen, a finish-to-start line ending in a vertical segment at or below its
                // start is shortened by one pixel before stroking.
                if (type == GanttLinkType.FinishToStart && !above && !straight)
                    path[path.Length - 1].Y -= 1;
            }

            g.DrawLines(line, path);

            // Restores the last point, so the caller's array leaves this method unchanged.
            path[path.Length - 1].Y = y2;

        }
    }
}
