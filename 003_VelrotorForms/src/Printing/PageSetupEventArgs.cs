using System;
using System.Drawing.Printing;

namespace Velrotor.Forms.Printing
{
	/// <summary>
	/// Carries the document whose page settings are to be edited.
	/// </summary>
	public class PageSetupEventArgs : EventArgs
	{
		private PrintDocument document;

		public PageSetupEventArgs(PrintDocument document)
		{
			this.document = document;
		}

		public PrintDocument Document
		{
			get { return document; }
		}
	}
}
