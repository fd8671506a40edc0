/*
 * Starts the main form on given item strings and checks, through clicks, drags and keys, which
 * item is selected, where it moves, what Delete and Save leave and how far a click reaches around
 * an item. Selection is read from the form's highlighted field, which holds the selected item's
 * string.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	/// <summary>Selecting, moving, deleting and saving items, and where a click finds them.</summary>
	public class EditTests
	{
		[Fact]
		public void AClickSelectsAnItemAndDraggingMovesItToThePointer()
		{
			Form1 form = Ui.Start("Rectangle,50,50,30,5");
			Ui.Click(form, Ui.Px(form, 60), Ui.Px(form, 52));
			// The point 60, 52 lies inside the rectangle at 50, 50 of 30 by 5, so the click
			// selects it.
			Assert.Equal("Rectangle,50,50,30,5", Ui.Field(form, "highlighted"));

			Ui.Drag(form, Ui.Px(form, 120), Ui.Px(form, 150));
			// A press on no item then drags nothing.
			Ui.Click(form, Ui.Px(form, 20), Ui.Px(form, 20));
			Ui.Drag(form, Ui.Px(form, 30), Ui.Px(form, 30));
			form.Close();
			// The stored point follows the pointer itself: pressed at 60, 52 and dragged to 120,
			// 150, it becomes 120, 150, not 110, 148.
			Assert.Equal(new object[] { "Rectangle,120,150,30,5" }, Ui.Items(form));
		}

		[Fact]
		public void DeleteRemovesTheSelectedItem()
		{
			Form1 form = Ui.Start("Rectangle,50,50,30,5", "Rectangle,50,100,30,5");
			// Only the second rectangle, at 50, 100 of 30 by 5, holds the point 60, 102, so Delete
			// removes it alone.
			Ui.Click(form, Ui.Px(form, 60), Ui.Px(form, 102));
			Ui.Key(form, Keys.Delete);
			form.Close();
			Assert.Equal(new object[] { "Rectangle,50,50,30,5" }, Ui.Items(form));
		}

		[Fact]
		public void SaveWritesTheItemsInOrderAndTheNextStartLoadsThem()
		{
			string[] items = { "Rectangle,10,10,30,5", "Label,53,40,Hello,12,0", "Barcode,106,66,ABC123,Code 39,0" };
			Form1 form = Ui.Start(items);
			// A drag with nothing selected changes nothing.
			Ui.Drag(form, Ui.Px(form, 100), Ui.Px(form, 100));
			// Removing the file first means what is read back can only come from Save.
			File.Delete(Path.Combine(Ui.Folder, "label.txt"));
			Ui.Toolbar(form, "Save");
			form.Close();
			Assert.Equal(items, File.ReadAllLines(Path.Combine(Ui.Folder, "label.txt")));

			form = Ui.Open();
			form.Close();
			Assert.Equal(items, Ui.Items(form));
		}

		[Fact]
		public void AClickNearTheEdgePlacesAndAClickBesideAnItemSelectsIt()
		{
			Form1 form = Ui.Start("Rectangle,50,50,30,5", "Rectangle,50,100,30,5");
			Panel panel = Ui.Field<Panel>(form, "panel1");
			Ui.Answer<AddRect>(Ui.Ok);
			Ui.Toolbar(form, "Add Rectangle");
			Ui.Click(form, panel.Width - 5, panel.Height - 5);
			int dpi = Ui.Field<int>(form, "DPIsetting");
			// The expected point is the click in pixels turned to whole millimetres: at 96 dpi,
			// 595 pixels gives 595 × 25.4 / 96 = 157.4, stored as 157.
			string corner = Convert.ToInt32((panel.Width - 5) * 25.4 / dpi) + "," + Convert.ToInt32((panel.Height - 5) * 25.4 / dpi);
			Assert.Equal("Rectangle," + corner + ",20,10", Ui.Items(form)[2]);

			// Five pixels left of the first item, then five above the second. A double click
			// beside an item edits nothing and adds no copy.
			Ui.Click(form, Ui.Px(form, 50) - 5, Ui.Px(form, 52));
			Assert.Equal("Rectangle,50,50,30,5", Ui.Field(form, "highlighted"));
			Ui.Click(form, Ui.Px(form, 50) - 5, Ui.Px(form, 52), 2);
			Assert.Equal(3, Ui.Items(form).Length);
			Ui.Click(form, Ui.Px(form, 60), Ui.Px(form, 100) - 5);
			form.Close();
			Assert.Equal("Rectangle,50,100,30,5", Ui.Field(form, "highlighted"));
			Assert.Empty(Ui.Unexpected);
		}

		[Theory]
		[InlineData("Label,100,100,Turned,14,1", -1, 1)]
		[InlineData("Label,100,100,Turned,14,2", -1, -1)]
		[InlineData("Label,100,100,Turned,14,3", 1, -1)]
		[InlineData("Barcode,100,100,ROT1,Code 128,1", -1, 1)]
		public void ATurnedItemIsDrawnAboutItsPointAndAClickThereSelectsIt(string item, int right, int down)
		{
			Form1 form = Ui.Start(item);
			int x = Ui.Px(form, 100), y = Ui.Px(form, 100), side = Ui.Px(form, 8);
			Bitmap drawn = Ui.BackBuffer(form);
			// Each turn puts the drawing in one quadrant about the point: a turn of 1 lies left of
			// it and below.
			Assert.True(Ui.DarkPixels(drawn, new Rectangle(right < 0 ? x - side : x, down < 0 ? y - side : y, side, side)) > 20);
			Assert.Equal(0, Ui.DarkPixels(drawn, new Rectangle(0, 0, Ui.Px(form, 60), Ui.Px(form, 60))));

			Ui.Click(form, x + 5 * right, y + 5 * down);
			form.Close();
			Assert.Equal(item, Ui.Field(form, "highlighted"));
		}

		[Theory]
		[InlineData("Label,50,50,TEST,16,0")]
		[InlineData("Barcode,50,50,TEST,Code 128,0")]
		public void AClickTenMillimetresBesideALabelOrBarcodePlacesThePendingItem(string item)
		{
			Form1 form = Ui.Start(item);
			Bitmap drawn = Ui.BackBuffer(form);
			int end = Ui.Px(form, 50);
			while (Ui.DarkPixels(drawn, new Rectangle(end, Ui.Px(form, 50), 20, Ui.Px(form, 5))) > 0)
				end++;
			// end is the first pixel column after which a 20-pixel window at the item's height
			// holds nothing dark; ten millimetres more lies clear of the item.
			int mm = Convert.ToInt32(end * 25.4 / Ui.Field<int>(form, "DPIsetting")) + 10;
			Ui.Answer<AddRect>(Ui.Ok);
			Ui.Toolbar(form, "Add Rectangle");
			// Under Mono the first click after a dialog that MouseDown opened comes with a click count of 2.
			Ui.Click(form, Ui.Px(form, mm), Ui.Px(form, 52), 2);
			form.Close();

			// The item keeps its place and the rectangle lands at the click, so a click ten
			// millimetres past the drawing does not select the item.
			Assert.Equal(new object[] { item, "Rectangle," + mm + ",52,20,10" }, Ui.Items(form));
			Assert.Empty(Ui.Unexpected);
		}
	}
}
