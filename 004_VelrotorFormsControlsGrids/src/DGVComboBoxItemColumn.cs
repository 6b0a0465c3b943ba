/*
 * Combo box grid column whose cells are created from a DGVComboBoxItemCell template.
 */
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
    public class DGVComboBoxItemColumn : DataGridViewComboBoxColumn
    {
        public DGVComboBoxItemColumn()
        {
            // The grid clones this template for each cell it creates in this column.
            this.CellTemplate = new DGVComboBoxItemCell();
        }
    }
}
