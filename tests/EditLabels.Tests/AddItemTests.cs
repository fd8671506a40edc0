/*
 * Drives the main form's tools for adding rectangles, labels and pictures, with each dialog's
 * handler registered before the toolbar click, click or double click that opens it. Each test
 * checks the form's item strings, whose positions and sizes are millimetres, and samples the drawn
 * back buffer around the click. A double click on a rectangle or label reopens its dialog on its
 * stored values and writes the edit back in place.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	/// <summary>Add Rectangle, Add Label and Add Picture, and editing what they place.</summary>
	public class AddItemTests
	{
		[Fact]
		public void AddRectanglePlacesItAtTheClickInMillimetresAndADoubleClickEditsIt()
		{
			Form1 form = Ui.Start();
			Ui.Answer<AddRect>(d =>
			{
				Ui.Find<NumericUpDown>(d, "numericUpDown1").Value = 30;
				Ui.Find<NumericUpDown>(d, "numericUpDown2").Value = 5;
				Ui.Ok(d);
			});
			Ui.Toolbar(form, "Add Rectangle");
			// 189 pixels at 96 dpi is 50 mm.
			Ui.Click(form, 189, Ui.Px(form, 40));
			Ui.Field<Panel>(form, "panel1").Refresh();
			// The 189-pixel click is stored as 50, and the spinner values 30 and 5 as width and
			// height.
			Assert.Equal(new object[] { "Rectangle,50,40,30,5" }, Ui.Items(form));
			// The point 65, 42 lies 15 across and 2 down inside the 30 by 5 rectangle, so it must
			// be drawn dark.
			Assert.True(Ui.Dark(Ui.BackBuffer(form).GetPixel(Ui.Px(form, 65), Ui.Px(form, 42))));

			decimal shownWidth = 0, shownHeight = 0;
			Ui.Answer<AddRect>(d =>
			{
				shownWidth = Ui.Find<NumericUpDown>(d, "numericUpDown1").Value;
				shownHeight = Ui.Find<NumericUpDown>(d, "numericUpDown2").Value;
				Ui.Find<NumericUpDown>(d, "numericUpDown1").Value = 12;
				Ui.Ok(d);
			});
			// A double click at 55, 42 inside the rectangle opens its dialog on 30 and 5; changing
			// the width to 12 replaces only that field.
			Ui.DoubleClick(form, Ui.Px(form, 55), Ui.Px(form, 42));
			form.Close();

			Assert.Equal(30, shownWidth);
			Assert.Equal(5, shownHeight);
			Assert.Equal(new object[] { "Rectangle,50,40,12,5" }, Ui.Items(form));
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void AddLabelRefusesACommaDrawsTheTextAtTheClickSkipsEmptyTextAndADoubleClickEditsIt()
		{
			Form1 form = Ui.Start();
			string refused = null;
			Ui.Answer<Add>(d =>
			{
				Ui.Find<TextBox>(d, "textBox1").Text = "Hello, you";
				// The message box's handler is set before the first OK, whose comma makes the
				// dialog refuse; the second OK then closes it with Hello.
				Ui.Answer<Form>(box => { refused = Ui.Message(box); box.Close(); });
				Ui.Ok(d);
				Ui.Find<TextBox>(d, "textBox1").Text = "Hello";
				Ui.Find<NumericUpDown>(d, "numericUpDown1").Value = 20;
				Ui.Find<ComboBox>(d, "comboBox1").SelectedIndex = 0;
				Ui.Ok(d);
			});
			Ui.Toolbar(form, "Add Label");
			Ui.Click(form, Ui.Px(form, 50), Ui.Px(form, 40));
			Ui.Field<Panel>(form, "panel1").Refresh();
			Assert.Equal("The text cannot hold a comma.", refused);
			Assert.Equal(new object[] { "Label,50,40,Hello,20,0" }, Ui.Items(form));
			Assert.True(Ui.DarkPixels(Ui.BackBuffer(form), new Rectangle(Ui.Px(form, 50), Ui.Px(form, 40), Ui.Px(form, 20), Ui.Px(form, 8))) > 20);

			// Text of a single space places no item, so the list keeps one label.
			Ui.Answer<Add>(d => { Ui.Find<TextBox>(d, "textBox1").Text = " "; Ui.Ok(d); });
			Ui.Toolbar(form, "Add Label");
			Ui.Click(form, Ui.Px(form, 100), Ui.Px(form, 150));
			Assert.Single(Ui.Items(form));

			string shown = null;
			Ui.Answer<Add>(d =>
			{
				// The angle box shows the degree entry, "0", while the item stores the index;
				// index 3 later stores "3".
				shown = d.Controls["textBox1"].Text + "," + Ui.Find<NumericUpDown>(d, "numericUpDown1").Value + "," + Ui.Find<ComboBox>(d, "comboBox1").Text;
				Ui.Find<TextBox>(d, "textBox1").Text = "World";
				Ui.Find<ComboBox>(d, "comboBox1").SelectedIndex = 3;
				Ui.Ok(d);
			});
			Ui.DoubleClick(form, Ui.Px(form, 50) + 4, Ui.Px(form, 40) + 2);
			form.Close();

			Assert.Equal("Hello,20,0", shown);
			Assert.Equal(new object[] { "Label,50,40,World,20,3" }, Ui.Items(form));
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void AddPicturePlacesItAtTheClickAtItsPhysicalSizeWhereAClickFindsItAndACancelPlacesNothing()
		{
			// 96 x 48 pixels at 192 dpi: 12.7 x 6.35 mm.
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "picture192.png");
			Form1 form = Ui.Start();
			// The first file dialog is cancelled, so the click places no picture.
			Ui.Answer<Form>(d => Ui.Find<Button>(d, b => b.Text == "Cancel").PerformClick());
			Ui.Toolbar(form, "Add Picture");
			Ui.Click(form, Ui.Px(form, 20), Ui.Px(form, 60));
			Ui.Field<Panel>(form, "panel1").Refresh();
			Assert.Empty(Ui.Items(form));

			Ui.Answer<Form>(d =>
			{
				// The path goes into the empty combo box and Open accepts it.
				Ui.Find<ComboBox>(d, c => c.Text == "").Text = path;
				Ui.Find<Button>(d, b => b.Text == "Open").PerformClick();
			});
			Ui.Toolbar(form, "Add Picture");
			Ui.Click(form, Ui.Px(form, 20), Ui.Px(form, 60));
			// A double click on the picture adds no copy of it, and a click 25 pixels right of it
			// places the pending rectangle.
			Ui.DoubleClick(form, Ui.Px(form, 22), Ui.Px(form, 62));
			Ui.Answer<AddRect>(Ui.Ok);
			Ui.Toolbar(form, "Add Rectangle");
			Ui.Click(form, Ui.Px(form, 20 + 12.7) + 25, Ui.Px(form, 62));
			form.Close();

			Assert.Equal(new object[] { "Image,20,60," + path, "Rectangle,39,62,20,10" }, Ui.Items(form));
			Bitmap drawn = Ui.BackBuffer(form);
			Rectangle picture = new Rectangle(Ui.Px(form, 20), Ui.Px(form, 60), Ui.Px(form, 12.7), Ui.Px(form, 6.35));
			// The whole picture area is dark, give or take one ring of pixels, 2 × (width +
			// height).
			Assert.Equal(picture.Width * picture.Height, Ui.DarkPixels(drawn, picture), 2.0 * (picture.Width + picture.Height));
			// On a 96 dpi screen the 96 by 48 pixel picture spans 48 by 24 pixels; drawn pixel for
			// pixel it would reach into this strip and the one below.
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(picture.Right + 2, picture.Top, 20, picture.Height)));
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(picture.Left, picture.Bottom + 2, picture.Width, 20)));
			Assert.Empty(Ui.Unexpected);
		}
	}
}
