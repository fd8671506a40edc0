using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EditLabels.Tests
{
	/// <summary>Printer, page and view settings, config.xml, help, the about box and exit.</summary>
	public class SettingsTests
	{
		/// <summary>
		/// Reads the file from disk on every call, so each check sees what is there at that moment.
		/// </summary>
		static string Config()
		{
			return File.ReadAllText(Path.Combine(Ui.Folder, "config.xml"));
		}

		[Fact]
		public void SelectPrinterSavesTheChosenPrinter()
		{
			Form1 form = Ui.Start();
			// The answer is registered before the menu click because the click blocks inside the
			// modal dialog; the timer fires from within that dialog's message loop.
			Ui.Answer<Form>(d =>
			{
				Ui.Find<ComboBox>(d, c => true).SelectedItem = "Labels";
				Ui.Find<Button>(d, b => b.Text == "OK").PerformClick();
			});
			Ui.Menu(form, "menuItem13");
			form.Close();
			Assert.Contains("<printerName>Labels</printerName>", Config());
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void PageSetupSavesPaperAndOrientationAndResizesThePanel()
		{
			Form1 form = Ui.Start();
			Ui.Answer<Form>(d =>
			{
				Ui.Find<ComboBox>(d, "combobox_size").SelectedItem = "A5";
				Ui.Find<RadioButton>(d, "radio_landscape").Checked = true;
				Ui.Find<Button>(d, "button_ok").PerformClick();
			});
			Ui.Menu(form, "menuItem14");
			Panel panel = Ui.Field<Panel>(form, "panel1");
			// Forces a repaint before the back buffer's size is compared with the panel's.
			panel.Refresh();
			form.Close();

			Assert.Contains("<paperSize>A5</paperSize>", Config());
			Assert.Contains("<landscape>True</landscape>", Config());
			// A5 is 148 x 210 mm; landscape puts the 210 across.
			Assert.Equal(new Size(Ui.Px(form, 210), Ui.Px(form, 148)), panel.Size);
			// The back buffer must be resized along with the panel.
			Assert.Equal(panel.Size, Ui.BackBuffer(form).Size);
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void GridLinesToggleIsSavedReadBackAndDrawn()
		{
			Form1 form = Ui.Start();
			Rectangle corner = new Rectangle(0, 0, 40, 40);
			// With the grid on by default, the top-left 40 by 40 pixels hold grey dots.
			Assert.True(GreyPixels(Ui.BackBuffer(form), corner) > 0);
			Ui.Menu(form, "menuItem4");
			form.Close();
			Assert.Contains("<showGrid>False</showGrid>", Config());
			Assert.Equal(0, GreyPixels(Ui.BackBuffer(form), corner));

			// Open does not reset the folder, so this form loads the showGrid value saved above.
			form = Ui.Open();
			form.Close();
			Assert.False(Ui.Field<MenuItem>(form, "menuItem4").Checked);
			Assert.Equal(0, GreyPixels(Ui.BackBuffer(form), corner));
		}

		[Fact]
		public void RealtimePreviewToggleIsSavedReadBackAndShown()
		{
			Form1 form = Ui.Start();
			PictureBox preview = Ui.Field<PictureBox>(form, "pictureBox2");
			// Assert.Same checks that the picture box shows the buffer object itself, not a copy.
			Assert.Same(Ui.Field(form, "_previewBuffer"), preview.Image);
			Ui.Menu(form, "menuItem18");
			Assert.False(preview.Visible);
			form.Close();
			Assert.Contains("<showPreview>False</showPreview>", Config());

			form = Ui.Open();
			Assert.False(Ui.Field<MenuItem>(form, "menuItem18").Checked);
			Ui.Menu(form, "menuItem18");
			form.Close();
			Assert.True(Ui.Field<PictureBox>(form, "pictureBox2").Visible);
			Assert.Contains("<showPreview>True</showPreview>", Config());
		}

		[Fact]
		public void AboutShowsTheProgramText()
		{
			Form1 form = Ui.Start();
			string text = null;
			// The title and message text are captured before the box is closed, because the Menu
			// call returns only after that.
			Ui.Answer<Form>(d => { text = d.Text + ": " + Ui.Message(d); d.Close(); });
			Ui.Menu(form, "menuItem7");
			form.Close();
			Assert.Equal("About Label Editor: Label Editing Software\nCopyright 2004\nSample Labelworks Co", text);
		}

		[Fact]
		public void HelpContentsOpensLabelChmFromTheProgramsFolder()
		{
			string viewer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "helpviewer.sh");
			string opened = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "helpviewer.txt");
			// A stale file from an earlier run could otherwise pass the check.
			File.Delete(opened);
			// The help call runs this script, which is expected to write the path it was given
			// into helpviewer.txt.
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			Form1 form = Ui.Start();
			Ui.Menu(form, "menuItem6");
			form.Close();
			// The viewer runs as a separate process, so the test polls for up to 5 s.
			for (int wait = 0; wait < 50 && !File.Exists(opened); wait++)
				Thread.Sleep(100);

			// The program's folder is the test host's here; the build puts Label.chm beside EditLabels.exe.
			Assert.Equal(Path.Combine(Application.StartupPath, "Label.chm"), File.ReadAllText(opened));
			Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Label.chm")));
			Assert.Empty(Ui.Unexpected);
		}

		[Fact]
		public void ExitClosesTheForm()
		{
			Form1 form = Ui.Start();
			Ui.Menu(form, "menuItem2");
			// Exit must dispose the form and leave no forms open.
			Assert.True(form.IsDisposed);
			Assert.Empty(Application.OpenForms);
		}

		[Fact]
		public void LoadConfigReadsEachSettingAndSwapsTheSizesForLandscape()
		{
			Ui.Reset();
			Directory.CreateDirectory(Ui.Folder);
			// Writing config.xml before Open makes Form1 load these values instead of writing
			// first-start defaults.
			File.WriteAllLines(Path.Combine(Ui.Folder, "config.xml"), new[]
			{
				"<config>",
				"    <databaseName>labels.mdb</databaseName>",
				"    <printerName>Labels</printerName>",
				"    <paperSize>A5</paperSize>",
				"    <landscape>True</landscape>",
				"    <showGrid>False</showGrid>",
				"    <showPreview>False</showPreview>",
				"</config>"
			});
			Form1 form = Ui.Open();
			form.Close();
			PrintDocument document = Ui.Field<PrintDocument>(form, "printDocument1");

			Assert.Equal("labels.mdb", Ui.Field(form, "databaseName"));
			Assert.Equal("Labels", document.PrinterSettings.PrinterName);
			Assert.Equal("A5", document.DefaultPageSettings.PaperSize.PaperName);
			Assert.True(document.DefaultPageSettings.Landscape);
			// Landscape swaps A5's sizes, so 210 mm runs across and 148 mm down.
			Assert.Equal(new Size(Ui.Px(form, 210), Ui.Px(form, 148)), Ui.Field<Panel>(form, "panel1").Size);
			Assert.False(Ui.Field<MenuItem>(form, "menuItem4").Checked);
			Assert.False(Ui.Field<MenuItem>(form, "menuItem18").Checked);
			Assert.Empty(Ui.Unexpected);
		}

		/// <summary>
		/// Counts pixels with red below 200 that are not dark. For example, (128,128,128) counts as
		/// grid grey, while black shape pixels and white background do not.
		/// </summary>
		static int GreyPixels(Bitmap image, Rectangle area)
		{
			int count = 0;
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
				{
					Color color = image.GetPixel(x, y);
					if (color.R < 200 && !Ui.Dark(color))
						count++;
				}
			return count;
		}
	}
}
