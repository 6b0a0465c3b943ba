using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;

namespace Velrotor.PM.Controls.GanttChart
{
    /// <summary>
    /// Contains static methods for drawing shadow around rectangles and links.
    /// </summary>
    public class GanttShadowDraw
    {
        /// <summary>
        /// Gets a rounded path by the bounding rectangle and round depth.
        /// </summary>
        /// <param name="r">Rectangle bounding the rounding path.</param>
        /// <param name="depth">Rounding depth.</param>
        /// <returns>New instance of the GraphicsPath class.</returns>
        private static GraphicsPath GetRoundPath(Rectangle r, int depth)
        {
            // Four corner arcs of size depth are joined into one closed rounded outline, which is
            // used as a gradient boundary. For example, with depth 6 the top-left arc spans x 0..6
            // and y 0..6.
            GraphicsPath graphPath = new GraphicsPath();
            graphPath.AddArc(r.X, r.Y, depth, depth, 180, 90);
            graphPath.AddArc(r.X + r.Width - depth, r.Y, depth, depth, 270, 90);
            graphPath.AddArc(r.X + r.Width - depth, r.Y + r.Height - depth, depth, depth, 0, 90);
            graphPath.AddArc(r.X, r.Y + r.Height - depth, depth, depth, 90, 90);
            graphPath.AddLine(r.X, r.Y + r.Height - depth, r.X, r.Y + depth / 2);
            return graphPath;
        }

        /// <summary>
        /// Collection of bar shadow data for different bar images.
        /// </summary>
        private static BarShadowDataCollection barShadows = new BarShadowDataCollection();

        /// <summary>
        /// Data of the shadow drawn around the bar. Contains shadow image and description of this image.
        /// </summary>
        private class BarShadowData
        {
            /// <summary>
            /// Shadow color.
            /// </summary>
            internal Color ShadowColor;
            /// <summary>
            /// Bar rounding depth.
            /// </summary>
            internal int RoundCornerRadius;
            /// <summary>
            /// Bar height.
            /// </summary>
            internal int Height;
            /// <summary>
            /// Image of one side of round corner of the bar and shadow around this.
            /// </summary>
            internal Bitmap Image;
        }

        /// <summary>
        /// Collection of bar shadow data.
        /// </summary>
        private class BarShadowDataCollection : Collection<BarShadowData>
        {
            /// <summary>
            /// Searches shadow data matching the specified description.
            /// </summary>
            /// <param name="height">Bar height.</param>
            /// <param name="roundCornerRadius">Corner rounding depth.</param>
            /// <param name="shadowColor">Shadow color.</param>
            /// <returns>Existing shadow data if found, null elsewhere.</returns>
            internal BarShadowData GetShadow(int height, int roundCornerRadius, Color shadowColor)
            {
                // Linear search over every cached shadow. An entry is reused only when height,
                // radius and colour all match exactly.
                foreach (BarShadowData data in this)
                    if (data.Height == height &&
                        data.RoundCornerRadius == roundCornerRadius &&
                        data.ShadowColor == shadowColor)
                        return data;
                return null;
            }
        }

