using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	/// <summary>Add Barcode for both types, editing a barcode, and the symbol rules the bars rest on.</summary>
	public class BarcodeTests
	{
		[Theory]
		[InlineData("Code 128", 28)]
		[InlineData("Code 39", 40)]
		public void AddBarcodeDrawsTheChosenSymbologyAtTheClick(string type, int bars)
		{
			Form1 form = Ui.Start();
			Ui.Answer<AddBarcode>(d =>
			{
				Ui.Find<TextBox>(d, "textBox1").Text = "ABC123";
				Ui.Find<ComboBox>(d, "comboBox1").SelectedItem = type;
				Ui.Ok(d);
			});
			Ui.Toolbar(form, "Add Barcode");
			Ui.Click(form, Ui.Px(form, 150), Ui.Px(form, 100));
			Ui.Field<Panel>(form, "panel1").Refresh();
			form.Close();

			Assert.Equal(new object[] { "Barcode,150,100,ABC123," + type + ",0" }, Ui.Items(form));
			Bitmap drawn = Ui.BackBuffer(form);
			// It starts within a millimetre of the click.
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(0, 0, Ui.Px(form, 149), drawn.Height)));
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(0, 0, drawn.Width, Ui.Px(form, 99))));
			Assert.True(Ui.DarkPixels(drawn, new Rectangle(Ui.Px(form, 149), Ui.Px(form, 99), Ui.Px(form, 2), Ui.Px(form, 2))) > 0);
			int row = Ui.Px(form, 100) + 10;
			Assert.Equal(bars, Bars(drawn, row));
			// The bars and the text under them, and no stray bar below.
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(0, row + 80, drawn.Width, drawn.Height - row - 80)));
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void ADoubleClickOnABarcodeShowsItAndReplacesIt()
		{
			Form1 form = Ui.Start("Barcode,20,30,ABC123,Code 39,0");
			string shown = null;
			Ui.Answer<AddBarcode>(d =>
			{
				shown = d.Controls["textBox1"].Text + "," + d.Controls["comboBox1"].Text + "," + d.Controls["comboBox2"].Text;
				Ui.Find<TextBox>(d, "textBox1").Text = "XYZ";
				Ui.Ok(d);
			});
			Ui.DoubleClick(form, Ui.Px(form, 20) + 10, Ui.Px(form, 30) + 10);
			form.Close();

			Assert.Equal("ABC123,Code 39,0", shown);
			Assert.Equal(new object[] { "Barcode,20,30,XYZ,Code 39,0" }, Ui.Items(form));
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void Code128AddsTheCheckCharacterAndCode39WrapsTheDataInStars()
		{
			Form1 form = Ui.Start();
			// Code 128 B of "A": 46 modules of 15 units, 4 pixels a module at width 184.
			Bitmap image = Draw(g => form.DrawCode128BBarcode(g, "A", false, 184, 20, 0, 0, false));
			// Start B, "A" (value 33), check (104 + 33) mod 103 = 34, stop.
			Assert.Equal("211214" + "111323" + "131123" + "2331112", Elements(image, 4, false));
			// Code 39 of "*A*": 3 characters of 320 units; at width 192 narrow is 4, wide 11, gap 7.
			image = Draw(g => form.DrawCode39Barcode(g, "A", false, 192, 20, 0, 0, false));
			form.Close();
			Assert.Equal("010010100 100001001 010010100", Elements(image, 4, true));
		}

		static Bitmap Draw(System.Action<Graphics> draw)
		{
			Bitmap image = new Bitmap(300, 40);
			Graphics g = Graphics.FromImage(image);
			g.Clear(Color.White);
			draw(g);
			return image;
		}

		/// <summary>
		/// The bars and spaces along row 10 up to the last bar: for Code 128 their widths in
		/// modules; for Code 39 '0' for narrow, '1' for wide and a space for the gap between
		/// characters.
		/// </summary>
		static string Elements(Bitmap image, int module, bool code39)
		{
			StringBuilder elements = new StringBuilder();
			int x = 0;
			while (!Ui.Dark(image.GetPixel(x, 10)))
				x++;
			while (true)
			{
				bool dark = Ui.Dark(image.GetPixel(x, 10));
				int run = 0;
				for (; x < image.Width && Ui.Dark(image.GetPixel(x, 10)) == dark; x++)
					run++;
				if (x == image.Width)
					return elements.ToString();
				if (!code39)
					elements.Append((run + module / 2) / module);
				else
					elements.Append(run <= module + 1 ? "0" : run < 2 * module + 1 ? " " : "1");
			}
		}

		/// <summary>The dark runs along one row: the bar count of a barcode.</summary>
		static int Bars(Bitmap image, int y)
		{
			int bars = 0;
			for (int x = 1; x < image.Width; x++)
				if (Ui.Dark(image.GetPixel(x, y)) && !Ui.Dark(image.GetPixel(x - 1, y)))
					bars++;
			return bars;
		}
	}
}
