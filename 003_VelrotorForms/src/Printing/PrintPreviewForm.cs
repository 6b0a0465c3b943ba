using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Velrotor.Forms.Properties;
using Velrotor.Globalization;

namespace Velrotor.Forms.Printing
{
	/// <summary>
	/// A print preview window: the pages of Document with a toolbar to print, set up the page,
	/// zoom, move between pages and export. Subclasses add their export items to
	/// ExportDropDown, which shows only when it has items.
	/// </summary>
	public class PrintPreviewForm : Form
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		private ToolStrip toolStrip;
		private ToolStripButton printButton;
		private ToolStripButton pageSetupButton;
		private ToolStripButton zoomInButton;
		private ToolStripButton zoomOutButton;
		private ToolStripButton previousPageButton;
		private ToolStripButton nextPageButton;
		private ToolStripDropDownButton exportDropDown;
		private ToolStripButton closeButton;
		private PreviewControl previewControl;

		private PrintDialog printDialog;
		private PageSetupDialog pageSetupDialog;
		private PrintController printController;

		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			toolStrip = new ToolStrip();
			printButton = new ToolStripButton();
			pageSetupButton = new ToolStripButton();
			zoomInButton = new ToolStripButton();
			zoomOutButton = new ToolStripButton();
			previousPageButton = new ToolStripButton();
			nextPageButton = new ToolStripButton();
			exportDropDown = new ToolStripDropDownButton();
			closeButton = new ToolStripButton();
			previewControl = new PreviewControl();
			printDialog = new PrintDialog();
			pageSetupDialog = new PageSetupDialog();
			toolStrip.SuspendLayout();
			SuspendLayout();
			// 
			// toolStrip
			// 
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[] {
				printButton,
				pageSetupButton,
				new ToolStripSeparator(),
				zoomInButton,
				zoomOutButton,
				new ToolStripSeparator(),
				previousPageButton,
				nextPageButton,
				new ToolStripSeparator(),
				exportDropDown,
				closeButton});
			toolStrip.Name = "toolStrip";
			// 
			// printButton
			// 
			printButton.Image = StandardImages.Print;
			printButton.Name = "printButton";
			printButton.Text = StandardCommandTexts.Print;
			printButton.Click += new EventHandler(printButton_Click);
			// 
			// pageSetupButton
			// 
			pageSetupButton.Name = "pageSetupButton";
			pageSetupButton.Text = StandardCommandTexts.PageSetup + "...";
			pageSetupButton.Click += new EventHandler(pageSetupButton_Click);
			// 
			// zoomInButton
			// 
			zoomInButton.Image = StandardImages.ZoomIn;
			zoomInButton.Name = "zoomInButton";
			zoomInButton.Text = StandardCommandTexts.ZoomIn;
			zoomInButton.Click += new EventHandler(zoomInButton_Click);
			// 
			// zoomOutButton
			// 
			zoomOutButton.Image = StandardImages.ZoomOut;
			zoomOutButton.Name = "zoomOutButton";
			zoomOutButton.Text = StandardCommandTexts.ZoomOut;
			zoomOutButton.Click += new EventHandler(zoomOutButton_Click);
			// 
			// previousPageButton
			// 
			previousPageButton.Image = StandardImages.ArrowLeft3;
			previousPageButton.Name = "previousPageButton";
			previousPageButton.Text = Resources.Text_PreviousPage;
			previousPageButton.Click += new EventHandler(previousPageButton_Click);
			// 
			// nextPageButton
			// 
			nextPageButton.Image = StandardImages.ArrowRight3;
			nextPageButton.Name = "nextPageButton";
			nextPageButton.Text = Resources.Text_NextPage;
			nextPageButton.Click += new EventHandler(nextPageButton_Click);
			// 
			// exportDropDown
			// 
			exportDropDown.Name = "exportDropDown";
			exportDropDown.Text = StandardCommandTexts.Export;
			// 
			// closeButton
			// 
			closeButton.Name = "closeButton";
			closeButton.Text = StandardCommandTexts.Close;
			closeButton.Click += new EventHandler(closeButton_Click);
			// 
			// previewControl
			// 
			previewControl.Dock = DockStyle.Fill;
			previewControl.Name = "previewControl";
			// 
			// printDialog
			// 
			printDialog.UseEXDialog = true;
			// 
			// PrintPreviewForm
			// 
			ClientSize = new Size(800, 600);
			Controls.Add(previewControl);
			Controls.Add(toolStrip);
			Name = "PrintPreviewForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = StandardCommandTexts.PrintPreview;
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		public PrintPreviewForm()
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// The previewed document. The print and page setup dialogs edit its settings.
		/// </summary>
		[DefaultValue(null)]
		public virtual PrintDocument Document
		{
			get { return previewControl.Document; }
			set
			{
				previewControl.Document = value;
				// Mono's preview control keeps the pages it drew until told.
				InvalidatePreview();
				printDialog.Document = value;
				if (pageSetupDialog != null)
					pageSetupDialog.Document = value;
			}
		}

		/// <summary>
		/// The dialog the print command shows; its Document follows Document.
		/// </summary>
		[Browsable(false)]
		public PrintDialog PrintDialog
		{
			get { return printDialog; }
		}

		/// <summary>
		/// The dialog the page setup command shows by default; its Document follows Document.
		/// </summary>
		[Browsable(false)]
		public PageSetupDialog PageSetupDialog
		{
			get { return pageSetupDialog; }
			set
			{
				pageSetupDialog = value;
				if (pageSetupDialog != null)
					pageSetupDialog.Document = Document;
			}
		}

		/// <summary>
		/// The zero-based index of the page shown.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StartPage
		{
			get { return previewControl.StartPage; }
			set { previewControl.StartPage = value; }
		}

		protected ToolStripDropDownItem ExportDropDown
		{
			get { return exportDropDown; }
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Draws the pages again, after the document or its settings changed.
		/// </summary>
		public void InvalidatePreview()
		{
			// Mono's preview control keeps one preview controller, which still holds the pages of
			// the last print when the document cancels the next one; a new one starts empty, as
			// .NET's control starts each time, and the document is wrapped around it again.
			if (Type.GetType("Mono.Runtime") != null && Document != null)
			{
				MonoField("controller").SetValue(previewControl, new PreviewPrintController());
				if (Visible)
					Document.PrintController = new StandardPrintController();
			}
			previewControl.InvalidatePreview();
		}

		private static FieldInfo MonoField(string name)
		{
			return typeof(PrintPreviewControl).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
		}

		/// <summary>
		/// Shows the page setup dialog for the document and redraws the pages on OK.
		/// </summary>
		protected virtual void OnPageSetup(PageSetupEventArgs e)
		{
			if (pageSetupDialog != null)
			{
				pageSetupDialog.Document = e.Document;
				if (pageSetupDialog.ShowDialog(this) == DialogResult.OK)
				{
					InvalidatePreview();
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			exportDropDown.Visible = exportDropDown.DropDownItems.Count > 0;

			base.OnLoad(e);
		}

		private void printButton_Click(object sender, EventArgs e)
		{
			if (Document != null && printDialog.ShowDialog(this) == DialogResult.OK)
			{
				Document.PrintController = printController;
				Document.Print();
				Document.PrintController = new StandardPrintController();
			}
		}

		/// <summary>
		/// Mono's preview control draws into its own controller only when the document's is not
		/// one with a status dialog, which Mono's print dialog leaves on it; it would print to
		/// the printer instead. So while shown the document has a plain controller, and it gets
		/// its own back to print with and when hidden.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Document != null && Visible)
			{
				printController = Document.PrintController;
				Document.PrintController = new StandardPrintController();
			}
			else if (Document != null)
			{
				Document.PrintController = printController;
			}

			base.OnVisibleChanged(e);
		}

		private void pageSetupButton_Click(object sender, EventArgs e)
		{
			if (Document != null)
				OnPageSetup(new PageSetupEventArgs(Document));
		}

		private void zoomInButton_Click(object sender, EventArgs e)
		{
			StepZoom(1.25);
		}

		private void zoomOutButton_Click(object sender, EventArgs e)
		{
			StepZoom(1 / 1.25);
		}

		/// <summary>
		/// Zooming leaves the fit-to-window zoom for steps of a quarter from the zoom shown. Mono
		/// keeps Zoom at 0 while AutoZoom is on: there the zoom shown is the width it draws a page
		/// at over the width of the page's image, and with no page shown nothing zooms.
		/// </summary>
		private void StepZoom(double factor)
		{
			double zoom = previewControl.Zoom;
			if (zoom == 0)
			{
				PreviewPageInfo[] pages = (PreviewPageInfo[])MonoField("page_infos").GetValue(previewControl);
				if (pages == null || pages.Length == 0)
					return;
				zoom = (double)((Size)MonoField("image_size").GetValue(previewControl)).Width / pages[0].Image.Width;
			}
			previewControl.Zoom = zoom * factor;
		}

		private void previousPageButton_Click(object sender, EventArgs e)
		{
			if (StartPage > 0)
				StartPage = StartPage - 1;
		}

		/// <summary>
		/// The preview control keeps StartPage within the pages it has.
		/// </summary>
		private void nextPageButton_Click(object sender, EventArgs e)
		{
			StartPage = StartPage + 1;
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		/// <summary>
		/// The preview control prints the document when it paints with no pages, and a message
		/// box that the document shows while it prints paints the control again, which printed
		/// the document, and showed the message, a second time.
		/// </summary>
		private class PreviewControl : PrintPreviewControl
		{
			private bool painting;

			protected override void OnPaint(PaintEventArgs pevent)
			{
				if (painting)
					return;
				painting = true;
				try
				{
					base.OnPaint(pevent);
				}
				finally
				{
					painting = false;
				}
			}
		}
	}
}
