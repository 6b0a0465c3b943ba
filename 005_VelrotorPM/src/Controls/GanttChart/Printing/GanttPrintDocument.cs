/*
 * Prints a Gantt chart on top of the timeline print document. It swaps in a Gantt print style and
 * a Gantt sheet renderer, and draws the timeline with the chart's own renderer. OnBeginPrint sets
 * the footer height before calling the base. Each page footer draws an optional summary band with
 * the project name, start and finish, then the page number in the status strip below it. After the
 * base prints a page, an optional border is drawn around the body.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Controls.Timeline.Printing;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Controls.GanttChart.Printing
{
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Velrotor.Forms.Controls.Grids.Printing;
    using Velrotor.Forms;
    using Velrotor.PM.Utils;
    using Properties;

    public class GanttPrintDocument : TimelinePrintDocument
    {
        private string projectName;

        public GanttPrintDocument(GGanttChartBase chart)
            : base(chart)
        {
            // Replacing the base style here makes the typed Style property yield a
            // GanttPrintDocumentStyle from the start.
            this.Style = new GanttPrintDocumentStyle();
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// Hides the base property and reads it with an "as" cast, so it returns null if a style of
        /// another type was set through the base class.
        /// </summary>
        public new GanttPrintDocumentStyle Style
        {
            get { return base.Style as GanttPrintDocumentStyle; }
            set { base.Style = value; }
        }

        protected GGanttChartBase Chart
        {
            get { return base.Chart as GGanttChartBase; }
        }

        /// <summary>
        /// The strip from the bottom of the summary band, or of the body when no summary is shown,
        /// down to the bottom margin, where the page number goes.
        /// </summary>
        private Rectangle GetStatusRectangle()
        {
            // Example: body bottom 900, summary height 25, bottom margin 950. With the summary
            // shown, the strip runs from 925 to 950; without it, from 900 to 950.
            Rectangle r = GetSummaryRectangle();
            int top = Style.ShowSummary ? r.Bottom : r.Top;
            return new Rectangle(
                r.X,
                top,
                r.Width, ScaledMarginBounds.Bottom - top);
        }

        /// <summary>
        /// A band SummaryHeight tall, directly under the body bounds and as wide as the body.
        /// </summary>
        private Rectangle GetSummaryRectangle()
        {
            var r = ScaledBodyBounds;

            return new Rectangle(
                r.X,
                ScaledBodyBounds.Bottom,
                ScaledBodyBounds.Width,
                Style.SummaryHeight);
        }

        protected override DGVPrintRenderer CreateSheetRenderer()
        {
            return new GanttSheetPrintRenderer(Chart.Sheet);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // 25 pixels for the page number, plus the summary band when shown, so the defaults
            // give 50. The value is set before the base call, so it is in place when the base
            // begins printing.
            this.PageFooterHeight = 25;
            if (Style.ShowSummary)
            {
                this.PageFooterHeight += Style.SummaryHeight;
            }
            base.OnBeginPrint(e);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            e.Graphics.SetClip(ScaledPageBounds);
            if (Style.ShowPageBorder)
            {
                e.Graphics.DrawRectangle(Style.PageBorder, ScaledBodyBounds);
            }
        }

        protected override void OnPrintPageFooter(PrintPageEventArgs e)
        {
            var g = e.Graphics;
            g.SetClip(ScaledPageBounds);

            // The status strip lies below the summary band when one is drawn, and right below
            // the body otherwise.
            var s = GetStatusRectangle();

            if (Style.ShowSummary)
            {
                this.DrawSummary(e.Graphics);
            }

            // Page numbers count from one: CurrentPageIndex 0 of 3 puts 1 and 3 into the format.
            // The text sits at the bottom right, 10 pixels in from the right edge.
            TextDraw.DrawText(
                g,
                string.Format(Resources.Text_PageNumberFormat, CurrentPageIndex + 1, TotalPages),
                Style.Font,
                Style.ForeColor,
                s,
                ContentAlignment.BottomRight,
                new Padding(0, 0, 10, 0));
        }

        private void DrawSummary(Graphics g)
        {
            var r = GetSummaryRectangle();

            g.DrawRectangle(Pens.Black, r);

            // A null project name prints as an empty value after the label.
            var pn = projectName ?? "";
            // All three texts share the one band: the name on the left, the start centred and the
            // finish on the right, with 10-pixel insets at the outer edges.
            TextDraw.DrawText(
                g,
                Resources.Text_ProjectName + ": " + pn,
                Style.Font,
                Style.ForeColor,
                r,
                ContentAlignment.MiddleLeft,
                new Padding(10, 0, 0, 0));
            TextDraw.DrawText(
                g,
                Resources.Text_ProjectStart + ": " + DateTimeFormat.ToLongDateString(Chart.Timeline.ProjectStart),
                Style.Font,
                Style.ForeColor,
                r,
                ContentAlignment.MiddleCenter,
                new Padding(0, 0, 0, 0));
            TextDraw.DrawText(
                g,
                Resources.Text_ProjectFinish + ": " + DateTimeFormat.ToLongDateString(Chart.Timeline.ProjectFinish),
                Style.Font,
                Style.ForeColor,
                r,
                ContentAlignment.MiddleRight,
                new Padding(0, 0, 10, 0));
        }

        protected override void OnPrintTimeline(TimelinePrintPageEventArgs e)
        {
            // Passes the page's timeline rectangle for both rectangle arguments, along with the
            // page's start row, start date and cell width. The last argument tells the renderer
            // whether this is a preview or a real print.
            Chart.Timeline.Renderer.Draw(
                e.Graphics,
                e.Page.TimelineRectangle,
                e.Page.TimelineRectangle,
                e.Page.StartRowIndex,
                e.Page.StartDate,
                e.Page.CellWidth,
                Style.TimelineStyle,
                Style.GanttStyle,
                this.PrintAction == PrintAction.PrintToPreview ?
                RendererAction.Preview :
                RendererAction.Print);
        }
    }
}
