/*
 * Sends a PrintDocument to an installed PDF printer by pointing its printer settings at that
 * printer for one print, then restoring the previous printer name.
 */
using System;
using System.Drawing.Printing;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Util
{
	internal class PdfExporter
	{
		private string GetPdfPrinter()
		{
			foreach (String printer in PrinterSettings.InstalledPrinters)
			{
				// Each installed printer name is compared exactly after trimming, and the first
				// match is returned.
				if (printer.Trim() == "Bullzip PDF Printer")
				{
					return printer;
				}
			}
			
			return null;
		}
		
		internal void ExportToPdf(PrintDocument document)
		{
			String printer = GetPdfPrinter();
			
			if (document.PrinterSettings == null || printer == null)
			{
				FormMessages.Alert(Resources.Text_ExportToPDF_PrinterNotInstalled);
				
				return;
			}
			
			try
			{
				// The finally block puts the old printer back even when Print throws, and the
				// outer catch turns any failure into an error message.
				String printerName = document.PrinterSettings.PrinterName;
				
				document.PrinterSettings.PrinterName = printer;
			
				try
				{
					document.Print();
				}
				finally
				{
					document.PrinterSettings.PrinterName = printerName;
				}
			}
			catch
			{
				FormMessages.Error(Resources.Text_ExportToPDFFailed);
			}
		}
	}
}
