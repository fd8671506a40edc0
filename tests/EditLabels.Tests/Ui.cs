using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EditLabels.Tests
{
	/// <summary>
	/// Drives Form1 as a user does: its controls raise the events that InitializeComponent joins
	/// to its handlers, and modal dialogs are answered from a timer. Any other dialog that opens
	/// is closed after a few seconds and its text kept in Unexpected, so a fault fails a test
	/// instead of hanging it.
	/// </summary>
	static class Ui
	{
		public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VALNEVIK Label Printing");
		public static readonly List<string> Unexpected = new List<string>();
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>Removes config.xml and label.txt, then writes the given label.txt lines.</summary>
		public static void Reset(params string[] items)
		{
			Unexpected.Clear();
			if (Directory.Exists(Folder))
				Directory.Delete(Folder, true);
			if (items.Length > 0)
			{
				Directory.CreateDirectory(Folder);
				File.WriteAllLines(Path.Combine(Folder, "label.txt"), items);
			}
		}

		/// <summary>Creates and shows Form1 as Main does.</summary>
		public static Form1 Open()
		{
			Form1 form = null;
			Guard(() => { form = new Form1(); form.Show(); });
			return form;
		}

		public static Form1 Start(params string[] items)
		{
			Reset(items);
			return Open();
		}

		public static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, Any).GetValue(owner);
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)Field(owner, name);
		}

		public static object[] Items(Form1 form)
		{
			return Field<ArrayList>(form, "labelItems").ToArray();
		}

		public static Bitmap BackBuffer(Form1 form)
		{
			return Field<Bitmap>(form, "_backBuffer");
		}

		/// <summary>Millimetres to panel pixels at the DPI the form uses.</summary>
		public static int Px(Form1 form, double mm)
		{
			return Convert.ToInt32(mm * Field<int>(form, "DPIsetting") / 25.4);
		}

		public static void Toolbar(Form1 form, string text)
		{
			ToolBar toolBar = Field<ToolBar>(form, "toolBar1");
			foreach (ToolBarButton button in toolBar.Buttons)
				if (button.Text == text)
					Guard(() => Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(button)));
		}

		public static void Menu(Form1 form, string menuItem)
		{
			Guard(() => Field<MenuItem>(form, menuItem).PerformClick());
		}

		public static void Click(Form1 form, int x, int y, int clicks = 1)
		{
			Guard(() => Raise(Field(form, "panel1"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0)));
		}

		/// <summary>A double click: the first press, then the second with a click count of 2.</summary>
		public static void DoubleClick(Form1 form, int x, int y)
		{
			Click(form, x, y);
			Click(form, x, y, 2);
		}

		public static void Drag(Form1 form, int x, int y)
		{
			Guard(() => Raise(Field(form, "panel1"), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)));
		}

		public static void Key(Form1 form, Keys key)
		{
			Guard(() => Raise(form, "OnKeyDown", new KeyEventArgs(key)));
		}

		/// <summary>
		/// When a visible form of type T opens, hands the topmost one to answer, which fills and
		/// closes it.
		/// </summary>
		public static void Answer<T>(Action<T> answer) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form top = null;
				foreach (Form open in Application.OpenForms)
					if (open is T && open.Modal)
						top = open;
				if (top != null)
				{
					timer.Dispose();
					answer((T)top);
				}
			};
			timer.Start();
		}

		public static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T && match((T)child))
					return (T)child;
				T found = Find(child, match);
				if (found != null)
					return found;
			}
			return null;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return Find<T>(parent, c => c.Name == name);
		}

		public static void Ok(Form dialog)
		{
			((Button)dialog.AcceptButton).PerformClick();
		}

		/// <summary>The text a message box shows.</summary>
		public static string Message(Form box)
		{
			return (string)Field(box, "msgbox_text");
		}

		public static bool Dark(Color color)
		{
			return color.R < 64 && color.G < 64 && color.B < 64;
		}

		public static int DarkPixels(Bitmap image, Rectangle area)
		{
			int count = 0;
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
					if (Dark(image.GetPixel(x, y)))
						count++;
			return count;
		}

		static void Raise(object control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, Any, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		static void Guard(Action action)
		{
			Timer guard = new Timer();
			guard.Interval = 4000;
			guard.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open.Modal)
					{
						Unexpected.Add(open.Text + ": " + (open.GetType().GetField("msgbox_text", Any) != null ? Message(open) : ""));
						open.Close();
						return;
					}
			};
			guard.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				guard.Dispose();
			}
		}
	}
}
