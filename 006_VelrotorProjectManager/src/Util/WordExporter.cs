/*
 * Exports a printable document to a Word file the user picks. Each page is rendered to an image
 * through a preview print controller instead of a printer, and those images go to WordPictWriter,
 * which writes them as XML. The document's print controller and margins are swapped out for the
 * export and restored afterwards, and any failure is shown in an error message.
 */
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Properties;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using System;

namespace Velrotor.ProjectManager.Util
{
    internal class WordExporter
    {
        public void ExportToWord(PrintDocument printDocument, string title)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "Microsoft Word Document (*.doc)|*.doc";

                // Cancelling the dialog returns before the document is changed.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Saved so the finally block can restore them even when rendering or writing
                // throws.
                PrintController oldPrintController = printDocument.PrintController;
                Margins oldMargins = printDocument.DefaultPageSettings.Margins;
                try
                {
                    PreviewPrintController previewPrintController = new PreviewPrintController();
                    printDocument.DefaultPageSettings.Margins = new Margins(10, 10, 10, 10);
                    printDocument.PrintController = previewPrintController;
                    // With the preview controller, Print draws each page into an in-memory image
                    // rather than sending it to a printer.
                    printDocument.Print();
                    ArrayList images = new ArrayList();
                    foreach (PreviewPageInfo previewPageInfo in previewPrintController.GetPreviewPageInfo())
                    {
                        images.Add(previewPageInfo.Image);
                    }

                    Image[] imagesArray = images.ToArray(typeof(Image)) as Image[];
                    WordPictWriter writer = new WordPictWriter(imagesArray, title, title);
                    using (XmlWriter xmlWriter = XmlWriter.Create(saveFileDialog.FileName))
                    {
                        writer.WriteDoc(xmlWriter);
                    }
                    // The page images are released only after the writer has finished with them.
                    foreach (Image image in imagesArray)
                    {
                        image.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    FormMessages.Error(Resources.Text_ExportToWordFailed + "\n\n" + ex.ToString());
                }
                finally
                {
                    printDocument.PrintController = oldPrintController;
                    printDocument.DefaultPageSettings.Margins = oldMargins;
                }
            }
        }
    }
}