        /// <summary>
        /// Creates new shadow data for bar.
        /// </summary>
        /// <param name="height">Bar height.</param>
        /// <param name="roundCornerRadius">Bar corner rounding depth</param>
        /// <param name="shadowColor">Shadow color.</param>
        /// <returns>New instance of the BarShadowData class.</returns>
        private static BarShadowData CreateBarShadowData(int height, int roundCornerRadius, Color shadowColor)
        {
            //create data container
            BarShadowData data = new BarShadowData();
            // These key fields must match the arguments used for the later lookup, or each call
            // would add a duplicate image.
            data.Height = height;
            data.RoundCornerRadius = roundCornerRadius;
            data.ShadowColor = shadowColor;

            //create image container
            Bitmap img = new Bitmap(height + 1, height + 1);
            // This is a square bitmap one pixel larger than the bar height. For example, height 20
            // gives 21x21, whose left and right halves become the bar ends.
            img.MakeTransparent();
            using (Graphics g = Graphics.FromImage(img))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                //create round bounding path
                using (GraphicsPath roundPath = GetRoundPath(new Rectangle(0, 0, height + 1, height + 1), roundCornerRadius))
                {
                    //create gradient brush
                    using (PathGradientBrush gradBrush = new PathGradientBrush(roundPath))
                    {
                        // Clamp stops the gradient from repeating outside the rounded path.
                        gradBrush.WrapMode = WrapMode.Clamp;
                        ColorBlend colors = new ColorBlend(3);
                        // The shadow fades to transparent at the path centre and reaches alpha
                        // 80–90 near the rounded edge, so only a rim shows around the bar.
                        colors.Colors = new Color[] { 
                                Color.Transparent, 
                                Color.FromArgb(80, shadowColor), 
                                Color.FromArgb(90, shadowColor) 
                        };
                        colors.Positions = new float[] { 0, 0.7f, 1.0f };
                        gradBrush.InterpolationColors = colors;

                        g.FillPath(gradBrush, roundPath);
                    }
                }
            }

            //set bitmap
            data.Image = img;
            return data;
        }

        /// <summary>
        /// Collection of link shadow data for different link images.
        /// </summary>
        private static LinkShadowDataCollection linkShadows = new LinkShadowDataCollection();

        /// <summary>
        /// Data of the shadow drawn around the link. Contains shadow image and description of this image.
        /// </summary>
        private class LinkShadowData
        {
            /// <summary>
            /// The drawed arrow size.
            /// </summary>
            internal float ArrowSize;
            /// <summary>
            /// Real size of drawed arrow (corresponding with pixels grid).
            /// </summary>
            internal float RealArrowSize;
            /// <summary>
            /// Link rounding depth.
            /// </summary>
            internal int RoundCornerRadius;
            /// <summary>
            /// Shadow color.
            /// </summary>
            internal Color ShadowColor;
            /// <summary>
            /// Images of link arrows.
            /// </summary>
            internal Bitmap[] ArrowImage;
            /// <summary>
            /// Image of the link round corner and shadow around this.
            /// </summary>
            internal Bitmap LineImage;
        }

        /// <summary>
        /// Collection of link shadow data.
        /// </summary>
        private class LinkShadowDataCollection : Collection<LinkShadowData>
        {
            /// <summary>
            /// Searches shadow data matching the specified description.
            /// </summary>
            /// <param name="arrowSize">Arrow size.</param>
            /// <param name="roundCornerRadius">Corner rounding depth.</param>
            /// <param name="shadowColor">Shadow color.</param>
            /// <returns>Existing shadow data if found, null elsewhere.</returns>
            internal LinkShadowData GetShadow(float arrowSize, int roundCornerRadius, Color shadowColor)
            {
                // Float sizes are compared exactly, so a size such as 7.0001 produces a separate
                // cache entry from 7.
                foreach (LinkShadowData data in this)
                    if (data.ArrowSize == arrowSize &&
                        data.RoundCornerRadius == roundCornerRadius &&
                        data.ShadowColor == shadowColor)
                        return data;
                return null;
            }
        }

        /// <summary>
        /// Creates new shadow data for link.
        /// </summary>
        /// <param name="arrowSize">Arrow size.</param>
        /// <param name="roundCornerRadius">Link line corner rounding depth.</param>
        /// <param name="shadowColor">Shadow color.</param>
        /// <returns>New instance of the LinkShadowData class.</returns>
        private static LinkShadowData CreateLinkShadowData(float arrowSize, int roundCornerRadius, Color shadowColor)
        {
            //create data container
            LinkShadowData data = new LinkShadowData();
            data.ArrowSize = arrowSize;
            data.RoundCornerRadius = roundCornerRadius;
            data.ShadowColor = shadowColor;

            //create image container
            Bitmap img = new Bitmap(16, 16);
            img.MakeTransparent();
            using (Graphics g = Graphics.FromImage(img))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                //create round bounding path
                using (GraphicsPath roundPath = GetRoundPath(new Rectangle(0, 0, 16, 16), roundCornerRadius))
                {
                    //create gradient brush
                    using (PathGradientBrush gradBrush = new PathGradientBrush(roundPath))
                    {
                        gradBrush.WrapMode = WrapMode.Clamp;
                        ColorBlend colors = new ColorBlend(3);
                        // The darkest band sits at 35% from the edge, and the centre is
                        // transparent, so a line strip taken from the middle row or column yields
                        // a soft shadow band.
                        colors.Colors = new Color[] {
                                Color.Transparent, 
                                Color.FromArgb(30, shadowColor), 
                                Color.Transparent,
                                Color.Transparent
                        };
                        colors.Positions = new float[] { 0, 0.35f, 0.7f, 1 };
                        gradBrush.InterpolationColors = colors;

                        g.FillPath(gradBrush, roundPath);
                    }
                }
            }

