/*
 * Holds the Gantt print settings on top of the timeline print style: a legend flag, the page
 * border pen and flag, the summary band flag and height, the font, the text brush, and the Gantt
 * style passed to the timeline renderer. By default a legend is printed, along with a black page
 * border and a 25-pixel summary band in 8-point Arial, using a SystemGanttStyle.
 */
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.Timeline.Printing;

namespace Velrotor.PM.Controls.GanttChart.Printing
{
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using Velrotor.Forms.Controls.Grids.Printing;

    public class GanttPrintDocumentStyle : TimelinePrintDocumentStyle
    {
        private bool printLegend;
        private Pen pageBorder;
        private bool showPageBorder;
        private bool showSummary;
        private Font font;
        private Brush foreColor;
        private int summaryHeight;
        private GanttStyle ganttStyle;

        public GanttPrintDocumentStyle()
        {
            this.printLegend = true;
            this.font = new Font("Arial", 8F);
            this.showPageBorder = true;
            this.showSummary = true;
            // Pens.Black and Brushes.Black are stock objects that cannot be changed in place. A
            // different look needs a new pen or brush assigned.
            this.pageBorder = Pens.Black;
            this.foreColor = Brushes.Black;
            this.summaryHeight = 25;

            this.ganttStyle = new SystemGanttStyle();
        }

        /// <summary>
        /// Height of the summary band. GanttPrintDocument adds it to the footer height, and draws
        /// the band, only when ShowSummary is set.
        /// </summary>
        public int SummaryHeight
        {
            get { return this.summaryHeight; }
            set { this.summaryHeight = value; }
        }

        public Brush ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; }
        }

        public bool PrintLegend
        {
            get { return this.printLegend; }
            set { this.printLegend = value; }
        }

        public Pen PageBorder
        {
            get { return this.pageBorder; }
            set { this.pageBorder = value; }
        }

        public bool ShowPageBorder
        {
            get { return this.showPageBorder; }
            set { this.showPageBorder = value; }
        }

        public bool ShowSummary
        {
            get { return this.showSummary; }
            set { this.showSummary = value; }
        }

        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        public GanttStyle GanttStyle
        {
            get { return this.ganttStyle; }
            set { this.ganttStyle = value; }
        }
    }
}
