using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velrotor.Excel.Forms;
using Xunit;

namespace Velrotor.Tests.Part002
{
	public class ExcelExportTests
	{
		[Fact]
		public void GridExportGivesWorkbookWithHeaderAndRows()
		{
			DataGridView grid = new DataGridView();
			grid.Columns.Add("Name", "Task Name");
			grid.Columns.Add("Done", "Done");
			grid.Rows.Add("Design", "yes");
			grid.Rows.Add("Build <1>", null);

			DGVExcelSupport support = new DGVExcelSupport();
			support.DataGridView = grid;
			string file = Path.GetTempFileName();
			try
			{
				support.ExportToExcel(file);

				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
				ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");

				Assert.Equal("Workbook", doc.DocumentElement.LocalName);
				XmlNodeList rows = doc.SelectNodes("/ss:Workbook/ss:Worksheet/ss:Table/ss:Row", ns);
				Assert.Equal(3, rows.Count);
				string[] expected = { "Name|Done|", "Design|yes|", "Build <1>||" };
				for (int i = 0; i < rows.Count; i++)
				{
					string text = "";
					foreach (XmlNode cell in rows[i].SelectNodes("ss:Cell/ss:Data", ns))
						text += cell.InnerText + "|";
					Assert.Equal(expected[i], text);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
