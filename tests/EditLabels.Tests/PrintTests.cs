/*
 * Checks printing and print preview by driving Form1 through Ui, then waiting for the printer to
 * drop a new, non-empty PDF under HOME/PDF. The print test turns that PDF into a PNG with pdftoppm
 * and checks pixels around one rectangle and over a wide blank area, with the grid still switched
 * on. The preview test counts PrintPage events while the preview dialog is open, then checks that
 * Print still produces a PDF.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	/// <summary>Printing and print preview.</summary>
	public class PrintTests
	{
		[Fact]
		public void PrintSendsThePageToThePrinterAtItsSizeWithoutGridDots()
		{
			// Taking a second off lets a PDF stamped within the second before the click still
			// count as new.
			DateTime before = DateTime.Now.AddSeconds(-1);
			Form1 form = Ui.Start("Rectangle,10,10,30,5");
			Ui.Toolbar(form, "Print");
			// The grid is read as on, so a dot-free page shows that printing leaves the grid out
			// rather than the grid being off.
			bool grid = Ui.Field<MenuItem>(form, "menuItem4").Checked;
			form.Close();
			Assert.True(grid);
			Assert.Empty(Ui.Unexpected);

			string pdf = NewPdf(before);
			Assert.NotNull(pdf);
			// This gives the printer time to finish writing before the file is converted.
			Thread.Sleep(500);
			string png = Path.Combine(Path.GetTempPath(), "EditLabelsPage");
			// 254 dpi: ten pixels a millimetre.
			Process.Start("pdftoppm", "-r 254 -png -singlefile \"" + pdf + "\" " + png).WaitForExit();
			Bitmap page = new Bitmap(png + ".png");

			// At 10 px/mm the 30 by 5 mm rectangle at 10,10 spans x 100 to 400 and y 100 to 150.
			// Row 125 crosses its middle, so 15-pixel runs just inside each side are fully dark
			// and runs just outside have none.
			Assert.Equal(0, Ui.DarkPixels(page, new Rectangle(80, 125, 15, 1)));
			Assert.Equal(15, Ui.DarkPixels(page, new Rectangle(105, 125, 15, 1)));
			Assert.Equal(15, Ui.DarkPixels(page, new Rectangle(380, 125, 15, 1)));
			Assert.Equal(0, Ui.DarkPixels(page, new Rectangle(405, 125, 15, 1)));
			// Rows 200 to 999 (20 to 100 mm) across 200 mm hold no part of the shape, so any
			// non-white pixel there would be a grid dot.
			for (int y = 200; y < 1000; y++)
				for (int x = 0; x < 2000; x++)
					Assert.Equal(Color.White.ToArgb(), page.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void PreviewRendersThePage()
		{
			Form1 form = Ui.Start("Rectangle,10,10,30,5");
			int pages = 0;
			Ui.Field<PrintDocument>(form, "printDocument1").PrintPage += delegate { pages++; };
			Ui.Answer<PrintPreviewDialog>(d =>
			{
				// Messages are pumped in up to 50 steps of 100 ms until the preview has rendered a
				// page.
				for (int i = 0; i < 50 && pages == 0; i++, Thread.Sleep(100))
					Application.DoEvents();
				d.Close();
			});
			Ui.Toolbar(form, "Preview");
			bool grid = Ui.Field<MenuItem>(form, "menuItem4").Checked;
			Assert.Equal(1, pages);
			// After the preview, Print still reaches the printer.
			DateTime before = DateTime.Now.AddSeconds(-1);
			Ui.Toolbar(form, "Print");
			form.Close();
			Assert.True(grid);
			Assert.Empty(Ui.Unexpected);
			Assert.NotNull(NewPdf(before));
		}

		/// <summary>
		/// Polls every 100 ms for up to 30 s and returns the first non-empty PDF written after the
		/// given time, or null.
		/// </summary>
		static string NewPdf(DateTime after)
		{
			string printed = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			for (int i = 0; i < 300; i++, Thread.Sleep(100))
				if (Directory.Exists(printed))
					foreach (string file in Directory.GetFiles(printed, "*.pdf"))
						if (File.GetLastWriteTime(file) > after && new FileInfo(file).Length > 0)
							return file;
			return null;
		}
	}
}
