/*
 * Draws and measures the parts of a Gantt chart bar with GDI+: a body, optional shapes at its
 * start and end, and a text label placed around the bar. The drawing methods paint the fill first
 * and the frame second. Each outline is inset so the pen stroke stays within the shape's nominal
 * size. The Measure methods return the same outlines as rectangles, paths or regions in
 * coordinates relative to the bar. End shapes are anchored at their x position and the body at the
 * origin, so callers can lay out or hit-test without drawing. All members are static.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Velrotor.Forms;
using Velrotor.Forms.Controls.Grids;

namespace Velrotor.PM.Controls.GanttChart
{
    public class GanttBarDraw
	{
        /// <summary>
        /// Factors for insets along slanted edges. Moving a 45-degree edge inward by d shifts a
        /// vertex on the shape's axis by d times SQRT_FROM_2. The sine and cosine of 22.5 degrees
        /// scale the inset at the gauge corners where a vertical side meets a 45-degree edge.
        /// </summary>
        private static float SQRT_FROM_2 = (float)Math.Sqrt(2);
        private static float SIN_FROM_225 = (float)Math.Sin(Math.PI / 8);
        private static float COS_FROM_225 = (float)Math.Cos(Math.PI / 8);

        /// <summary>
        /// The private constructor keeps the class from being instantiated; it is used only through
        /// its static methods.
        /// </summary>
        private GanttBarDraw()
        {
        }

        /// <summary>
        /// Sends a LinearGradientBrush to GradientDraw and any other brush to Graphics.FillPath.
        /// The path is not disposed here; the caller owns it.
        /// </summary>
        private static void FillPath(Graphics g, 
            GraphicsPath path, Brush fill)
        {
            if (fill is LinearGradientBrush)
            {
                GradientDraw.FillPath(g, path, fill as LinearGradientBrush);
            }
            else
            {
                g.FillPath(fill, path);
            }
        }

        /// <summary>
        /// Draws a downward arrow centred on x, from y to y + height, with a shaft half the height
        /// wide over the upper half and a head over the lower half. Example, height 16 and no
        /// frame: the shaft spans x-4 to x+4 from y to y+8, the head spans x-8 to x+8 at y+8, and
        /// its tip is at y+16.
        /// </summary>
        private static void DrawArrowDown(Graphics g, 
            float x, float y, float height, Brush fill, Pen frame)
        {
            float h2 = height / 2;

            if (fill != null)
            {
                // The fill is inset by the full pen width so it ends where the frame stroke
                // begins. The tip moves up by d times SQRT_FROM_2 because both head edges run at
                // 45 degrees.
                float d = (frame == null) ? 0 : frame.Width;
                float x1 = h2 / 2 - d;

                PointF[] pts ={ 
                              new PointF(x - x1, y + d),
                              new PointF(x + x1, y + d),
                              new PointF(x + x1, y + h2 - d),
                              new PointF(x + h2 - d, y + h2 - d),
                              new PointF(x + h2 - d, y + h2),
                              new PointF(x, y + height - d * SQRT_FROM_2),
                              new PointF(x - h2 + d, y + h2),
                              new PointF(x - h2 + d, y + h2 - d),
                              new PointF(x - x1, y + h2 - d),
                              new PointF(x - x1, y + d) };

                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(pts);
                    FillPath(g, path, fill);
                }
            }

            if (frame != null)
            {
                // The frame path runs along the middle of the pen stroke, so it is inset by only
                // half the pen width; the outer edge of the stroke then lands on the nominal
                // outline.
                float d = frame.Width / 2;
                float x1 = h2 / 2 - d;

                PointF[] pts ={ 
                              new PointF(x - x1, y + d),
                              new PointF(x + x1, y + d),
                              new PointF(x + x1, y + h2 - d),
                              new PointF(x + h2 - d, y + h2 - d),
                              new PointF(x + h2 - d, y + h2),
                              new PointF(x, y + height - d * SQRT_FROM_2),
                              new PointF(x - h2 + d, y + h2),
                              new PointF(x - h2 + d, y + h2 - d),
                              new PointF(x - x1, y + h2 - d),
                              new PointF(x - x1, y + d) };
                // DrawLines draws an open polyline, so the last point repeats the first to close
                // the outline.
                g.DrawLines(frame, pts);
            }
        }

        /// <summary>
        /// Draws a diamond centred on x with its top vertex at y and its bottom vertex at y +
        /// height, so it is as wide as it is tall.
        /// </summary>
        private static void DrawDiamond(Graphics g, 
            float x, float y, float height, Brush fill, Pen frame)
        {
            float h2 = height / 2;

            if (fill != null)
            {
                // Every diamond edge lies at 45 degrees, so a perpendicular inset of w moves each
                // vertex by w times SQRT_FROM_2 along its axis. With height 16 and a 1-pixel pen,
                // the fill's top vertex is at y+1.41 and its right vertex at x+6.59.
                float d = (frame == null) ? 0 : frame.Width * SQRT_FROM_2;
                PointF[] pts_fill ={ 
                                   new PointF(x, y + d),
                                   new PointF(x + h2 - d, y + h2),
                                   new PointF(x, y + height - d),
                                   new PointF(x - h2 + d, y + h2),
                                   new PointF(x, y + d) };
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(pts_fill);
                    FillPath(g, path, fill);
                }
            }

            if (frame != null)
            {
                float d = (frame.Width / 2) * SQRT_FROM_2;
                // The polyline goes round once and then repeats the first edge. This places the
                // start vertex between two segments, so it gets a line join like the other corners
                // instead of two line ends.
                PointF[] pts_frame ={ 
                                    new PointF(x, y + d),
                                    new PointF(x + h2 - d, y + h2),
                                    new PointF(x, y + height - d),
                                    new PointF(x - h2 + d, y + h2),
                                    new PointF(x, y + d),
                                    new PointF(x + h2 - d, y + h2) };
                g.DrawLines(frame, pts_frame);
            }
        }

        /// <summary>
        /// Draws a pentagon centred on x and height wide. It is a box from y down to mid-height,
        /// whose lower sides meet in a point at y + height.
        /// </summary>
        private static void DrawGauge(Graphics g, 
            float x, float y, float height, Brush fill, Pen frame)
        {
            float h2 = height / 2;

            if (fill != null)
            {
                // Straight horizontal and vertical edges are inset by d. The shoulder corners and
                // the tip, which lie on 45-degree edges, move by SIN_FROM_225 times d and
                // SQRT_FROM_2 times d.
                float d = (frame == null) ? 0 : frame.Width;
                PointF[] pts_fill ={
                                   new PointF(x - h2 + d, y + d), 
                                   new PointF(x + h2 - d, y + d), 
                                   new PointF(x + h2 - d, y + h2 - SIN_FROM_225 * d),
                                   new PointF(x, y + height - SQRT_FROM_2 * d), 
                                   new PointF(x - h2 + d, y + h2 - SIN_FROM_225 * d), 
                                   new PointF(x - h2 + d, y + d) };
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(pts_fill);
                    FillPath(g, path, fill);
                }
            }

            if (frame != null)
            {
                float d = frame.Width / 2;
                // As in DrawDiamond, the first edge is repeated at the end so the starting corner
                // is joined.
                PointF[] pts_frame ={ 
                                    new PointF(x - h2 + d, y + d), 
                                    new PointF(x + h2 - d, y + d), 
                                    new PointF(x + h2 - d, y + h2 - SIN_FROM_225 * d),
                                    new PointF(x, y + height - SQRT_FROM_2 * d), 
                                    new PointF(x - h2 + d, y + h2 - SIN_FROM_225 * d), 
                                    new PointF(x - h2 + d, y + d), 
                                    new PointF(x + h2 - d, y + d) };
                g.DrawLines(frame, pts_frame);
            }
        }

        /// <summary>
        /// Draws the left half of the gauge, lying between x - height/2 and x. Its vertical right
        /// edge runs on x from y to y + height, and a slanted edge runs from mid-height on the left
        /// side down to the bottom on x.
        /// </summary>
        private static void DrawGaugeLeft(Graphics g,
            float x, float y, float height, Brush fill, Pen frame)
        {
            float h2 = height / 2;

            if (fill != null)
            {
                float d = (frame == null) ? 0 : frame.Width;
                PointF[] pts_fill ={ 
                                   new PointF(x - h2 + d, y + d), 
                                   new PointF(x - d, y + d), 
                                   new PointF(x - d, y + height - COS_FROM_225 * d),
                                   new PointF(x - h2 + d, y + h2 - SIN_FROM_225 * d), 
                                   new PointF(x - h2 + d, y + d) };
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(pts_fill);
                    FillPath(g, path, fill);
                }
            }

            if (frame != null)
            {
                float d = frame.Width / 2;
                PointF[] pts_frame ={ 
                                    new PointF(x - h2 + d, y + d), 
                                    new PointF(x - d, y + d), 
                                    new PointF(x - d, y + height - COS_FROM_225 * d),
                                    new PointF(x - h2 + d, y + h2 - SIN_FROM_225 * d), 
                                    new PointF(x - h2 + d, y + d),
                                    new PointF(x - d, y + d) };
                g.DrawLines(frame, pts_frame);
            }
        }

        /// <summary>
        /// Mirror of DrawGaugeLeft: the shape lies between x and x + height/2, with its vertical
        /// edge on x.
        /// </summary>
        private static void DrawGaugeRight(Graphics g, 
            float x, float y, float height, Brush fill, Pen frame)
        {
            float h2 = height / 2;

            if (fill != null)
            {
                float d = (frame == null) ? 0 : frame.Width;
                PointF[] pts_fill ={ 
                                   new PointF(x + d, y + d), 
                                   new PointF(x + h2 - d, y + d), 
                                   new PointF(x + h2 - d, y + h2 - SIN_FROM_225 * d),
                                   new PointF(x + d, y + height - COS_FROM_225 * d), 
                                   new PointF(x + d, y + d) };
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddLines(pts_fill);
                    FillPath(g, path, fill);
                }
            }

            if (frame != null)
            {
                float d = frame.Width / 2;
                PointF[] pts_frame ={ 
                                    new PointF(x + d, y + d), 
                                    new PointF(x + h2 - d, y + d), 
                                    new PointF(x + h2 - d, y + h2 - SIN_FROM_225 * d),
                                    new PointF(x + d, y + height - COS_FROM_225 * d), 
                                    new PointF(x + d, y + d),
                                    new PointF(x + h2 - d, y + d) };
                g.DrawLines(frame, pts_frame);
            }
        }

        /// <summary>
        /// Entry point for end shapes. x is the point the shape is centred on, or for GaugeLeft and
        /// GaugeRight the edge it meets, and y is its top. None draws nothing; a value outside the
        /// listed cases throws ArgumentException.
        /// </summary>
        public static void DrawBarEnd(Graphics g, float x, float y, 
            float height, GanttBarEndShape shape, Brush fill, Pen frame)
        {
            switch (shape)
            {
                case GanttBarEndShape.None:
                    break;
                case GanttBarEndShape.Diamond:
                    DrawDiamond(g, x, y, height, fill, frame);
                    break;
                case GanttBarEndShape.Gauge:
                    DrawGauge(g, x, y, height, fill, frame);
                    break;
                case GanttBarEndShape.GaugeRight:
                    DrawGaugeRight(g, x, y, height, fill, frame);
                    break;
                case GanttBarEndShape.GaugeLeft:
                    DrawGaugeLeft(g, x, y, height, fill, frame);
                    break;
                case GanttBarEndShape.ArrowDown:
                    DrawArrowDown(g, x, y, height, fill, frame);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Draws the bar body inside rect. The shape decides which part of the rectangle is
        /// painted, found through MeasureBarMiddleRect so that drawing and measuring agree.
        /// </summary>
        public static void DrawBarMiddle(Graphics g, Rectangle rect, 
            GanttBarMiddleShape shape, Brush fill, Pen frame, bool forPrint)
        {
            RectangleF rect1 = rect;
            // On screen, most shapes shift the rectangle up and left by half a pixel. FullRounded
            // keeps X, trims half a pixel of width and shifts only Y. For print, the rectangle is
            // used as given.
            if (!forPrint)
            {
                if (shape != GanttBarMiddleShape.FullRounded)
                {
                    rect1.X -= 0.5f;
                    rect1.Y -= 0.5f;
                }
                else
                {
                    rect1.Width -= 0.5f;
                    rect1.Y -= 0.5f;
                }
            }

            if (fill == null && frame == null)
            {
                return;
            }

            RectangleF rect2;
            if (shape == GanttBarMiddleShape.Full)
            {
                rect2 = rect1;
            }
            else
            {
                // Other shapes are measured at the origin and then moved onto the bar. Example:
                // rect (10,5,100,12) on screen with HalfLower gives rect1 (9.5,4.5,100,12), a
                // measured rect (0,6,100,6), and rect2 (9.5,10.5,100,6).
                rect2 = MeasureBarMiddleRect(shape, 
                    rect1.Width, rect1.Height);
                rect2.Offset(rect1.X, rect1.Y);
            }

            if (fill != null)
            {
                // Only FullRounded has an outline that is not a rectangle, so only it is filled as
                // a region; every other shape fills its bounding rectangle.
                if (shape != GanttBarMiddleShape.FullRounded)
                {
                    if (fill is LinearGradientBrush)
                    {
                        GradientDraw.FillRectangle(g, rect2, fill as LinearGradientBrush);
                    }
                    else
                    {
                        g.FillRectangle(fill, rect2);                        
                    }
                }
                else
                {
                    using (Region region = MeasureBarMiddleRegion(shape,
                        rect1.Width, rect1.Height))
                    {
                        // The region is measured at the origin and must be moved to rect1 before
                        // filling; the using block disposes it afterwards.
                        region.Translate(rect1.X, rect1.Y);
                        if (fill is LinearGradientBrush)
                        {
                            GradientDraw.FillRegion(g, region, fill as LinearGradientBrush);
                        }
                        else
                        {
                            g.FillRegion(fill, region);
                        }
                    }
                }
            }

            if (frame != null)
            {
                // The frame is drawn as a plain rectangle on rect2 for every shape, shrunk by half
                // a pixel on each side. In the example above it is drawn at (10,11,99,5).
                rect2.X += 0.5f;
                rect2.Y += 0.5f;
                rect2.Width -= 1;
                rect2.Height -= 1;
                g.DrawRectangle(frame, rect2.X, rect2.Y, rect2.Width, rect2.Height);
            }
        }

        /// <summary>
        /// Returns the bounds of an end shape relative to its anchor x and top y, matching the
        /// drawn extents. Full-width shapes span -height/2 to height/2, GaugeLeft covers only the
        /// left half, and GaugeRight only the right half. Example: height 16 gives (-8,0,16,16) for
        /// Diamond. None returns an empty rectangle.
        /// </summary>
        public static RectangleF MeasureBarEndRect(
            GanttBarEndShape shape, int height)
        {
            switch (shape)
            {
                case GanttBarEndShape.None:
                    return new RectangleF();
                case GanttBarEndShape.Diamond:
                case GanttBarEndShape.Gauge:
                case GanttBarEndShape.ArrowDown:
                    return new RectangleF(-height / 2f, 0, height, height);
                case GanttBarEndShape.GaugeLeft:
                    return new RectangleF(-height / 2f, 0, height / 2f, height);
                case GanttBarEndShape.GaugeRight:
                    return new RectangleF(0, 0, height / 2f, height);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Returns the end shape's outline as a Region in the same anchor coordinates; the caller
        /// owns and disposes it. height is an int, so height / 2 and height / 4 are integer
        /// divisions: height 15 gives a half of 7 and a quarter of 3. No frame inset is applied
        /// here.
        /// </summary>
        public static Region MeasureBarEndRegion(
            GanttBarEndShape shape, int height)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                PointF[] pts;

                switch (shape)
                {
                    // A Region built with no arguments covers an infinite area. MeasureBarRegion
                    // checks for None before calling, so such a region is never unioned into a bar
                    // outline.
                    case GanttBarEndShape.None:
                        return new Region();
                        
                    case GanttBarEndShape.Diamond:
                        pts = new PointF[]{ 
                                           new PointF(0, 0),
                                           new PointF(height / 2, height / 2),
                                           new PointF(0, height),
                                           new PointF(-height / 2, height / 2),
                                           new PointF(0, 0) };
                        path.AddLines(pts);
                        break;
                        
                    // Gauge and ArrowDown are symmetric about x, as they are drawn; only
                    // GaugeLeft is the left half.
                    case GanttBarEndShape.Gauge:
                        pts = new PointF[]{ 
                                           new PointF(-height / 2, 0),
                                           new PointF(height / 2, 0),
                                           new PointF(height / 2, height / 2),
                                           new PointF(0, height),
                                           new PointF(-height / 2, height / 2),
                                           new PointF(-height / 2, 0) };
                        path.AddLines(pts);
                        break;
                    case GanttBarEndShape.GaugeLeft:
                        pts = new PointF[]{ 
                                           new PointF(-height / 2, 0),
                                           new PointF(0, 0),
                                           new PointF(0, height),
                                           new PointF(-height / 2, height / 2),
                                           new PointF(-height / 2, 0) };
                        path.AddLines(pts);
                        break;
                    case GanttBarEndShape.ArrowDown:
                        pts = new PointF[]{ 
                                           new PointF(-height / 4, 0),
                                           new PointF(height / 4, 0),
                                           new PointF(height / 4, height / 2),
                                           new PointF(height / 2, height / 2),
                                           new PointF(0, height),
                                           new PointF(-height / 2, height / 2),
                                           new PointF(-height / 4, height / 2),
                                           new PointF(-height / 4, 0) };
                        path.AddLines(pts);
                        break;
                    case GanttBarEndShape.GaugeRight:
                        pts = new PointF[]{ 
                                           new PointF(0, 0),
                                           new PointF(height / 2, 0),
                                           new PointF(height / 2, height / 2),
                                           new PointF(0, height),
                                           new PointF(0, 0) };
                        path.AddLines(pts);
                        break;
                    default:
                        throw new ArgumentException();
                }

                // The Region keeps its own copy of the outline, so disposing the path at the end
                // of the using block leaves the returned region intact.
                return new Region(path);
            }
        }

        /// <summary>
        /// Builds the body outline for a bar of the given size with its top-left corner at the
        /// origin; the caller owns the returned path. None leaves the path empty. Half shapes take
        /// the upper or lower half of the height. The Line shapes are bands fixed at 3 or 5 units
        /// thick whatever the height, placed at the top, at the bottom, or centred on mid-height.
        /// </summary>
        public static GraphicsPath MeasureBarMiddlePath(
            GanttBarMiddleShape shape, float width, float height)
        {
            GraphicsPath path = new GraphicsPath();

            switch (shape)
            {
                case GanttBarMiddleShape.None:
                    break;
                case GanttBarMiddleShape.Full:
                    path.AddRectangle(new RectangleF(0, 0, width, height));
                    break;
                case GanttBarMiddleShape.FullRounded:
                    // FullRounded cuts one unit off each corner with a diagonal, which gives an
                    // octagon.
                    path.AddLines(new PointF[]{
                                           new PointF(0, 1),
                                           new PointF(1, 0),
                                           new PointF(width - 1, 0),
                                           new PointF(width, 1),
                                           new PointF(width, height - 1),
                                           new PointF(width - 1, height),
                                           new PointF(1, height),
                                           new PointF(0, height - 1),
                                           new PointF(0, 1) });
                    break;
                case GanttBarMiddleShape.HalfLower:
                    path.AddRectangle(new RectangleF(0, height / 2, width, height / 2));
                    break;
                case GanttBarMiddleShape.HalfUpper:
                    path.AddRectangle(new RectangleF(0, 0, width, height / 2));
                    break;
                case GanttBarMiddleShape.LineBottom:
                    path.AddRectangle(new RectangleF(0, height - 3, width, 3));
                    break;
                case GanttBarMiddleShape.LineMiddle:
                    // Centred band: with height 12, the top is 6 - 1.5 = 4.5, so the band covers
                    // 4.5 to 7.5.
                    path.AddRectangle(new RectangleF(0, height / 2 - 1.5f, width, 3));
                    break;
                case GanttBarMiddleShape.LineTop:
                    path.AddRectangle(new RectangleF(0, 0, width, 3));
                    break;
                case GanttBarMiddleShape.LineThickBottom:
                    path.AddRectangle(new RectangleF(0, height - 5, width, 5));
                    break;
                case GanttBarMiddleShape.LineThickMiddle:
                    path.AddRectangle(new RectangleF(0, height / 2 - 2.5f, width, 5));
                    break;
                case GanttBarMiddleShape.LineThickTop:
                    path.AddRectangle(new RectangleF(0, 0, width, 5));
                    break;
                default:
                    throw new ArgumentException();
            }

            return path;
        }

        /// <summary>
        /// Bounding box of the body path. DrawBarMiddle uses it for every shape except Full to find
        /// the area to paint.
        /// </summary>
        public static RectangleF MeasureBarMiddleRect(
            GanttBarMiddleShape shape, float width, float height)
        {
            using (GraphicsPath path = MeasureBarMiddlePath(shape, width, height))
            {
                return path.GetBounds();
            }
        }

        /// <summary>
        /// Region form of the body path, used for the FullRounded fill and by MeasureBarRegion; the
        /// caller disposes it.
        /// </summary>
        public static Region MeasureBarMiddleRegion(
            GanttBarMiddleShape shape, float width, float height)
        {
            using (GraphicsPath path = MeasureBarMiddlePath(shape, width, height))
            {
                return new Region(path);
            }
        }

        /// <summary>
        /// Builds the whole bar's outline in bar coordinates. The body spans 0 to width, the start
        /// shape is anchored at x 0 and the end shape at x width, so centred end shapes reach
        /// height/2 beyond each end. Starting from an empty rectangle keeps the union to the parts
        /// present; with all three set to None, the result is empty.
        /// </summary>
        public static Region MeasureBarRegion(GanttBarEndShape start, 
            GanttBarMiddleShape middle, GanttBarEndShape end,
            int width, int height)
        {
            Region result = new Region(new Rectangle(0, 0, 0, 0));
            if (middle != GanttBarMiddleShape.None)
            {
                using (Region middleReg = MeasureBarMiddleRegion(middle, width, height))
                {
                    result.Union(middleReg);
                }
            }

            if (start != GanttBarEndShape.None)
            {
                using (Region startReg = MeasureBarEndRegion(start, height))
                {
                    result.Union(startReg);
                }
            }

            if (end != GanttBarEndShape.None)
            {
                using (Region endReg = MeasureBarEndRegion(end, height))
                {
                    // End regions are built around x 0, so this one is moved to the bar's right
                    // edge.
                    endReg.Translate(width, 0);
                    result.Union(endReg);
                }
            }

            return result;
        }

        /// <summary>
        /// Draws a label placed relative to the bar rectangle. The text is measured first, and the
        /// rectangle is grown by the text size plus padding on every side. Each edge of the grown
        /// rectangle then lies one text size plus padding outside the matching bar edge. Example:
        /// rect (100,20,50,10), text 30 by 12 and padding 2 give (68,6,114,38); a string flush with
        /// its right edge spans 152 to 182, two pixels past the bar's end at 150.
        /// </summary>
        public static void DrawBarText(Graphics g,
            Rectangle rect, string text, ContentAlignment align,
            Font font, Brush color, int padding)
        {
            SizeF size = g.MeasureString(text, font);

            RectangleF mrect = new RectangleF(rect.X - size.Width - padding,
                rect.Y - size.Height - padding,
                rect.Width + size.Width*2 + padding*2,
                rect.Height + size.Height * 2 + padding * 2);

            TextDraw.DrawText(g, text, font, color, mrect, align);
        }
	}
}
