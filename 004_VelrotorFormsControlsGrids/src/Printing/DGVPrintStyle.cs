using System.Windows.Forms;
using System.Drawing;

namespace Velrotor.Forms.Controls.Grids.Printing
{
    /// <summary>
    /// Defines basic printing settings.
    /// </summary>
    public class DGVPrintStyle
    {

        #region Variables

        /// <summary>
        /// Pens default to the shared SystemPens instances. Disposing them is not allowed, so
        /// callers should dispose only pens they assigned themselves.
        /// </summary>
        private Pen rowSeparator;

        private Pen rowHeaderSeparator;

        private Pen columnSeparator;

        private Pen columnHeaderSeparator;

        private Pen border;

        private DataGridViewCellBorderStyle rowHeadersCellBorderStyle;

        private DataGridViewCellBorderStyle columnHeadersCellBorderStyle;

        private DataGridViewCellBorderStyle topLeftHeaderCellBorderStyle;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DGVPrintStyle type.
        /// </summary>
        public DGVPrintStyle()
        {
            border = SystemPens.ControlDarkDark;
            columnHeaderSeparator = SystemPens.ControlDarkDark;
            columnSeparator = SystemPens.ControlDark;
            rowHeaderSeparator = SystemPens.ControlDarkDark;
            rowSeparator = SystemPens.ControlDark;

            // Header cells print without cell borders by default; only the separators and border
            // pens frame them.
            rowHeadersCellBorderStyle = DataGridViewCellBorderStyle.None;
            columnHeadersCellBorderStyle = DataGridViewCellBorderStyle.None;
            topLeftHeaderCellBorderStyle = DataGridViewCellBorderStyle.None;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Specifies the pen object used to draw row separator.
        /// </summary>
        public Pen RowSeparator
        {

            get { return rowSeparator; }
            set { rowSeparator = value; }
        }

        /// <summary>
        /// Specifies the pen object used to draw row header separator.
        /// </summary>
        public Pen RowHeaderSeparator
        {

            get { return rowHeaderSeparator; }
            set { rowHeaderSeparator = value; }
        }

        /// <summary>
        /// Specifies the pen object used to draw column separator.
        /// </summary>
        public Pen ColumnSeparator
        {

            get { return columnSeparator; }
            set { columnSeparator = value; }
        }

        /// <summary>
        /// Specifies the pen object used to draw column header separator.
        /// </summary>
        public Pen ColumnHeaderSeparator
        {

            get { return columnHeaderSeparator; }
            set { columnHeaderSeparator = value; }
        }

        /// <summary>
        /// Specifies the pen object used to draw grid border.
        /// </summary>
        public Pen Border
        {

            get { return border; }
            set { border = value; }
        }

        public DataGridViewCellBorderStyle ColumnHeadersCellBorderStyle
        {

            get { return columnHeadersCellBorderStyle; }
            set { columnHeadersCellBorderStyle = value; }
        }

        public DataGridViewCellBorderStyle RowHeadersCellBorderStyle
        {

            get { return rowHeadersCellBorderStyle; }
            set { rowHeadersCellBorderStyle = value; }
        }

        public DataGridViewCellBorderStyle TopLeftHeadersCellBorderStyle
        {

            get { return topLeftHeaderCellBorderStyle; }
            set { topLeftHeaderCellBorderStyle = value; }
        }
        #endregion
    }

}
