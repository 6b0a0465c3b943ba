/*
 * Holds the settings for printing a timeline with its task grid: a print scale, whether to fit the
 * timeline to the page width, whether to print every grid column, and the styles used for the
 * timeline and for the grid. A new instance prints at scale 1.0, fits to page width, does not ask
 * for all grid columns, and starts with a system timeline style and a default grid print style.
 */
using System;
using Velrotor.Forms.Controls.Grids.Printing;

namespace Velrotor.PM.Controls.Timeline.Printing
{
    /// <summary>
    /// 表示时间轴打印文档的显示格式
    /// </summary>
    public class TimelinePrintDocumentStyle
    {
        public TimelinePrintDocumentStyle()
        {
            printAllSheetColumns = false;
            fitToPageWidth = true;
            this.scale = 1.0f;
            this.timelineStyle = new SystemTimelineStyle();
            this.sheetStyle = new DGVPrintStyle();
        }

        float scale;
        /// <summary>
        /// 获取或设置时间轴打印比例。
        /// 不小于 0.1 且不大于 5  。
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set
            {
                // Out-of-range values throw ArgumentException and leave the scale unchanged: 0.05
                // is refused, while 0.1 and 5.0 are both accepted.
                if (value < 0.1f || value > 5.0f)
                {
                    throw new ArgumentException();
                }
                if (value != scale)
                {
                    scale = value;
                }
            }
        }

        private bool fitToPageWidth;
        /// <summary>
        /// 获取或设置是否需要调整时间轴打印宽度到页面宽度
        /// </summary>
        public bool FitToPageWidth
        {
            get { return fitToPageWidth; }
            set { fitToPageWidth = value; }
        }

        private bool printAllSheetColumns;
        /// <summary>
        /// 获取或设置是否打印所有任务单元格列。
        /// </summary>
        public bool PrintAllSheetColumns
        {
            get { return printAllSheetColumns; }
            set { printAllSheetColumns = value; }
        }

        TimelineStyle timelineStyle;
        /// <summary>
        /// 获取或设置时间轴样式。
        /// </summary>
        public TimelineStyle TimelineStyle
        {
            get { return timelineStyle; }
            set { timelineStyle = value; }
        }

        DGVPrintStyle sheetStyle;
        /// <summary>
        /// 获取或设置任务单元格栅格打印的显示格式。此样式可通过继承获取控件内的 SheetStyle 。
        /// </summary>
        public DGVPrintStyle SheetStyle
        {
            get { return sheetStyle; }
            set { sheetStyle = value; }
        }
    }
}
