using System;
using System.Drawing;
using System.IO;

namespace Velrotor.Forms
{
	/// <summary>
	/// The 16x16 images of the common menu and toolbar commands. Each one is a PNG embedded in
	/// this assembly under "Velrotor.Forms.Images.&lt;name&gt;.png".
	/// </summary>
	public static class StandardImages
	{
		/// <summary>
		/// Every call returns a new bitmap, as the resource classes do, so a caller may change or
		/// dispose its copy.
		/// </summary>
		private static Image GetImage(string name)
		{
			Stream stream = typeof(StandardImages).Assembly.GetManifestResourceStream(
				"Velrotor.Forms.Images." + name + ".png");
			// A bitmap read from a stream needs the stream for its whole life, so the image is
			// copied and the stream closed.
			using (stream)
			using (Image image = Image.FromStream(stream))
			{
				return new Bitmap(image);
			}
		}

		/// <summary>New document.</summary>
		public static Image New
		{
			get { return GetImage("New"); }
		}

		/// <summary>Open document.</summary>
		public static Image Open
		{
			get { return GetImage("Open"); }
		}

		/// <summary>Save document.</summary>
		public static Image Save
		{
			get { return GetImage("Save"); }
		}

		/// <summary>Cut to the clipboard.</summary>
		public static Image Cut
		{
			get { return GetImage("Cut"); }
		}

		/// <summary>Copy to the clipboard.</summary>
		public static Image Copy
		{
			get { return GetImage("Copy"); }
		}

		/// <summary>Paste from the clipboard.</summary>
		public static Image Paste
		{
			get { return GetImage("Paste"); }
		}

		/// <summary>Print.</summary>
		public static Image Print
		{
			get { return GetImage("Print"); }
		}

		/// <summary>Print preview.</summary>
		public static Image PrintPreview
		{
			get { return GetImage("PrintPreview"); }
		}

		/// <summary>Help contents.</summary>
		public static Image Help
		{
			get { return GetImage("Help"); }
		}

		/// <summary>Zoom in.</summary>
		public static Image ZoomIn
		{
			get { return GetImage("ZoomIn"); }
		}

		/// <summary>Zoom out.</summary>
		public static Image ZoomOut
		{
			get { return GetImage("ZoomOut"); }
		}

		/// <summary>Left arrow (outdent task button).</summary>
		public static Image ArrowLeft3
		{
			get { return GetImage("ArrowLeft3"); }
		}

		/// <summary>Right arrow (indent task button).</summary>
		public static Image ArrowRight3
		{
			get { return GetImage("ArrowRight3"); }
		}

		/// <summary>Up arrow (move task up button).</summary>
		public static Image ArrowUp3
		{
			get { return GetImage("ArrowUp3"); }
		}

		/// <summary>Down arrow (move task down button).</summary>
		public static Image ArrowDown3
		{
			get { return GetImage("ArrowDown3"); }
		}

		/// <summary>Indent.</summary>
		public static Image Indent
		{
			get { return GetImage("Indent"); }
		}

		/// <summary>Outdent.</summary>
		public static Image Outdent
		{
			get { return GetImage("Outdent"); }
		}

		/// <summary>Properties.</summary>
		public static Image Properties
		{
			get { return GetImage("Properties"); }
		}

		/// <summary>Picture (save as image).</summary>
		public static Image Picture
		{
			get { return GetImage("Picture"); }
		}

		/// <summary>PDF document.</summary>
		public static Image PDFIcon
		{
			get { return GetImage("PDFIcon"); }
		}

		/// <summary>Word document.</summary>
		public static Image WordIcon
		{
			get { return GetImage("WordIcon"); }
		}

		/// <summary>Excel workbook.</summary>
		public static Image ExcelIcon
		{
			get { return GetImage("ExcelIcon"); }
		}
	}
}
