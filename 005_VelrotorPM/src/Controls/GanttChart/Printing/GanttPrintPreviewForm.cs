/*
 * Extends the shared print preview form for Gantt charts. It accepts only a GanttPrintDocument and
 * swaps the standard page setup dialog for a GanttPageSetupForm. It also adds a Save as image
 * entry to the export drop-down. The Document setter keeps a typed reference, which the image
 * export later uses to render the start page to a file. The image format is chosen from the
 * extension of the picked file name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using Velrotor.Forms.Printing;
using Velrotor.Forms;

namespace Velrotor.PM.Controls.GanttChart.Printing
{
    public class GanttPrintPreviewForm : PrintPreviewForm
    {
        private class ImageUtil
        {
            /// <summary>
            /// Trims and lower-cases the name, then looks at the text after the last dot.
            /// "chart.GIF" gives Gif and "chart.bmp" gives Bmp. A name with no dot, or with any
            /// other extension such as "chart.png", gives defaultFormat.
            /// </summary>
            public static ImageFormat GetImageFormatFromFileName(string fileName,
                                                                    ImageFormat defaultFormat)
            {
                fileName = fileName.Trim().ToLower();
                int i = fileName.LastIndexOf(".");
                if (i < 0)
                    return defaultFormat;

                // Takes everything after the dot. For "a.b.bmp", i is 3, so the substring starts
                // at 4 with length 7 - 3 - 1 = 3, giving "bmp".
                string extension = fileName.Substring(i + 1, fileName.Length - i - 1);
                if (extension == "bmp")
                    return ImageFormat.Bmp;

                if (extension == "gif")
                    return ImageFormat.Gif;

                return defaultFormat;
            }
        }

        private GanttPrintDocument document;
        private GanttPrintDocumentStyle chartSettings;

        private ToolStripItem saveAsImage;

        public GanttPrintPreviewForm()
        {
            InitializeComponent();

            chartSettings = new GanttPrintDocumentStyle();

            saveAsImage = ExportDropDown.DropDownItems.Add(Properties.Resources.Text_SaveAsImage + "...", StandardImages.Picture);
            saveAsImage.Click += new EventHandler(saveAsImage_Click);

            PageSetupForm = new GanttPageSetupForm();
            // The form made here is the preview's own and is disposed with it; one set later by
            // the caller stays the caller's.
            components.Add(PageSetupForm);
        }

        [DefaultValue(null)]
        public override PrintDocument Document
        {
            get
            {
                return base.Document;
            }
            set
            {
                // Rejecting null and non-Gantt documents keeps the typed document field in step
                // with base.Document, and saveAsImage_Click relies on that field.
                if (value == null || !(value is GanttPrintDocument))
                    throw new ArgumentException();

                base.Document = value;

                this.document = value as GanttPrintDocument;
            }
        }

        /// <summary>
        /// Declared with new and private, so it shadows the inherited property only for code inside
        /// this class. In here, reads give null and writes are ignored.
        /// </summary>
        new private PageSetupDialog PageSetupDialog
        {
            get { return null; }
            set { }
        }

        private GanttPageSetupForm pageSetupForm;

        [DefaultValue(null)]
        public GanttPageSetupForm PageSetupForm
        {
            get { return pageSetupForm; }
            set { pageSetupForm = value; }
        }

        /// <summary>
        /// Hands the previewed document to the Gantt page setup form and redraws the preview only
        /// when the user confirms with OK. If no form is set, page setup does nothing.
        /// </summary>
        protected override void OnPageSetup(PageSetupEventArgs e)
        {
            if (pageSetupForm != null)
            {
                pageSetupForm.Document = e.Document as GanttPrintDocument;
                if (PageSetupForm.ShowDialog() == DialogResult.OK)
                {
                    InvalidatePreview();
                }
            }
        }

        private void saveAsImage_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // The selected filter index is never read. The format is taken from the typed file
                // name instead, so a name ending in neither .gif nor .bmp is saved as PNG.
                saveFileDialog.Filter = "Portable Network Graphics (*.png)|*.png|CompuServe Graphics Interchange (*.gif)|*.gif|Windows or OS/2 Bitmap (*.bmp)|*.bmp";
                saveFileDialog.OverwritePrompt = true;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // StartPage decides which page of the document is rendered into the image.
                    document.PrintToImage(StartPage, saveFileDialog.FileName, ImageUtil.GetImageFormatFromFileName(saveFileDialog.FileName, ImageFormat.Png));
                }
            }
        }

        private IContainer components = null;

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
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "GanttPrintPreviewForm";

        }
    }
}
