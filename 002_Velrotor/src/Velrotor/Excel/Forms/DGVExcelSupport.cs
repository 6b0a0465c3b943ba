using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Velrotor.Excel.Forms
{
    public class DGVExcelSupport : Component
    {
        #region Atributos
        private IContainer components;
        private DataGridView dataGridView;
        private ExcelXml excelXml;
        #endregion

        #region Propiedades
        /// <summary>
        /// DataGridView que será utilizado para exportar a Excel o del cual se puede importar a Excel.
        /// </summary>
        public DataGridView DataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        /// <summary>
        /// Propiedad que permite acceder a un objeto de tipo EXCELXML para configurar esta herramienta.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ExcelXml ExcelXml
        {
            // Set in both constructors and read-only, so it is never null here.
            get { return excelXml; }
        }
        #endregion

        #region Métodos
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Método que permite crear un nuevo objeto DGVExcelSupport con la configuración basica
        /// </summary>
        public DGVExcelSupport()
        {
            InitializeComponent();

            excelXml = new ExcelXml();
        }

        /// <summary>
        /// Método que permite crear un nuevo objeto DGVExcelSupport con un container que lo contenga.
        /// </summary>
        /// <param name="container"></param>
        public DGVExcelSupport(System.ComponentModel.IContainer container)
        {
            // Registering with the container lets it dispose this component together with the
            // form.
            container.Add(this);
            InitializeComponent();

            excelXml = new ExcelXml();
        }

        /// <summary>
        /// Método que permite exportar los datos que contiene un DataGridView hacia un archivo con formato de Excel.
        /// Recomendación: No cambiar el formato del archivo al momento de la exportación.
        /// </summary>
        /// <param name="fileName"></param>
        public void ExportToExcel(string fileName)
        {
            // Fails before any data set is built or file is written when no grid has been
            // assigned.
            if (dataGridView == null) throw new System.InvalidOperationException();

            DataSet ds = CreateDataSetFrom(dataGridView);
            this.excelXml.Export(ds, fileName);
        }

        private DataSet CreateDataSetFrom(DataGridView dataGridView)
        {
            DataSet ret = new DataSet();
            DataTable tb = new DataTable("Table");
            ret.Tables.Add(tb);
            foreach (DataGridViewColumn col in dataGridView.Columns)
            {
                // Column names come from the grid column names, so two grid columns with the same
                // name make Columns.Add throw a DuplicateNameException.
                DataColumn dtClmn = new DataColumn(col.Name);
                dtClmn.Caption = col.HeaderText;
                tb.Columns.Add(dtClmn);
            }

            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                // The grid's placeholder row for a new entry holds no data.
                if (row.IsNewRow)
                    continue;

                DataRow r = tb.NewRow();
                // Cells are read by index, so this relies on the table columns having been added
                // in the same order as the grid's columns. FormattedValue stores the text the grid
                // displays, not the underlying cell value.
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                    r[i] = row.Cells[i].FormattedValue;
                tb.Rows.Add(r);
            }
            return ret;
        }
        #endregion
    }
}
