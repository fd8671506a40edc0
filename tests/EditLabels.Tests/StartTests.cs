/*
 * Starts Form1 on an empty folder and checks that the first start writes config.xml with the PDF
 * printer and its default paper, creates label.txt, and sizes the panel from the paper at the
 * screen DPI. It then writes one rectangle into label.txt, reopens the form, and checks that the
 * item is loaded and drawn.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartWritesConfigAndSizesThePanelThenSavedItemsAreDrawn()
		{
			Form1 form = Ui.Start();
			string config = File.ReadAllText(Path.Combine(Ui.Folder, "config.xml"));
			PaperSize paper = Ui.Field<PrintDocument>(form, "printDocument1").DefaultPageSettings.PaperSize;
			int dpi = (int)Graphics.FromImage(new Bitmap(1, 1)).DpiX;
			Size panel = Ui.Field<Panel>(form, "panel1").Size;
			form.Close();

			Assert.Contains("<printerName>PDF</printerName>", config);
			Assert.Contains("<paperSize>" + paper.PaperName + "</paperSize>", config);
			Assert.True(File.Exists(Path.Combine(Ui.Folder, "label.txt")));
			// PaperSize is in hundredths of an inch. For example, 827 at 96 dpi gives 793.92,
			// which rounds to 794, and a 1 pixel tolerance is allowed.
			Assert.Equal(System.Convert.ToInt32(paper.Width * dpi / 100.0), panel.Width, 1.0);
			Assert.Equal(System.Convert.ToInt32(paper.Height * dpi / 100.0), panel.Height, 1.0);
			Assert.Empty(Ui.Unexpected);

			File.WriteAllLines(Path.Combine(Ui.Folder, "label.txt"), new[] { "Rectangle,10,10,30,5" });
			form = Ui.Open();
			Assert.Equal(new object[] { "Rectangle,10,10,30,5" }, Ui.Items(form));
			// The point at 25,12 mm lies inside the rectangle spanning 10 to 40 by 10 to 15 mm.
			Assert.True(Ui.Dark(Ui.BackBuffer(form).GetPixel(Ui.Px(form, 25), Ui.Px(form, 12))));
			form.Close();
		}
	}
}
