using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Velrotor.PM.Controls.GanttChart.Printing;
using Velrotor.PM.Model;
using Velrotor.ProjectManager;
using Velrotor.ProjectManager.Forms.Controls;
using Velrotor.ProjectManager.Forms.Views;
using Velrotor.Tests.Part006;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006Print
{
	/// <summary>
	/// Page setup, preview, print and the exports, from the main window's File menu with
	/// TasksView's print document, the dialogs answered from a timer while they run modally.
	/// Printing goes to the CUPS stand-in, a cups-pdf queue that writes PDF files into ~/PDF.
	/// </summary>
	[Collection("AppForm")]
	public class PrintTests
	{
		private const int TaskCount = 60;

		private readonly AppFixture app;

		public PrintTests(AppFixture app)
		{
			this.app = app;
		}

		#region Helpers

		private GanttPrintDocument PrintDocument
		{
			get { return (GanttPrintDocument)Get(Find<TasksView>(app.Form), "printDocument"); }
		}

		private int TotalPages
		{
			get { return (int)Get(PrintDocument, "TotalPages"); }
		}

		/// <summary>
		/// A new project of more tasks than fit one page, all within three weeks so that the
		/// pages split by rows only. The tasks go in as the file loader puts them, with the
		/// chart unbound meanwhile.
		/// </summary>
		private void NewProject()
		{
			if ((bool)Get(Document, "IsModified"))
			{
				AppFixture.Answer("No");
			}
			app.Menu("File", "New").PerformClick();
			PGanttChart chart = Find<PGanttChart>(app.Form);
			Project project = chart.Project;
			DateTime monday = new DateTime(2024, 3, 4);
			chart.Project = null;
			project.Name = "Plan";
			project.Start = monday;
			for (int i = 0; i < TaskCount; i++)
			{
				Task task = new Task();
				project.Tasks.Add(task);
				task.Name = "Task " + i;
				task.Parts.Add(new TaskPart(monday.AddDays(i % 10), new Length(2)));
			}
			chart.Project = project;
		}

		/// <summary>
		/// File › Page Setup with the scale and orientation given, confirmed with OK.
		/// </summary>
		private void PageSetup(decimal scale, bool landscape)
		{
			AppFixture.WhenShown<GanttPageSetupForm>(form =>
			{
				((Velrotor.Forms.Controls.GNumericUpDown)form.Controls.Find("editScale", true)[0]).Value = scale;
				((Velrotor.Forms.Printing.PaperOrientationControl)form.Controls.Find("paperOrientation", true)[0]).Landscape = landscape;
				((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
			});
			app.Menu("File", "PageSetup").PerformClick();
		}

		/// <summary>
		/// File › Print Preview: the pages the preview window shows (Mono's preview control keeps
		/// them in page_infos once it has drawn them), and the page shown after Next Page.
		/// </summary>
		private PreviewPageInfo[] Preview(out int nextPage)
		{
			PreviewPageInfo[] pages = null;
			int next = -1;
			AppFixture.WhenShown<GanttPrintPreviewForm>(form =>
			{
				try
				{
					PrintPreviewControl control = Find<PrintPreviewControl>(form);
					control.Refresh();
					pages = (PreviewPageInfo[])Get(control, "page_infos");
					form.StartPage = 0;
					Find<ToolStrip>(form).Items["nextPageButton"].PerformClick();
					next = form.StartPage;
				}
				finally
				{
					form.Close();
				}
			});
			app.Menu("File", "PrintPreview").PerformClick();
			Assert.NotNull(pages);
			nextPage = next;
			return pages;
		}

		private PreviewPageInfo[] Preview()
		{
			int nextPage;
			return Preview(out nextPage);
		}

		private static int Count(Rectangle area, Func<int, int, bool> match)
		{
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
			{
				for (int y = area.Top; y < area.Bottom; y++)
				{
					if (match(x, y))
					{
						count++;
					}
				}
			}
			return count;
		}

		private static int Saturation(Color c)
		{
			return Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B));
		}

		#endregion

		[Fact]
		public void PreviewShowsPagesWithBarsAndThePageCount()
		{
			app.Run(() =>
			{
				NewProject();
				int nextPage;
				PreviewPageInfo[] pages = Preview(out nextPage);

				Assert.True(pages.Length > 1, pages.Length + " pages");
				Assert.Equal(TotalPages, pages.Length);
				Assert.Equal(1, nextPage);

				Rectangle margins = PrintDocument.ScaledMarginBounds;
				Rectangle timeline = new Rectangle(margins.X + margins.Width / 2, margins.Y, margins.Width / 2, margins.Height - PrintDocument.PageFooterHeight);
				Rectangle pageCount = new Rectangle(margins.Right - 150, margins.Bottom - 25, 145, 25);
				foreach (PreviewPageInfo page in pages)
				{
					Bitmap image = (Bitmap)page.Image;
					// bars are coloured, the grid and the weekends grey
					Assert.True(Count(timeline, (x, y) => Saturation(image.GetPixel(x, y)) > 100) > 200);
					Assert.True(Count(pageCount, (x, y) => image.GetPixel(x, y).GetBrightness() < 0.5) > 20);
				}
				// "Page 1 of 3" and "Page 2 of 3" differ
				Bitmap first = (Bitmap)pages[0].Image;
				Bitmap second = (Bitmap)pages[1].Image;
				Assert.True(Count(pageCount, (x, y) => first.GetPixel(x, y) != second.GetPixel(x, y)) > 0);
			});
		}

		[Fact]
		public void HalfScaleGivesFewerPages()
		{
			app.Run(() =>
			{
				NewProject();
				try
				{
					PageSetup(1m, true);
					int full = Preview().Length;
					PageSetup(0.5m, true);
					Assert.Equal(0.5, PrintDocument.Style.Scale, 3);
					int half = Preview().Length;
					Assert.True(half < full, half + " pages at 50 %, " + full + " at 100 %");
				}
				finally
				{
					PageSetup(1m, true);
				}
			});
		}

		[Fact]
		public void LandscapeChangesThePageSize()
		{
			app.Run(() =>
			{
				NewProject();
				try
				{
					PageSetup(1m, true);
					Size landscape = Preview()[0].Image.Size;
					PageSetup(1m, false);
					Assert.False(PrintDocument.DefaultPageSettings.Landscape);
					Size portrait = Preview()[0].Image.Size;

					Assert.True(landscape.Width > landscape.Height, "landscape " + landscape);
					Assert.Equal(new Size(landscape.Height, landscape.Width), portrait);
				}
				finally
				{
					PageSetup(1m, true);
				}
			});
		}

		[Fact]
		public void PageSetupShowsThePaperChosenAndOkKeepsIt()
		{
			app.Run(() =>
			{
				// the PDF queue lists many sizes of kind Custom, A4 among them
				string paperBefore = PrintDocument.DefaultPageSettings.PaperSize.PaperName;
				string[] shown = new string[2];
				for (int i = 0; i < 2; i++)
				{
					int opening = i;
					AppFixture.WhenShown<GanttPageSetupForm>(form =>
					{
						ComboBox paper = (ComboBox)form.Controls.Find("editPaperSize", true)[0];
						shown[opening] = paper.Text;
						if (opening == 0)
						{
							paper.SelectedItem = paper.Items.Cast<PaperSize>().First(size => size.PaperName == "A4");
						}
						((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
					});
					app.Menu("File", "PageSetup").PerformClick();
				}

				Assert.Equal(paperBefore, shown[0]);
				Assert.Equal("A4", shown[1]);
				Assert.Equal("A4", PrintDocument.DefaultPageSettings.PaperSize.PaperName);
			});
		}

		[Fact]
		public void ZoomInAndOutStepFromTheZoomShown()
		{
			app.Run(() =>
			{
				NewProject();
				int[] widths = new int[3];
				Exception error = null;
				AppFixture.WhenShown<GanttPrintPreviewForm>(form =>
				{
					try
					{
						PrintPreviewControl control = Find<PrintPreviewControl>(form);
						ToolStripItemCollection items = Find<ToolStrip>(form).Items;
						control.Refresh();
						widths[0] = ((Size)Get(control, "image_size")).Width;
						items["zoomInButton"].PerformClick();
						control.Refresh();
						widths[1] = ((Size)Get(control, "image_size")).Width;
						items["zoomOutButton"].PerformClick();
						items["zoomOutButton"].PerformClick();
						control.Refresh();
						widths[2] = ((Size)Get(control, "image_size")).Width;
					}
					catch (Exception e)
					{
						error = e;
					}
					finally
					{
						form.Close();
					}
				});
				app.Menu("File", "PrintPreview").PerformClick();

				Assert.Null(error);
				Assert.InRange(widths[1], widths[0] * 1.25 - 2, widths[0] * 1.25 + 2);
				Assert.InRange(widths[2], widths[0] / 1.25 - 2, widths[0] / 1.25 + 2);
			});
		}

		[Fact]
		public void ChartThatDoesNotFitThePageAlertsOnceAndPreviewsNoPage()
		{
			app.Run(() =>
			{
				NewProject();
				// the pages of this preview stay in Mono's preview controller
				Preview();
				List<Form> alerts = new List<Form>();
				PreviewPageInfo[] pages = null;
				Timer timer = new Timer();
				timer.Interval = 20;
				timer.Tick += delegate
				{
					Form alert = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
					GanttPrintPreviewForm form = Application.OpenForms.OfType<GanttPrintPreviewForm>().FirstOrDefault(f => f.Visible);
					if (alert != null && !alerts.Contains(alert))
					{
						alerts.Add(alert);
						alert.Controls.OfType<Button>().Single().PerformClick();
					}
					else if (alert == null && form != null && pages == null)
					{
						// read once the preview has drawn: a tick does not answer the alert that
						// a paint of its own would show
						pages = (PreviewPageInfo[])Get(Find<PrintPreviewControl>(form), "page_infos");
						if (pages != null)
						{
							form.Close();
						}
					}
				};
				try
				{
					// twice the size on a portrait page: the sheet alone is wider than the page
					PageSetup(2m, false);
					timer.Start();
					app.Menu("File", "PrintPreview").PerformClick();
				}
				finally
				{
					timer.Dispose();
					PageSetup(1m, true);
				}

				// the alert of TimelinePrintDocument, and not Mono's error box
				Assert.Equal(new[] { new ResourceManager("Velrotor.PM.Properties.Resources", typeof(GanttPrintDocument).Assembly).GetString("Text_FailedToCreatePages") },
					alerts.Select(alert => (string)Get(alert, "msgbox_text")));
				Assert.Empty(pages);
			});
		}

		[Fact]
		public void PrintWritesAPdfFromTheQueue()
		{
			string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
			int pages = app.Run(() =>
			{
				NewProject();
				// printing after a preview goes to the printer, not to the preview
				Preview();
				AppFixture.Answer("OK");
				app.Menu("File", "Print").PerformClick();
				return TotalPages;
			});

			string pdf = null;
			for (DateTime end = DateTime.Now.AddSeconds(60); pdf == null && DateTime.Now < end; System.Threading.Thread.Sleep(250))
			{
				pdf = (Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0]).Except(before)
					.FirstOrDefault(f => File.ReadAllText(f).TrimEnd().EndsWith("%%EOF"));
			}
			Assert.True(pdf != null, "no PDF in " + folder);
			try
			{
				Assert.Equal(pages, Regex.Matches(File.ReadAllText(pdf), @"/Type\s*/Page\b").Count);
			}
			finally
			{
				File.Delete(pdf);
			}
			// a preview after the print dialog draws the pages again
			Assert.Equal(pages, app.Run(() => Preview().Length));

			// Export › PDF looks for a printer that a CUPS queue cannot be named as
			string alert = app.Run(() =>
			{
				string text = null;
				AppFixture.WhenShown<Form>(form =>
				{
					text = (string)Get(form, "msgbox_text");
					form.Controls.OfType<Button>().Single().PerformClick();
				});
				app.Menu("File", "Export", "ExportToPDF").PerformClick();
				return text;
			});
			Assert.Equal(Texts.GetString("Text_ExportToPDF_PrinterNotInstalled"), alert);
		}

		[Fact]
		public void ExportToWordWritesOnePictureAPage()
		{
			string path = Path.Combine(Path.GetTempPath(), "h12-" + Guid.NewGuid().ToString("N") + ".doc");
			try
			{
				int pages = app.Run(() =>
				{
					NewProject();
					SaveAs(path);
					app.Menu("File", "Export", "ExportToWord").PerformClick();
					// the export's own margins are undone
					Assert.Equal(new Margins(50, 50, 50, 50), PrintDocument.DefaultPageSettings.Margins);
					return TotalPages;
				});

				XNamespace w = "http://schemas.microsoft.com/office/word/2003/wordml";
				XElement[] pictures = XDocument.Load(path).Descendants(w + "pict").ToArray();
				Assert.True(pages > 1);
				Assert.Equal(pages, pictures.Length);
				// each page shows its own picture: a name and a shape id of its own
				XNamespace v = "urn:schemas-microsoft-com:vml";
				string[] names = pictures.Select(p => (string)p.Element(w + "binData").Attribute(w + "name")).ToArray();
				Assert.Equal(names, pictures.Select(p => (string)p.Element(v + "shape").Element(v + "imagedata").Attribute("src")));
				Assert.Equal(pages, names.Distinct().Count());
				Assert.Equal(pages, pictures.Select(p => (string)p.Element(v + "shape").Attribute("id")).Distinct().Count());
				foreach (XElement picture in pictures)
				{
					using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(picture.Element(w + "binData").Value))))
					{
						Assert.True(image.Width > image.Height);
					}
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ExportToExcelWritesTheTaskNames()
		{
			string path = Path.Combine(Path.GetTempPath(), "h12-" + Guid.NewGuid().ToString("N") + ".xls");
			try
			{
				app.Run(() =>
				{
					NewProject();
					SaveAs(path);
					app.Menu("File", "Export", "ExportToExcel").PerformClick();
				});

				XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
				string[][] rows = XDocument.Load(path).Descendants(ss + "Row")
					.Select(r => r.Elements(ss + "Cell").Select(c => (string)c.Element(ss + "Data")).ToArray()).ToArray();
				int name = Array.IndexOf(rows[0], "Name");
				Assert.True(name >= 0);
				Assert.Equal(Enumerable.Range(0, TaskCount).Select(i => "Task " + i), rows.Skip(1).Take(TaskCount).Select(r => r[name]));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
