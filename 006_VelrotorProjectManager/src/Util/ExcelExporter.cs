using System.Windows.Forms;
using Velrotor.Excel.Forms;

namespace Velrotor.ProjectManager.Util
{
	internal class ExcelExporter
	{
		// Export the data in a datagridview to an excel file
		internal void ExportToExcel(DataGridView dataGridView)
		{
			// We will ask for a file name first
			using (SaveFileDialog savefile = new SaveFileDialog())
			{
				// Only .xls is offered, and nothing is written if the user cancels.
				savefile.Filter = "Microsoft Excel (*.xls)|*.xls";
				if (savefile.ShowDialog() == DialogResult.OK)
				{
					DGVExcelSupport support = new DGVExcelSupport();
					support.DataGridView = dataGridView;
					try
					{
						support.ExportToExcel(savefile.FileName);
					}
					catch
					{
						Velrotor.ProjectManager.Forms.FormMessages.Error(Properties.Resources.Text_ExportToExcelFailed);
					}
				}
			}
		}
	}
}
