using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Velrotor.Forms.Printing
{
	/// <summary>
	/// A PrintDocument that draws its pages enlarged or reduced by Scale. Page drawing works in
	/// page units divided by Scale, with the page, margin and body bounds given in those units;
	/// the body is the margin area less the footer at its bottom.
	/// </summary>
	public class ScaledPrintDocument : PrintDocument
	{
		#region Fields

		private float scale;
		private int pageFooterHeight;
		private int currentPageIndex;
		private Rectangle scaledPageBounds;
		private Rectangle scaledMarginBounds;
		private Rectangle scaledBodyBounds;

		#endregion

		public ScaledPrintDocument() : base()
		{
			scale = 1;
		}

		#region Properties

		/// <summary>
		/// 1 prints at natural size, 0.5 at half and 2 at double. Set it before printing starts;
		/// the bounds are worked out from it in OnBeginPrint.
		/// </summary>
		public float Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// The height, in scaled units, taken from the bottom of the margin bounds for the
		/// footer.
		/// </summary>
		public int PageFooterHeight
		{
			get { return pageFooterHeight; }
			set { pageFooterHeight = value; }
		}

		/// <summary>
		/// The zero-based index of the page being printed. It is 0 after OnBeginPrint and
		/// advances at the end of the base OnPrintPage, after the footer is drawn.
		/// </summary>
		public int CurrentPageIndex
		{
			get { return currentPageIndex; }
		}

		/// <summary>
		/// The whole sheet, in scaled units. Valid from OnBeginPrint on.
		/// </summary>
		public Rectangle ScaledPageBounds
		{
			get { return scaledPageBounds; }
		}

		/// <summary>
		/// The sheet less its margins, in scaled units.
		/// </summary>
		public Rectangle ScaledMarginBounds
		{
			get { return scaledMarginBounds; }
		}

		/// <summary>
		/// The margin bounds less PageFooterHeight at the bottom, in scaled units.
		/// </summary>
		public Rectangle ScaledBodyBounds
		{
			get { return scaledBodyBounds; }
		}

		#endregion

		#region Implementation

		/// <summary>
		/// The sheet in hundredths of an inch, turned for landscape. It is worked out from the
		/// paper size, as PageSettings.Bounds differs between runtimes.
		/// </summary>
		private static Rectangle GetPageBounds(PageSettings pageSettings)
		{
			PaperSize paperSize = pageSettings.PaperSize;
			if (pageSettings.Landscape)
				return new Rectangle(0, 0, paperSize.Height, paperSize.Width);
			return new Rectangle(0, 0, paperSize.Width, paperSize.Height);
		}

		/// <summary>
		/// For example, a 827 x 1169 sheet with margins of 50 at Scale 0.5 gives page bounds of
		/// 1654 x 2338 and margin bounds at (100, 100), 1454 x 2138.
		/// </summary>
		private void UpdateBounds(PageSettings pageSettings)
		{
			Rectangle page = GetPageBounds(pageSettings);
			Margins margins = pageSettings.Margins;
			Rectangle margin = new Rectangle(margins.Left, margins.Top,
				page.Width - margins.Left - margins.Right, page.Height - margins.Top - margins.Bottom);

			scaledPageBounds = ScaleRectangle(page);
			scaledMarginBounds = ScaleRectangle(margin);
			scaledBodyBounds = new Rectangle(scaledMarginBounds.X, scaledMarginBounds.Y,
				scaledMarginBounds.Width, scaledMarginBounds.Height - pageFooterHeight);
		}

		private Rectangle ScaleRectangle(Rectangle r)
		{
			return new Rectangle(
				(int)(r.X / scale), (int)(r.Y / scale),
				(int)(r.Width / scale), (int)(r.Height / scale));
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			currentPageIndex = 0;
			UpdateBounds(DefaultPageSettings);

			base.OnBeginPrint(e);
		}

		/// <summary>
		/// Mono's preview sizes each page image by the paper alone, so a landscape page is
		/// previewed as an upright page of the turned paper.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			if (PrintController.IsPreview && e.PageSettings.Landscape)
			{
				Rectangle page = GetPageBounds(e.PageSettings);
				e.PageSettings.PaperSize = new PaperSize(e.PageSettings.PaperSize.PaperName, page.Width, page.Height);
				e.PageSettings.Landscape = false;
			}

			base.OnQueryPageSettings(e);
		}

		/// <summary>
		/// Scales the Graphics, draws the footer, clips to the body and raises PrintPage; then
		/// the page index advances. Overrides draw the page body after calling this, and find
		/// the scale and the body clip still set.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			// Mono's printer graphics put text at 100/72 of where lines go in hundredths of an
			// inch; in points scaled to hundredths, both land where they should.
			if (!PrintController.IsPreview)
			{
				e.Graphics.PageUnit = GraphicsUnit.Point;
				e.Graphics.ScaleTransform(0.72f, 0.72f);
			}
			e.Graphics.ScaleTransform(scale, scale);

			OnPrintPageFooter(e);

			e.Graphics.SetClip(scaledBodyBounds);

			base.OnPrintPage(e);

			currentPageIndex++;
		}

		/// <summary>
		/// Draws the footer below the body bounds. Nothing by default.
		/// </summary>
		protected virtual void OnPrintPageFooter(PrintPageEventArgs e)
		{
		}

		/// <summary>
		/// Prints the document up to the page with the given zero-based index and saves that page
		/// as an image, at one pixel per hundredth of an inch on white.
		/// </summary>
		public void PrintToImage(int page, string fileName, ImageFormat format)
		{
			PrintController controller = PrintController;
			ImagePrintController imageController = new ImagePrintController(page);
			PrintController = imageController;
			try
			{
				Print();
			}
			finally
			{
				PrintController = controller;
			}

			if (imageController.Image != null)
			{
				using (Image image = imageController.Image)
				{
					image.Save(fileName, format);
				}
			}
		}

		#endregion

		/// <summary>
		/// Draws each page on a bitmap and keeps the one with the wanted index; the others are
		/// dropped as soon as they are done.
		/// </summary>
		private class ImagePrintController : PrintController
		{
			private int page;
			private int pageIndex;
			private Bitmap bitmap;
			private Graphics graphics;
			private Bitmap image;

			public ImagePrintController(int page)
			{
				this.page = page;
			}

			public Bitmap Image
			{
				get { return image; }
			}

			/// <summary>
			/// The pages are drawn as a preview would be, not as for a printer.
			/// </summary>
			public override bool IsPreview
			{
				get { return true; }
			}

			public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
			{
				base.OnStartPrint(document, e);
				pageIndex = 0;
			}

			public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
			{
				base.OnStartPage(document, e);

				Rectangle bounds = GetPageBounds(e.PageSettings);
				bitmap = new Bitmap(bounds.Width, bounds.Height);
				bitmap.SetResolution(100, 100);
				graphics = Graphics.FromImage(bitmap);
				graphics.Clear(Color.White);
				return graphics;
			}

			/// <summary>
			/// Printing stops after the wanted page.
			/// </summary>
			public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
			{
				graphics.Dispose();
				if (pageIndex == page)
				{
					image = bitmap;
					e.HasMorePages = false;
				}
				else
				{
					bitmap.Dispose();
				}
				bitmap = null;
				pageIndex++;

				base.OnEndPage(document, e);
			}
		}
	}
}
