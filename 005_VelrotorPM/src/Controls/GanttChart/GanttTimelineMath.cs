using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.GanttChart
{
    public class GanttTimelineMath : TimelineMath
    {
        private GGanttTimelineBase timeline;

        /// <summary>
        /// Initializes a new instance of the <see cref="GanttTimelineMath" /> class.
        /// </summary>
        /// <param name="timeline">GanttTimeline</param>
        public GanttTimelineMath(GGanttTimelineBase timeline)
            : base(timeline)
        {
            this.timeline = timeline;
        }

        /// <summary>
        ///Gets client x from task's progress.
        /// </summary>
        /// <param name="task">Task shape.</param>
        /// <param name="progress">Progress between 0.0 and 1.0.</param>
        /// <returns>Client x.</returns>
        public int GetXFromProgress(ITaskShape task, decimal progress)
        {
            int x1 = this.GetBarX(task, GanttBarAnchor.Start);
            int x2 = this.GetBarX(task, GanttBarAnchor.Finish);

            int len = x2 - x1;
            // For a task split into parts, progress runs along the bar pieces only, leaving out
            // the gaps between parts. Example: parts 40 and 60 pixels wide at 0.5 give 50 pixels,
            // so the mark lands 10 pixels into the second part.
            if (task.IsNormal && task.Parts.Count > 1)
            {
                len = 0; 
                foreach (ITaskShapePart part in task.Parts)
                {
                    int px1 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Start));
                    int px2 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Finish));
                    len += px2 - px1;
                }

                int tlen = (int)Math.Round(len * progress);
                foreach (ITaskShapePart part in task.Parts)
                {
                    int px1 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Start));
                    int px2 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Finish));
                    if (tlen <= px2 - px1)
                    {
                        return px1 + tlen;
                    }

                    tlen -= px2 - px1;
                }

                // Reached only when rounding leaves pixels beyond the last part; the mark is
                // clamped to the finish.
                return x2;
            }

            return x1 + (int)Math.Round(len * progress);
        }

        /// <summary>
        /// Gets client x from task's progress.
        /// </summary>
        /// <param name="task">Task shape.</param>
        /// <returns>Client x.</returns>
        public int GetXFromProgress(ITaskShape task)
        {
            return this.GetXFromProgress(task, task.Progress);
        }

        /// <summary>
        /// Gets progress from client.
        /// </summary>
        /// <param name="x">Client x.</param>
        /// <param name="task">Task shape.</param>
        /// <returns>Progress between 0.0 and 1.0.</returns>
        public decimal GetProgressFromX(int x, ITaskShape task)
        {
            int width = 0;
            int progressWidth = 0;

            if (task.IsNormal && task.Parts.Count > 1)
            {
                foreach (ITaskShapePart part in task.Parts)
                {
                    int x1 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Start));
                    int x2 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Finish));
                    width += x2 - x1;
                }

                progressWidth = 0;
                foreach (ITaskShapePart part in task.Parts)
                {
                    int x1 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Start));
                    int x2 = this.GetClientXFromGrid(this.GetGridXFromDate(part.Finish));
                    // Parts are walked left to right; an X in a gap or before a part stops the
                    // count at the parts already passed.
                    if (x <= x2)
                    {
                        if (x <= x1)
                        {
                            break;
                        }

                        progressWidth += x - x1;
                        break;
                    }

                    progressWidth += x2 - x1;
                }
            }
            else
            {
                int x1 = this.GetClientXFromGrid(this.GetGridXFromDate(task.Start));
                int x2 = this.GetClientXFromGrid(this.GetGridXFromDate(task.Finish));
                width = x2 - x1;
                progressWidth = x - x1;
            }

            // A task whose start and finish map to the same pixel gives a width of 0, so there the
            // progress is 1 right of that pixel and 0 elsewhere.
            if (width == 0)
            {
                return progressWidth > 0 ? 1M : 0M;
            }

            return Convert.ToDecimal(1.0 * progressWidth / width);
        }

        /// <summary>
        /// Get bar bounds including it's end.
        /// </summary>
        /// <param name="task">Task shape.</param>
        /// <param name="style">Bar style.</param>
        /// <returns>Bar bounds.</returns>
        public Rectangle GetBarBounds(ITaskShape task, GanttBarStyle style)
        {
            //calculate Y
            int y = this.GetBarY(task.Index);

            //calculate X
            int x1 = this.GetBarX(task, style.AnchorFrom);
            int x2 = (style.AnchorFrom == style.AnchorTo ? x1 :
                this.GetBarX(task, style.AnchorTo));

            //adjust x1 and x2 with anchor's shape
            if (style.Start.Shape != GanttBarEndShape.None)
            {
                //let startLeft be the minimum of startLeft and endLeft

                RectangleF rect = GanttBarDraw.MeasureBarEndRect(
                    style.Start.Shape, this.timeline.GanttStyle.BarHeight);
                int startLeft = x1 + (int)rect.Left;

                //the second one is the length of shape
                if (style.End.Shape != GanttBarEndShape.None)
                {
                    RectangleF rect2 = GanttBarDraw.MeasureBarEndRect(
                        style.End.Shape, this.timeline.GanttStyle.BarHeight);
                    // The 0.001 nudge makes exact .5 end widths round up rather than to the even
                    // number.
                    x2 += (int) Math.Round(rect2.Right + 0.001f);
                }

                // The bar is kept at least as wide as the start shape, and may extend left past
                // the end shape's left edge.
                x2 = Math.Max(x2, x1 + (int)Math.Round(rect.Right + 0.001f));
                x1 = Math.Min(startLeft, x2 + (int)rect.Left);
            }
            else if (style.End.Shape != GanttBarEndShape.None)
            {
                RectangleF rect = GanttBarDraw.MeasureBarEndRect(
                    style.End.Shape, this.timeline.GanttStyle.BarHeight);
                x2 += (int)Math.Round(rect.Right + 0.001f);
                x1 = Math.Min(x1, x2 + (int)rect.Left);
            }

            //calculate width with gap of two bars' shape
            return new Rectangle(x1, y, x2 - x1, this.timeline.GanttStyle.BarHeight);
        }

        /// <summary>
        /// Get bar rectangle without it's end.
        /// </summary>
        /// <param name="task">Task shape.</param>
        /// <param name="style">Bar style.</param>
        /// <returns>Bar rectangle.</returns>
        public Rectangle GetBarRect(ITaskShape task, GanttBarStyle style)
        {
            //calculate Y
            int y = this.GetBarY(task.Index);

            //calculate X
            int x1 = this.GetBarX(task, style.AnchorFrom);
            int x2 = (style.AnchorFrom == style.AnchorTo ? x1 :
                this.GetBarX(task, style.AnchorTo));

            return new Rectangle(x1, y, x2 - x1, this.timeline.GanttStyle.BarHeight);
        }

        /// <summary>
        /// Gets bar position x according to specified anchor.
        /// </summary>
        /// <param name="task">Task shape.</param>
        /// <param name="anchor">Bar anchor.</param>
        /// <returns>Bar position x.</returns>
        public int GetBarX(ITaskShape task, GanttBarAnchor anchor)
        {
            switch (anchor)
            {
                case GanttBarAnchor.Start:
                    return this.GetClientXFromGrid(this.GetGridXFromDate(task.Start));
                case GanttBarAnchor.Finish:
                    return this.GetClientXFromGrid(this.GetGridXFromDate(task.Finish));
                case GanttBarAnchor.Progress:
                    return this.GetXFromProgress(task);
                case GanttBarAnchor.Deadline:
                    // A Deadline anchor on a task with no deadline throws instead of falling back
                    // to another position.
                    if (!task.Deadline.HasValue)
                    {
                        throw new ArgumentException();
                    }
                    return this.GetClientXFromGrid(this.GetGridXFromDate(task.Deadline.Value));
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Gets bar position y.
        /// </summary>
        /// <param name="rowIndex">Bar index.</param>
        /// <returns>Bar position y.</returns>
        public int GetBarY(int rowIndex)
        {
            if (rowIndex < 0)
            {
                throw new ArgumentException();
            }

            // Row Y is found relative to the scroll start, so rows above it get negative offsets.
            int y = this.GetClientYFromGrid(rowIndex - this.StartRowIndex);
            TimelineRow row = this.timeline.Rows[rowIndex];
            switch (this.timeline.GanttStyle.BarAlign)
            {
                case VerticalAlignment.Top:
                    y += this.timeline.GanttStyle.BarPadding;
                    break;
                case VerticalAlignment.Center:
                    // Centering uses row.Height directly, so a hidden row still aligns as if
                    // visible.
                    y += (row.Height - this.timeline.GanttStyle.BarHeight) / 2;
                    break;
                case VerticalAlignment.Bottom:
                    y += row.Height - this.timeline.GanttStyle.BarHeight - this.timeline.GanttStyle.BarPadding;
                    break;
            }

            return y;
        }
    }
}