            //set line image
            data.LineImage = img;

            //create arrow images
            arrowSize = (int)((arrowSize + 1.0f) / 2.0f) * 2.0f + 4.0f;
            // The padded size is stored so that drawing uses the same dimensions the images were
            // built with.
            data.RealArrowSize = arrowSize;
            data.ArrowImage = new Bitmap[4];
            // The index equals the direction code: 0 left, 1 up, 2 right, 3 down. DrawLinkShadow
            // selects images by these indices.
            data.ArrowImage[0] = CreateLinkArrowShadowImage(arrowSize, shadowColor, 0);
            data.ArrowImage[1] = CreateLinkArrowShadowImage(arrowSize, shadowColor, 1);
            data.ArrowImage[2] = CreateLinkArrowShadowImage(arrowSize, shadowColor, 2);
            data.ArrowImage[3] = CreateLinkArrowShadowImage(arrowSize, shadowColor, 3);

            return data;
        }

        /// <summary>
        /// Creates arrow shadow image.
        /// </summary>
        /// <param name="arrowSize">Arrow size.</param>
        /// <param name="shadowColor">Shadow color.</param>
        /// <param name="direction">Arrow direction in next case:
        /// 0: left; 
        /// 1: up; 
        /// 2: right; 
        /// 3: down.
        /// </param>
        /// <returns>Arrow shadow image.</returns>
        private static Bitmap CreateLinkArrowShadowImage(float arrowSize, Color shadowColor, int direction)
        {
            //create arrow path
            using (GraphicsPath arrowPath = new GraphicsPath())
            {
                // The caller passes a whole, even size, so the bitmap holds the whole path and p is
                // a whole pixel.
                Bitmap arrowImage = new Bitmap((int)arrowSize, (int)arrowSize);
                arrowImage.MakeTransparent();
                float p = arrowSize / 2;
                // Each triangle occupies only half of the square bitmap. Left and right arrows
                // use width p, and up and down arrows use height p. DrawLinkShadow copies only
                // that half.
                if (direction == 0 || direction == 2)
                {
                    if (direction == 0)
                        arrowPath.AddLines(new PointF[] {
                            new PointF(p, 0),
                            new PointF(p, p * 2),
                            new PointF(0, p),
                            new PointF(p, 0)
                        });
                    else
                        arrowPath.AddLines(new PointF[] {
                            new PointF(0, 0),
                            new PointF(0, p * 2),
                            new PointF(p, p),
                            new PointF(0, 0)
                        });
                }
                else if (direction == 1)
                {
                    arrowPath.AddLines(new PointF[] {
                        new PointF(0, p),
                        new PointF(p * 2, p),
                        new PointF(p, 0),
                        new PointF(0, p)
                    });
                }
                else
                {
                    arrowPath.AddLines(new PointF[] {
                        new PointF(0, 0),
                        new PointF(p * 2, 0),
                        new PointF(p, p),
                        new PointF(0, 0)
                    });
                }

                //create graphics
                using (Graphics arrowGraph = Graphics.FromImage(arrowImage))
                {
                    arrowGraph.SmoothingMode = SmoothingMode.AntiAlias;

                    //create different gradient brush
                    using (PathGradientBrush gradBrush = new PathGradientBrush(arrowPath))
                    {
                        gradBrush.WrapMode = WrapMode.Clamp;
                        ColorBlend colors = new ColorBlend(3);
                        // The shadow is transparent at the triangle's centre and reaches alpha 40
                        // at its outline.
                        colors.Colors = new Color[] {
                                Color.Transparent, 
                                Color.FromArgb(40, shadowColor), 
                        };
                        colors.Positions = new float[] { 0, 1 };
                        gradBrush.InterpolationColors = colors;

                        arrowGraph.FillPath(gradBrush, arrowPath);
                    }
                }

                //return finished image
                return arrowImage;
            }
        }

        /// <summary>
        /// Draws bar shadow.
        /// </summary>
        /// <param name="g">Graphics to draw.</param>
        /// <param name="rect">Bar rectangle.</param>
        /// <param name="roundCornerRadius">Corner rounding depth.</param>
        /// <param name="shadowColor">Shadow color.</param>
        public static void DrawBarShadow(Graphics g, Rectangle rect, int roundCornerRadius, Color shadowColor)
        {
            //receive bar shadow description
            BarShadowData shadowData = barShadows.GetShadow(rect.Height, roundCornerRadius, shadowColor);
            // Shadows are created lazily and cached per height, radius and colour. The cache only
            // grows, and cached bitmaps are shared by all callers.
            if (shadowData == null)
            {
                shadowData = CreateBarShadowData(rect.Height, roundCornerRadius, shadowColor);
                barShadows.Add(shadowData);
            }

            //draw bar shadow full parts with calculated scaling
            if (rect.Width >= shadowData.Height)
            {
                RectangleF srcRect = new Rectangle(
                    0, 0, shadowData.Height / 2, shadowData.Height),
                    destRect = new Rectangle(
                        rect.X, rect.Y, 
                        shadowData.Height / 2, shadowData.Height);
                g.DrawImage(shadowData.Image, destRect, srcRect, GraphicsUnit.Pixel);

                // The right cap is taken from the image's right edge. For example, height 20 on a
                // 21-pixel image starts the source at 11, width 10.
                srcRect = new Rectangle(
                    shadowData.Height + 1 - shadowData.Height / 2, 0, 
                    shadowData.Height / 2, shadowData.Height);
                destRect = new Rectangle(
                    rect.Right - shadowData.Height / 2, rect.Y, 
                    shadowData.Height / 2, shadowData.Height);
                g.DrawImage(shadowData.Image, destRect, srcRect, GraphicsUnit.Pixel);

                if (rect.Width > shadowData.Height)
                {
                    // A single pixel column from the image centre is stretched across the gap
                    // between the two caps.
                    srcRect = new Rectangle(shadowData.Height / 2, 0, 1, shadowData.Height);
                    destRect = new Rectangle(
                        rect.X + shadowData.Height / 2, rect.Y, rect.Width - (shadowData.Height / 2) * 2,
                        shadowData.Height);
                    using (ImageAttributes attr = new ImageAttributes())
                    {
                        attr.SetWrapMode(WrapMode.Tile);
                        // attr is not passed on: under Mono, DrawImage with it smears the strip
                        // far to the right of the bar.
                        g.DrawImage(shadowData.Image, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                }
            }

            //draw bounded bar shadow with non-calculated scaling
            else
            {
                // A narrow bar has its two cap images squeezed into half the width each. The right
                // half takes the odd pixel, so the full width is covered.
                RectangleF srcRect = new Rectangle(
                    0, 0, shadowData.Height / 2, shadowData.Height),
                    destRect = new Rectangle(
                        rect.X, rect.Y, rect.Width / 2, shadowData.Height);
                g.DrawImage(shadowData.Image, destRect, srcRect, GraphicsUnit.Pixel);

                srcRect = new Rectangle(
                    shadowData.Height + 1 - shadowData.Height / 2, 0,
                    shadowData.Height / 2, shadowData.Height);
                destRect = new Rectangle(
                    rect.X + rect.Width / 2, rect.Y,
                    rect.Width - rect.Width / 2, shadowData.Height);
                g.DrawImage(shadowData.Image, destRect, srcRect, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Draws link shadow.
        /// </summary>
        /// <param name="g">Graphics to draw.</param>
        /// <param name="points">Series of lines points of the link.</param>
        /// <param name="arrowSize">Arrow size.</param>
        /// <param name="roundCornerRadius">Corner rounding depth.</param>
        /// <param name="shadowColor">Shadow color.</param>
        public static void DrawLinkShadow(Graphics g, PointF[] points, float arrowSize, int roundCornerRadius, Color shadowColor)
        {
            //receive shadow description
            LinkShadowData shadowData = linkShadows.GetShadow(arrowSize, roundCornerRadius, shadowColor);
            if (shadowData == null)
            {
                shadowData = CreateLinkShadowData(arrowSize, roundCornerRadius, shadowColor);
                linkShadows.Add(shadowData);
            }

            //draw arrows and round corners shadow
            RectangleF srcRect, destRect;
            Image img;
            // Each iteration handles the segment from points[i] to points[i+1]. Fewer than two
            // points draws nothing.
            for (int i = 0; i < points.Length - 1; i++)
            {
                PointF iPoint = points[i];
                PointF jPoint = points[i + 1];

                // Only the final segment gets an arrow, placed at the link's end point.
                if (i + 1 == points.Length - 1)
                {
                    //draw arrow shadow

                    if (iPoint.X == jPoint.X)
                    {
                        //up and down arrows
                        srcRect = new RectangleF(0, 0, shadowData.RealArrowSize, shadowData.RealArrowSize / 2);
                        if (iPoint.Y < jPoint.Y)
                        {
                            // A down arrow's shadow ends at the end point, and an up arrow's
                            // shadow starts there. Left and right arrows below follow the same
                            // rule.
                            destRect = new RectangleF(
                                jPoint.X - shadowData.RealArrowSize / 2, 
                                jPoint.Y - shadowData.RealArrowSize / 2, 
                                shadowData.RealArrowSize, shadowData.RealArrowSize / 2);
                            img = shadowData.ArrowImage[3];
                        }
                        else
                        {
                            destRect = new RectangleF(
                                jPoint.X - shadowData.RealArrowSize / 2,
                                jPoint.Y,
                                shadowData.RealArrowSize, shadowData.RealArrowSize / 2);
                            img = shadowData.ArrowImage[1];
                        }
                    }
                    else
                    {
                        //left and right arrows
                        srcRect = new RectangleF(0, 0, shadowData.RealArrowSize / 2, shadowData.RealArrowSize);
                        if (iPoint.X < jPoint.X)
                        {
                            destRect = new RectangleF(
                                jPoint.X - shadowData.RealArrowSize / 2, 
                                jPoint.Y - shadowData.RealArrowSize / 2, 
                                shadowData.RealArrowSize / 2, shadowData.RealArrowSize);
                            img = shadowData.ArrowImage[2];
                        }
                        else
                        {
                            destRect = new RectangleF(
                                jPoint.X,
                                jPoint.Y - shadowData.RealArrowSize / 2,
                                shadowData.RealArrowSize / 2, shadowData.RealArrowSize);
                            img = shadowData.ArrowImage[0];
                        }
                    }

                    g.DrawImage(img, destRect, srcRect, GraphicsUnit.Pixel);
                }

                //draw round corner and lines shadow

                float srcSize = 5;
                // The 5-pixel width of the shadow band is centred on the link line, which gives a
                // 2.5-pixel offset on each side.
                float destSize = 5;
                float bMore = 0, eMore = 0;

                // A bend exists only where a previous point exists. The corner is chosen from the
                // incoming and outgoing directions.
                if (i > 0)
                {
                    //draw round corner
                    PointF prevPoint = points[i - 1];
                    if (prevPoint.X == iPoint.X)
                    {
                        //up and down round corners
                        if (prevPoint.Y < iPoint.Y)
                        {
                            //down round corner
                            if (iPoint.X < jPoint.X)
                            {
                                //left round corner
                                srcRect = new RectangleF(
                                    0, 18 - srcSize - 2, 
                                    srcSize, srcSize);
                            }
                            else
                            {
                                //right round corner
                                srcRect = new RectangleF(
                                    18 - srcSize - 2, 18 - srcSize - 2, 
                                    srcSize, srcSize);
                            }
                        }
                        else
                        {
                            //up round corner
                            if (iPoint.X < jPoint.X)
                            {
                                //left round corner
                                srcRect = new RectangleF(
                                    0, 0,
                                    srcSize, srcSize);
                            }
                            else
                            {
                                //right round corner
                                srcRect = new RectangleF(
                                    18 - srcSize - 2, 0,
                                    srcSize, srcSize);
                            }
                        }
                    }
                    else
                    {
                        //left and right round corners
                        if (prevPoint.X < iPoint.X)
                        {
                            //right round corner
                            if (iPoint.Y < jPoint.Y)
                            {
                                //up
                                srcRect = new RectangleF(
                                      18 - srcSize - 2, 0, 
                                      srcSize, srcSize);
                            }
                            else
                            {
                                //down
                                srcRect = new RectangleF(
                                      18 - srcSize - 2, 18 - srcSize - 2, 
                                      srcSize, srcSize);
                            }
                        }
                        else
                        {
                            //left round corner
                            if (iPoint.Y < jPoint.Y)
                            {
                                //up
                                srcRect = new RectangleF(
                                     0, 0,
                                     srcSize, srcSize);
                            }
                            else
                            {
                                //down
                                srcRect = new RectangleF(
                                     0, 18 - srcSize - 2,
                                     srcSize, srcSize);
                            }
                        }
                    }

                    img = shadowData.LineImage;
                    // A 5x5 corner piece is drawn centred on the bend point.
                    destRect = new RectangleF(iPoint.X - destSize/2, iPoint.Y - destSize/2, destSize, destSize);
                    g.DrawImage(img, destRect, srcRect, GraphicsUnit.Pixel);
                }

                // Inner ends are shortened by 2.5 so the line meets the corner piece. The last end
                // stops RealArrowSize/2 - 1 short, which lets the arrow shadow cover the tip.
                bMore = i > 0 ? 2.5f : 0;
                // For example, a RealArrowSize of 12 shortens the last segment by 5 pixels.
                eMore = i + 1 < points.Length - 1 ? 2.5f : shadowData.RealArrowSize/2 - 1;

                //draw line
                if (iPoint.Y == jPoint.Y)
                {
                    //draw horizontal line
                    srcRect = new Rectangle(8, 0, 1, 5);
                    if (iPoint.X < jPoint.X)
                    {
                        float b = iPoint.X + bMore;
                        destRect = new RectangleF(
                            b, iPoint.Y - destSize / 2,
                            jPoint.X - b - eMore, destSize);
                    }
                    else
                    {
                        // For right-to-left segments the rectangle starts at the end point, so its
                        // width stays positive.
                        float e = jPoint.X + eMore;
                        destRect = new RectangleF(
                            e, jPoint.Y - destSize / 2,
                            iPoint.X - e - bMore, destSize);
                    }
                }
                else
                {
                    //draw vertical line
                    srcRect = new Rectangle(0, 8, 5, 1);
                    if (iPoint.Y < jPoint.Y)
                    {
                        float b = iPoint.Y + bMore;
                        destRect = new RectangleF(
                            iPoint.X - destSize / 2, b,
                            destSize, jPoint.Y - b - eMore);
                    }
                    else
                    {
                        float e = jPoint.Y + eMore;
                        destRect = new RectangleF(
                            jPoint.X - destSize / 2, e,
                            destSize, iPoint.Y - e - bMore);
                    }
                }
                img = shadowData.LineImage;
                g.DrawImage(img, destRect, srcRect, GraphicsUnit.Pixel);
            }
        }
    }
}
