using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using Velrotor.Forms.Printing;
using Xunit;

namespace Velrotor.Tests.Part003
{
	/// <summary>
	/// Under Mono every page setting reads as "no printers are installed" until one is, so
	/// these tests run only where a printer is installed and are skipped elsewhere.
	/// </summary>
	public sealed class PrinterFactAttribute : FactAttribute
	{
		public PrinterFactAttribute()
		{
			if (PrinterSettings.InstalledPrinters.Count == 0)
				Skip = "No printer is installed.";
		}
	}

	[Collection("Part003")]
	public class PrintingTests
	{
		/// <summary>
		/// Prints Pages pages and notes what each step saw, as TimelinePrintDocument does.
		/// </summary>
		private class PagedDocument : ScaledPrintDocument
		{
			public int Pages = 3;
			public Rectangle[] BoundsAtBegin;
			public List<int> Footers = new List<int>();
			public List<int> Printed = new List<int>();
			public List<float> Scales = new List<float>();
			public List<RectangleF> Clips = new List<RectangleF>();

			protected override void OnBeginPrint(PrintEventArgs e)
			{
				PageFooterHeight = 40;
				base.OnBeginPrint(e);
				BoundsAtBegin = new Rectangle[] { ScaledPageBounds, ScaledMarginBounds, ScaledBodyBounds };
			}

			protected override void OnPrintPageFooter(PrintPageEventArgs e)
			{
				Footers.Add(CurrentPageIndex);
			}

			protected override void OnPrintPage(PrintPageEventArgs e)
			{
				int pageIndex = CurrentPageIndex;
				base.OnPrintPage(e);
				Printed.Add(pageIndex);
				Scales.Add(e.Graphics.Transform.Elements[0]);
				Clips.Add(e.Graphics.ClipBounds);
				e.HasMorePages = pageIndex < Pages - 1;
			}
		}

		private static PagedDocument CreateDocument(float scale)
		{
			PagedDocument document = new PagedDocument();
			document.Scale = scale;
			document.DefaultPageSettings.PaperSize = new PaperSize("Test", 800, 1000);
			document.DefaultPageSettings.Landscape = false;
			document.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
			return document;
		}

		[PrinterFact]
		public void PagesAreDrawnScaledWithFooterBeforeTheIndexAdvances()
		{
			foreach (float scale in new float[] { 0.5f, 2f })
			{
				PagedDocument document = CreateDocument(scale);
				PreviewPrintController preview = new PreviewPrintController();
				document.PrintController = preview;
				// Printing twice: the index starts again at 0.
				document.Print();
				document.Print();

				Assert.Equal(3, preview.GetPreviewPageInfo().Length);
				Rectangle margin = new Rectangle((int)(50 / scale), (int)(50 / scale), (int)(700 / scale), (int)(900 / scale));
				Assert.Equal(new Rectangle(0, 0, (int)(800 / scale), (int)(1000 / scale)), document.BoundsAtBegin[0]);
				Assert.Equal(margin, document.BoundsAtBegin[1]);
				Assert.Equal(new Rectangle(margin.X, margin.Y, margin.Width, margin.Height - 40), document.BoundsAtBegin[2]);

				Assert.Equal(new int[] { 0, 1, 2, 0, 1, 2 }, document.Footers.ToArray());
				Assert.Equal(document.Footers, document.Printed);
				Assert.Equal(3, document.CurrentPageIndex);
				Assert.All(document.Scales, s => Assert.Equal(scale, s, 3));
				Assert.All(document.Clips, c => Assert.Equal((RectangleF)document.ScaledBodyBounds, c));
			}
		}

		[PrinterFact]
		public void PrintToImageSavesTheWantedPage()
		{
			PagedDocument document = CreateDocument(2f);
			string file = Path.Combine(Path.GetTempPath(), "Part003-" + Guid.NewGuid() + ".png");
			PrintController controller = document.PrintController;
			try
			{
				document.PrintToImage(1, file, ImageFormat.Png);

				// Printing stopped after the page, and the document's controller is back.
				Assert.Equal(new int[] { 0, 1 }, document.Printed.ToArray());
				Assert.Same(controller, document.PrintController);
				using (Image image = Image.FromFile(file))
				{
					Assert.Equal(new Size(800, 1000), image.Size);
					Assert.Equal(ImageFormat.Png.Guid, image.RawFormat.Guid);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
