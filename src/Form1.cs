using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;

namespace EditLabels
{
	/// <summary>
	/// Main form of the label designer. Each item on the label is one comma-separated string in
	/// labelItems, with coordinates in millimetres: "Rectangle,x,y,w,h",
	/// "Label,x,y,text,size,angle", "Barcode,x,y,text,type,angle" or "Image,x,y,path". Several
	/// handlers tell the kinds apart by field count (4, 5 or 6), so a value containing a comma
	/// changes how its item is read.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Indexed by character code, so only codes below 100 fit. Only the entries set in FillBC39
		/// are non-null. Each entry has nine characters, '1' for a wide element and '0' for a
		/// narrow one.
		/// </summary>
		String[] BC39 = new String[100];

		String databaseName = "";
		String pathToConfig = "";

		const int SRCCOPY = 0xcc0020;
		/// <summary>
		/// Pixels per inch used for every millimetre-to-pixel conversion. It stays 72 until
		/// LoadConfig or a size textbox reads DpiX.
		/// </summary>
		int DPIsetting = 72;

		// System components
		private Lyquidity.UtilityLibrary.Controls.RulerControl rulerControl1;
		private Lyquidity.UtilityLibrary.Controls.RulerControl rulerControl2;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;

		// Double buffers
		System.Drawing.Bitmap _backBuffer;
		System.Drawing.Bitmap _tempBuffer;
		System.Drawing.Bitmap _previewBuffer;

		// Label details
		String labelString = " ";
		String sizeString = "A";
		String angle = "0";
		bool found = false;
		object highlighted = "";

		// Label colors
		SolidBrush BlackBrush = new SolidBrush(System.Drawing.Color.Black);
		SolidBrush WhiteBrush = new SolidBrush(System.Drawing.Color.WhiteSmoke);
		Pen BlackPen = new Pen(System.Drawing.Color.Black);
		SolidBrush GreyBrush = new SolidBrush(System.Drawing.Color.Gray);
		Pen GreyPen = new Pen(System.Drawing.Color.Gray);
		SolidBrush BlueBrush = new SolidBrush(System.Drawing.Color.LightBlue);
		Pen BluePen = new Pen(System.Drawing.Color.LightBlue);

		/// <summary>
		/// Values 0 to 3 mark a pending add of a rectangle, label, barcode or picture on the next
		/// click. Any value of 4 or more means nothing is pending; 10 at start and 15 after a
		/// placement both mean that.
		/// </summary>
		int itemToAdd = 10;
		System.Collections.ArrayList labelItems = new System.Collections.ArrayList();
		System.Collections.ArrayList undoItems = new System.Collections.ArrayList();

		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.PictureBox pictureBox2;
		PictureBox pictureBox1 = new PictureBox();
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.TextBox textBox2;
		
		/// <summary>
		/// Set to the item to draw in blue. DrawLabel resets it to ",,," after each paint, so a
		/// highlight lasts for one paint only.
		/// </summary>
		object addHighlight = new System.Object();
		/// <summary>
		/// Holds the item that was highlighted during the most recent paint. The paint after that
		/// sets it to ",,,", which matches no stored item, so Delete only acts before the next
		/// repaint.
		/// </summary>
		object handleToDelete = new System.Object();

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.rulerControl1 = new Lyquidity.UtilityLibrary.Controls.RulerControl();
			this.rulerControl2 = new Lyquidity.UtilityLibrary.Controls.RulerControl();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.panel2 = new System.Windows.Forms.Panel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			
			this.panel1.Location = new System.Drawing.Point(24, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(384, 320);
			this.panel1.TabIndex = 0;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);

			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.textBox1.Location = new System.Drawing.Point(752, 64);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(56, 30);
			this.textBox1.TabIndex = 1;
			this.textBox1.TabStop = false;
			this.textBox1.Text = "100";
			this.textBox1.Visible = false;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);

			// 
			// textBox2
			// 
			this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.textBox2.Location = new System.Drawing.Point(752, 104);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(56, 30);
			this.textBox2.TabIndex = 3;
			this.textBox2.TabStop = false;
			this.textBox2.Text = "100";
			this.textBox2.Visible = false;
			this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
			
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem1,
																					   this.menuItem19,
																					   this.menuItem3,
																					   this.menuItem5});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem9,
																					   this.menuItem13,
																					   this.menuItem14,
																					   this.menuItem15,
																					   this.menuItem16,
																					   this.menuItem17,
																					   this.menuItem2});
			this.menuItem1.Text = "&File";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem10,
																					   this.menuItem11});
			this.menuItem9.Text = "Printer &Type";
			this.menuItem9.Visible = false;
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "Godex Label Printer";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 1;
			this.menuItem11.Text = "ESC/POS Receipt Printer";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 1;
			this.menuItem13.Text = "Se&lect Printer";
			this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 2;
			this.menuItem14.Text = "Page &Setup";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 3;
			this.menuItem15.Text = "Print Previe&w";
			this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 4;
			this.menuItem16.Text = "&Print Test Label";
			this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 5;
			this.menuItem17.Text = "&Save Label Format";
			this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "E&xit";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 1;
			this.menuItem19.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem20});
			this.menuItem19.Text = "&Edit";
			this.menuItem19.Visible = false;
			// 
			// menuItem20
			// 
			this.menuItem20.Enabled = false;
			this.menuItem20.Index = 0;
			this.menuItem20.Text = "&Undo";
			this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);

			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem4,
																					   this.menuItem18});
			this.menuItem3.Text = "&View";
			// 
			// menuItem4
			// 
			this.menuItem4.Checked = true;
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "Grid Lines";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);

			// 
			// menuItem18
			// 
			this.menuItem18.Checked = true;
			this.menuItem18.Index = 1;
			this.menuItem18.Text = "Realtime Preview";
			this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);

			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItem6,
																					   this.menuItem7});
			this.menuItem5.Text = "Help";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 0;
			this.menuItem6.Text = "Contents";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "About";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// rulerControl1
			// 
			this.rulerControl1.DivisionMarkFactor = 5;
			this.rulerControl1.Divisions = 10;
			this.rulerControl1.ForeColor = System.Drawing.Color.Black;
			this.rulerControl1.Location = new System.Drawing.Point(24, 0);
			this.rulerControl1.MajorInterval = 1;
			this.rulerControl1.MiddleMarkFactor = 3;
			this.rulerControl1.MouseTrackingOn = true;
			this.rulerControl1.Name = "rulerControl1";
			this.rulerControl1.Orientation = Lyquidity.UtilityLibrary.Controls.enumOrientation.Horizontal;
			this.rulerControl1.RulerAlignment = Lyquidity.UtilityLibrary.Controls.enumRulerAlignment.BottomOrRight;
			this.rulerControl1.ScaleMode = Lyquidity.UtilityLibrary.Controls.enumScaleMode.Inches;
			this.rulerControl1.Size = new System.Drawing.Size(400, 24);
			this.rulerControl1.StartValue = 0;
			this.rulerControl1.TabIndex = 17;
			this.rulerControl1.Text = "rulerControl1";
			this.rulerControl1.VerticalNumbers = false;
			this.rulerControl1.ZoomFactor = 1.24;
			// 
			// rulerControl2
			// 
			this.rulerControl2.DivisionMarkFactor = 5;
			this.rulerControl2.Divisions = 10;
			this.rulerControl2.ForeColor = System.Drawing.Color.Black;
			this.rulerControl2.Location = new System.Drawing.Point(0, 24);
			this.rulerControl2.MajorInterval = 1;
			this.rulerControl2.MiddleMarkFactor = 3;
			this.rulerControl2.MouseTrackingOn = true;
			this.rulerControl2.Name = "rulerControl2";
			this.rulerControl2.Orientation = Lyquidity.UtilityLibrary.Controls.enumOrientation.Vertical;
			this.rulerControl2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rulerControl2.RulerAlignment = Lyquidity.UtilityLibrary.Controls.enumRulerAlignment.BottomOrRight;
			this.rulerControl2.ScaleMode = Lyquidity.UtilityLibrary.Controls.enumScaleMode.Inches;
			this.rulerControl2.Size = new System.Drawing.Size(24, 319);
			this.rulerControl2.StartValue = 0;
			this.rulerControl2.TabIndex = 18;
			this.rulerControl2.Text = "rulerControl2";
			this.rulerControl2.VerticalNumbers = false;
			this.rulerControl2.ZoomFactor = 1.24;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Location = new System.Drawing.Point(108, 160);
			this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
			this.printPreviewDialog1.Visible = false;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			// 
			// pageSetupDialog1
			// 
			this.pageSetupDialog1.Document = this.printDocument1;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 709);
			this.splitter1.TabIndex = 22;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.rulerControl1);
			this.panel2.Controls.Add(this.rulerControl2);
			this.panel2.Location = new System.Drawing.Point(8, 48);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(856, 504);
			this.panel2.TabIndex = 23;
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.toolBarButton1,
																						 this.toolBarButton2,
																						 this.toolBarButton3,
																						 this.toolBarButton5,
																						 this.toolBarButton4,
																						 this.toolBarButton6,
																						 this.toolBarButton7,
																						 this.toolBarButton8});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new System.Drawing.Point(8, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(1020, 45);
			this.toolBar1.TabIndex = 24;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 4;
			this.toolBarButton1.Text = "Save";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 2;
			this.toolBarButton2.Text = "Print";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 3;
			this.toolBarButton3.Text = "Preview";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 0;
			this.toolBarButton4.Text = "Add Rectangle";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 5;
			this.toolBarButton6.Text = "Add Label";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 1;
			this.toolBarButton7.Text = "Add Barcode";
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 6;
			this.toolBarButton8.Text = "Add Picture";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(848, 56);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(152, 160);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 25;
			this.pictureBox2.TabStop = false;
			
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(1028, 709);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Edit Labels";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Windows Forms and its common dialogs need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Fills the Code 39 pattern table. It must run before DrawCode39Barcode, or every lookup
		/// returns null.
		/// </summary>
		void FillBC39()
		{
			BC39[32] = "011000100";
			BC39[36] = "010101000";
			BC39[37] = "000101010";
			BC39[42] = "010010100";
			BC39[43] = "010001010";
			BC39[45] = "010000101";
			BC39[46] = "110000100";
			BC39[47] = "010100010";
			BC39[48] = "000110100";
			BC39[49] = "100100001";
			BC39[50] = "001100001";
			BC39[51] = "101100000";
			BC39[52] = "000110001";
			BC39[53] = "100110000";
			BC39[54] = "001110000";
			BC39[55] = "000100101";
			BC39[56] = "100100100";
			BC39[57] = "001100100";
			BC39[65] = "100001001";
			BC39[66] = "001001001";
			BC39[67] = "101001000";
			BC39[68] = "000011001";
			BC39[69] = "100011000";
			BC39[70] = "001011000";
			BC39[71] = "000001101";
			BC39[72] = "100001100";
			BC39[73] = "001001100";
			BC39[74] = "000011100";
			BC39[75] = "100000011";
			BC39[76] = "001000011";
			BC39[77] = "101000010";
			BC39[78] = "000010011";
			BC39[79] = "100010010";
			BC39[80] = "001010010";
			BC39[81] = "000000111";
			BC39[82] = "100000110";
			BC39[83] = "001000110";
			BC39[84] = "000010110";
			BC39[85] = "110000001";
			BC39[86] = "011000001";
			BC39[87] = "111000000";
			BC39[88] = "010010001";
			BC39[89] = "110010000";
			BC39[90] = "011010000";

		}

		/// <summary>
		/// Draws a Code 39 barcode scaled to fit width pixels, with "*" added at each end. Each
		/// character gives nine alternating elements followed by a narrow gap. Any exception, such
		/// as a character code of 100 or more, is written to Trace, so drawing stops partway
		/// instead of breaking the paint.
		/// </summary>
		public void DrawCode39Barcode(Graphics g, string stringText, bool humanreadableChar, int width, int height, int minycordinate, float NextBar, bool highlighted)
		{
			try
			{
				// define pen colours
				Pen BlackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
				Pen WhitePen = new System.Drawing.Pen(System.Drawing.Color.White);
				SolidBrush WhiteBrush = new SolidBrush(System.Drawing.Color.White);
				SolidBrush BlackBrush = new SolidBrush(System.Drawing.Color.Black);
				// Keeps the starting x so the human-readable text lines up with the first bar.
				float textnextbar = NextBar;

				int Barcodeheight = height;

				// Swaps the local brush and pen for the shared blue ones, so the bars and text of
				// a highlighted barcode draw blue.
				if (highlighted == true)
				{
					BlackBrush = BlueBrush;
					BlackPen = BluePen;
				}

				//define the str bar modules
				// Relative element widths: narrow bar 20, wide bar 55, inter-character gap 35. One
				// character is 6*20 + 3*55 + 35 = 320 units.
				float narrowbarunits = 20;
				float widebarunits = 55;
				float narrowspaceunits = 35;

				// start and stop barcode string 
				string stringTexttemp = "*" + stringText + "*";
				// define the start with white space to be black bar or draw barcode.
				// it must be black at the start so that the white bar will draw over it to make the first white space.
				string StartBar = "White";

				// calculate narrow and wide bar widths
				float barcodelength = (stringTexttemp.Length) * ((6*narrowbarunits) + (3*widebarunits) + (narrowspaceunits));
				// Scales the units to the requested width. For "AB", which becomes "*AB*", the
				// length is 4*320 = 1280. With width 640 the multiplier is 0.5, so narrow is 10,
				// wide is 27.5 and the gap is 17.5.
				float multiplier = width / barcodelength;

				float narrowbarwidth = narrowbarunits * multiplier;
				float widebarwidth = widebarunits * multiplier;
				float narrowspacewidth = narrowspaceunits * multiplier;

				// draw barcode
				for(int textcharnum = 1; textcharnum <= (stringTexttemp.Length); textcharnum++)
				{
					// Strings.Mid and Strings.Asc are 1-based, which is why the loop runs from 1
					// to Length.
					string BarCodeStripes = BC39[Strings.Asc(Strings.Mid(stringTexttemp, textcharnum, 1))];
					System.Diagnostics.Trace.WriteLine("Stripes = " + BarCodeStripes);

					// Nine elements per character. StartBar starts as "White" and is flipped
					// before each element, so the first element of every character is black.
					for(int barnum = 1; barnum < 10; barnum++)
					{
						// get the nth char for narrow or wide
						string BarWidth = Strings.Mid(BarCodeStripes, barnum, 1);

						// change the bar from white to black or from black to white
						if(StartBar == "White") 
							StartBar = "Black";
						else
							StartBar = "White";

						// '1' draws a wide element and '0' a narrow one. Any other character draws
						// nothing but still flips the colour.
						if(BarWidth == "1")
						{
							if(StartBar == "White")
							{
								g.DrawRectangle(WhitePen, NextBar, minycordinate, widebarwidth, Barcodeheight);
								g.FillRectangle(WhiteBrush, NextBar, minycordinate, widebarwidth, Barcodeheight);
							}
							else
							{
								g.DrawRectangle(BlackPen, NextBar, minycordinate, widebarwidth, Barcodeheight);
								g.FillRectangle(BlackBrush, NextBar, minycordinate, widebarwidth, Barcodeheight);
							}
							NextBar = NextBar + widebarwidth;
						}
						else if (BarWidth == "0")
						{
							if(StartBar == "White")
							{
								g.DrawRectangle(WhitePen, NextBar, minycordinate, narrowbarwidth, Barcodeheight);
								g.FillRectangle(WhiteBrush, NextBar, minycordinate, narrowbarwidth, Barcodeheight);
							}
							else
							{
								g.DrawRectangle(BlackPen, NextBar, minycordinate, narrowbarwidth, Barcodeheight);
								g.FillRectangle(BlackBrush, NextBar, minycordinate, narrowbarwidth, Barcodeheight);
							}
							NextBar = NextBar + narrowbarwidth;
						}
					}

					// the last white space
					if(StartBar == "White")
						StartBar = "Black";
					else
						StartBar = "White";

					// drw the white space
					if(StartBar == "White")
					{
						g.DrawRectangle(WhitePen, NextBar, minycordinate, narrowspacewidth, Barcodeheight);
						g.FillRectangle(WhiteBrush, NextBar, minycordinate, narrowspacewidth, Barcodeheight);
					}
					else
					{
						g.DrawRectangle(BlackPen, NextBar, minycordinate, narrowspacewidth, Barcodeheight);
						g.FillRectangle(BlackBrush, NextBar, minycordinate, narrowspacewidth, Barcodeheight);
					}

					// The gap after each character flips colour like an element, so StartBar must
					// be back to "White" after nine elements plus the gap.
					NextBar = NextBar + (narrowspacewidth);

				}

				// The text is drawn just below the bars, starting at the first bar.
				if(humanreadableChar == true)
				{
					Font HumFont = new Font("Arial" , 14);
					g.DrawString(stringText, HumFont, BlackBrush, textnextbar, minycordinate + Barcodeheight);
				}
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
			}
		}

		public void DrawCode128BBarcode(Graphics g, string stringText, bool humanreadableChar, int width, int height, int minycordinate, float NextBar, bool highlighted)
		{
			// Calculates the barcode width
			int[] SizeArray = {0,15,30,45,60};
			// Total modules are 11 per character plus 35 for start, check and stop, each 15 units
			// wide. For 3 characters: (33 + 35) * 15 = 1020 units. With width 340 the multiplier
			// is 1/3.
			float  BarcodeWidth = ((11 * stringText.Length) + 35)*SizeArray[1];
			// width is an int, but BarcodeWidth is a float, so this is a float division and small
			// widths do not truncate to 0.
			float  BarcodeSizeMultiplier = width / BarcodeWidth;

			// Create the bar widths
			float[] SizeItem = {SizeArray[0]*BarcodeSizeMultiplier, SizeArray[1]*BarcodeSizeMultiplier, SizeArray[2]*BarcodeSizeMultiplier, SizeArray[3]*BarcodeSizeMultiplier, SizeArray[4]*BarcodeSizeMultiplier};


			Pen BlackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
			Pen WhitePen = new System.Drawing.Pen(System.Drawing.Color.White);
			SolidBrush WhiteBrush = new SolidBrush(System.Drawing.Color.White);
			SolidBrush BlackBrush = new SolidBrush(System.Drawing.Color.Black);

			if(highlighted == true)
			{
				BlackBrush = BlueBrush;
				BlackPen = BluePen;
			}


			float textnextbar = NextBar;

			int Barcodeheight = height;

			// Symbol values as text, in the same order as SymbolCharacters and SymbolPatterns.
			string[] SymbolValues = {"0","1","2","3","4",
										   "5","6","7","8","9",
										   "10","11","12","13","14",
										   "15","16","17","18","19",
										   "20","21","22","23","24",
										   "25","26","27","28","29",
										   "30","31","32","33","34",
										   "35","36","37","38","39",
										   "40","41","42","43","44",
										   "45","46","47","48","49",
										   "50","51","52","53","54",
										   "55","56","57","58","59",
										   "60","61","62","63","64",
										   "65","66","67","68","69",
										   "70","71","72","73","74",
										   "75","76","77","78","79",
										   "80","81","82","83","84",
										   "85","86","87","88","89",
										   "90","91","92","93","94",
										   "95","96","97","98","99",
										   "100","101","102","103","104",
										   "105","106"};

			// Lookup is by single-character equality, so multi-character entries such as "DEL" or
			// "Start B" can never match input text.
			string[] SymbolCharacters = {" ","!",'"'.ToString(),"#","$","%","&","'","(",")",
											"*","+",",","-",".","/","0","1","2","3",
											"4","5","6","7","8","9",":",";","<","=",
											">","?","@","A","B","C","D","E","F","G",
											"H","I","J","K","L","M","N","O","P","Q",
											"R","S","T","U","V","W","X","Y","Z","[",
											"\\","]","^","_","`","a","b","c","d","e",
											"f","g","h","i","j","k","l","m","n","o",
											"p","q","r","s","t","u","v","w","x","y",
											"z","{","|","}","~","DEL","FNC 3","FNC 2","SHIFT","CODE C",
											"FNC 4","CODE A","FNC 1","Start A","Start B","Start C","Stop"};

			// Each digit is a bar or space width in modules. They are read as alternating black
			// and white, starting with black.
			string[] SymbolPatterns = {"212222", "222122", "222221", "121223", "121322",
										 "131222", "122213", "122312", "132212", "221213",
										 "221312", "231212", "112232", "122132", "122231",
										 "113222", "123122", "123221", "223211", "221132",
										 "221231", "213212", "223112", "312131", "311222",
										 "321122", "321221", "312212", "322112", "322211",
										 "212123", "212321", "232121", "111323", "131123",
										 "131321", "112313", "132113", "132311", "211313",
										 "231113", "231311", "112133", "112331", "132131",
										 "113123", "113321", "133121", "313121", "211331",
										 "231131", "213113", "213311", "213131", "311123",
										 "311321", "331121", "312113", "312311", "332111",
										 "314111", "221411", "431111", "111224", "111422",
										 "121124", "121421", "141122", "141221", "112214",
										 "112412", "122114", "122411", "142112", "142211",
										 "241211", "221114", "413111", "241112", "134111",
										 "111242", "121142", "121241", "114212", "124112",
										 "124211", "411212", "421112", "421211", "212141",
										 "214121", "412121", "111143", "111341", "131141",
										 "114113", "114311", "411113", "411311", "113141",
										 "114131", "311141", "411131", "211412", "211214",
										 "211232", "2331112"};
			string character;
			// The stop pattern has seven digits, so the barcode ends on a black bar.
			string stopstring = "2331112";

			//left buffer
			string string128 = "211214";

			// The checksum starts at 104. Each character's value is added, weighted by its 1-based
			// position.
			long totalchecksum = 104;
			long checkcode;

			for(int textcharnum = 1; textcharnum <= (stringText.Length); textcharnum++)
			{
				character = Strings.Mid(stringText, textcharnum, 1);
				//find the value index in the array
				int charindex = 0;

				// Linear search. If there is no match, charindex ends at SymbolCharacters.Length.
				while((charindex < SymbolCharacters.Length) && (character != SymbolCharacters[charindex]))
					charindex = charindex + 1;

				// An unmatched character falls back to entry 0 for both its pattern and its
				// checksum value.
				if(charindex < SymbolCharacters.Length)
				{
					string128 = string128 + SymbolPatterns[charindex];
					totalchecksum = totalchecksum + (System.Convert.ToInt64(SymbolValues[charindex])*textcharnum);
				}
				else
				{
					string128 = string128 + SymbolPatterns[0];
					totalchecksum = totalchecksum + (System.Convert.ToInt64(SymbolValues[0])*textcharnum);
				}
			}

			// This is totalchecksum mod 103. For "A", whose index is 33: 104 + 33*1 = 137, and 137
			// mod 103 = 34, so SymbolPatterns[34] is appended.
			checkcode = totalchecksum - ((totalchecksum / 103)*103);

			// add checkcode
			string128 = string128 + SymbolPatterns[checkcode] + stopstring;

			// draw barcode
			string StartBar = "Black";

			for(int textcharnum = 1; textcharnum <= (string128.Length); textcharnum++)
			{
				//change the current character to number
				string currentchar = Strings.Mid(string128, textcharnum, 1);
				// Each digit indexes SizeItem, so digit d gives a bar d*15*multiplier wide. With
				// the 3-character example, a '1' is 5 pixels.
				int index = Convert.ToInt32(currentchar);

				if(StartBar == "White")
				{
					g.DrawRectangle(WhitePen, NextBar, minycordinate, SizeItem[index], Barcodeheight);
					g.FillRectangle(WhiteBrush, NextBar, minycordinate, SizeItem[index], Barcodeheight);
					StartBar = "Black";
				}
				else
				{
					g.DrawRectangle(BlackPen, NextBar, minycordinate, SizeItem[index], Barcodeheight);
					g.FillRectangle(BlackBrush, NextBar, minycordinate, SizeItem[index], Barcodeheight);
					StartBar = "White";
				}

				NextBar = NextBar + (SizeItem[index]);
			}

			if(humanreadableChar == true)
			{
				Font HumFont = new Font("Arial" , 14);
				g.DrawString(stringText, HumFont, BlackBrush, textnextbar, minycordinate + Barcodeheight);
			}
		}

		/// <summary>
		/// Renders the label into three bitmaps. _backBuffer is the editor view. _tempBuffer holds
		/// a black silhouette of every item, for click hit-testing. _previewBuffer is the live
		/// preview without grid or highlight. The result is drawn onto the Graphics passed in,
		/// which may be the panel or a printer page.
		/// </summary>
		public void DrawLabel(System.Drawing.Graphics g)
		{
			// Show/hide realtime preview
			bool ShowPreview = menuItem18.Checked;

			// Create a new buffer the first time and whenever the panel has a new size
			if (_backBuffer == null || _backBuffer.Size != panel1.Size) _backBuffer = new Bitmap(panel1.Width, panel1.Height);

			//create new temporary buffer for checking colour to highlight
			//used in checking mouse down
			if (_tempBuffer == null || _tempBuffer.Size != panel1.Size) _tempBuffer = new Bitmap(panel1.Width, panel1.Height);

			// create a new bitmap for realtime preview purposes
			if (_previewBuffer == null || _previewBuffer.Size != panel1.Size) _previewBuffer = new Bitmap(panel1.Width, panel1.Height);

			// One physical unit is a millimetre in this example
			g.PageUnit = GraphicsUnit.Millimeter;

			// Create a graphics based on that buffer
			Graphics buffer = Graphics.FromImage(_backBuffer);
			Graphics tempbuffer = Graphics.FromImage(_tempBuffer);

			// ... based on the millimetre as the physical unit
			buffer.PageUnit = GraphicsUnit.Millimeter;

			// Clear the content
			buffer.Clear(System.Drawing.Color.White);
			//clear the temp buffer
			tempbuffer.PageUnit = GraphicsUnit.Millimeter;
			tempbuffer.Clear(System.Drawing.Color.White);

			// create a third buffer ... 
			Graphics previewbuffer = Graphics.FromImage(_previewBuffer);
			
			if(ShowPreview == true)
			{
				// ... based on the millimetre as the physical unit
				previewbuffer.PageUnit = GraphicsUnit.Millimeter;

				// Clear the content
				previewbuffer.Clear(System.Drawing.Color.White);

			}
			
			// Draw a grid
			float CurrentY;
			float CurrentX ;
			float Interval;

			if(menuItem4.Checked == true)
			{
				// The grid step is half a centimetre in pixels. At 96 dpi: 96 / 2.54 / 2 ≈ 18.9
				// pixels.
				Interval = System.Convert.ToSingle(buffer.DpiX/2.54/2);

				for (CurrentX = 2; CurrentX <= panel1.Size.Width; CurrentX = CurrentX + Interval)
					for (CurrentY = 2; CurrentY < panel1.Size.Height; CurrentY = CurrentY + Interval)
					{
						// First one is the 'real' drawing so uses the real characteristcs of the panel
						buffer.PageUnit = GraphicsUnit.Pixel;
						buffer.DrawEllipse(GreyPen, CurrentX, CurrentY, 1, 1);
					}

				// Set the graphic back to mm inits in the 'real' grid
				buffer.PageUnit = GraphicsUnit.Millimeter;
			}	

			// Go through all of the items in the container and draw them
			foreach (object line in labelItems)
			{
				// Line holds details for the item to draw	
				String str = line.ToString();
				// Fields are positional. See the item formats on the class.
				String[] lineDetails = str.Split(',');

				// Break down details into:
				// This is the first detail lineDetails[0] - determines what to draw
				// The second and third ones determine the left of the item
				// Then the fourth one determines the width of the item if it is a rectangle

				if (lineDetails[0] == "Rectangle")
				{
					// Draw the rectangle
					//check and highlight
					if(addHighlight.Equals(line))
					{
						// The buffer is in millimetre units here, so a rectangle item at 10,20
						// with size 30,5 covers 10 to 40 mm across.
						buffer.DrawRectangle(BluePen, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
						buffer.FillRectangle(BlueBrush, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
					}
					else
					{
						buffer.DrawRectangle(BlackPen, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
						buffer.FillRectangle(BlackBrush, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
					}

					//for temp buffer , check clicked colour for highlighting
					tempbuffer.DrawRectangle(BlackPen, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
					tempbuffer.FillRectangle(BlackBrush, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));

					if(ShowPreview == true)
					{
						previewbuffer.DrawRectangle(BlackPen, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
						previewbuffer.FillRectangle(BlackBrush, Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2]), Convert.ToInt32(lineDetails[3]), Convert.ToInt32(lineDetails[4]));
					}

				}
				else if (lineDetails[0] == "Label")
				{
					//for label format
					//labelname,x,y,text,size,angle
					//lineDetails[3] = label text
					//lineDetails[4] = label size
					//lineDetails[5] = angle

					// set the font
					Font drawFont = new Font("Arial", Convert.ToInt32(lineDetails[4]));

					//find the rectangle size, measured in pixels, as libgdiplus (Mono) returns
					// pixels whatever PageUnit says, and turned into millimetres
					buffer.PageUnit = GraphicsUnit.Pixel;
					SizeF textSize = buffer.MeasureString(lineDetails[3], drawFont);
					buffer.PageUnit = GraphicsUnit.Millimeter;

					// The item's point, in millimetres
					float CenterX1 = Convert.ToInt32(lineDetails[1]);
					float CenterY1 = Convert.ToInt32(lineDetails[2]);

					// The whole offset goes into the transform and the text is drawn at 0,0, turned
					// about its point: libgdiplus (Mono) takes a DrawString point as pixels whatever
					// PageUnit says.
					buffer.TranslateTransform(CenterX1, CenterY1);
					// The angle field is a count of quarter turns. 1 gives 90 degrees.
					buffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90);
					tempbuffer.TranslateTransform(CenterX1, CenterY1);
					tempbuffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90);
					tempbuffer.FillRectangle(BlackBrush, 0, 0, textSize.Width*25.4F/buffer.DpiX, textSize.Height*25.4F/buffer.DpiY);
					if(ShowPreview == true)
					{
						previewbuffer.TranslateTransform(CenterX1, CenterY1);
						previewbuffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90);
						previewbuffer.DrawString(lineDetails[3], drawFont, BlackBrush, 0, 0);
						previewbuffer.ResetTransform();
					}

					//checking highlight colour
					if(addHighlight.Equals(line))
					{
						buffer.DrawString(lineDetails[3], drawFont,BlueBrush, 0, 0);
					}
					else
					{
						buffer.DrawString(lineDetails[3], drawFont,BlackBrush, 0, 0);
					}
					
					
					buffer.ResetTransform();
					tempbuffer.ResetTransform();
				}
				else if (lineDetails[0] == "Barcode")
				{
					// draw the barcode string and get the barcode rectangle size
					Font barcodeFont = new Font("Code 128" , 32);
					// The type field picks the symbology: "Code 39", or Code 128 for any other.
					Action<Graphics, string, bool, int, int, int, float, bool> drawBarcode = DrawCode128BBarcode;
					if (lineDetails[4] == "Code 39")
						drawBarcode = DrawCode39Barcode;
					// Drawing is done in pixel units, so the item's point in millimetres is scaled
					// to pixels with DpiX and DpiY. The whole offset goes into the transform, the
					// barcode is drawn at 0,0 and turned about its point. Touching the transform
					// after the unit changes also makes libgdiplus (Mono) draw the first bar in the
					// new unit, not at the millimetre-scaled offset.
					float CenterX1 = Convert.ToInt32(lineDetails[1]);
					float CenterY1 = Convert.ToInt32(lineDetails[2]);
					buffer.PageUnit = GraphicsUnit.Pixel;
					buffer.TranslateTransform(CenterX1*buffer.DpiX/25.4F, CenterY1*buffer.DpiY/25.4F);
					buffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90);

					// get the barcode rectangle size, in pixels
					SizeF barcodeSize = buffer.MeasureString(lineDetails[3], barcodeFont); 


					//for holding purpose, in millimetres
					tempbuffer.TranslateTransform(CenterX1, CenterY1);
					tempbuffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90); 
					tempbuffer.FillRectangle(BlackBrush, 0, 0, barcodeSize.Width*25.4F/buffer.DpiX, barcodeSize.Height*25.4F/buffer.DpiY);

					if(ShowPreview == true)
					{
						previewbuffer.PageUnit = GraphicsUnit.Pixel;
						previewbuffer.TranslateTransform(CenterX1*buffer.DpiX/25.4F, CenterY1*buffer.DpiY/25.4F);
						previewbuffer.RotateTransform(Convert.ToInt32(lineDetails[5])*90);
						
						drawBarcode(previewbuffer, lineDetails[3], true, Convert.ToInt32(barcodeSize.Width), Convert.ToInt32(barcodeSize.Height), 0, 0, false);

						previewbuffer.PageUnit = GraphicsUnit.Millimeter;
						previewbuffer.ResetTransform();
					}

					//check highlight colour
					if(addHighlight.Equals(line))
					{
						drawBarcode(buffer, lineDetails[3], true, Convert.ToInt32(barcodeSize.Width), Convert.ToInt32(barcodeSize.Height), 0, 0, true);
					}
					else
					{
						drawBarcode(buffer, lineDetails[3], true, Convert.ToInt32(barcodeSize.Width), Convert.ToInt32(barcodeSize.Height), 0, 0, false);
					}
					
					
					// The unit and transform must be restored, or the next item is drawn in pixels
					// and rotated.
					buffer.PageUnit = GraphicsUnit.Millimeter;
					buffer.ResetTransform(); 
					tempbuffer.ResetTransform();			

				}
				else if(lineDetails[0] == "Image")
				{
					// The image file is reopened from its stored path on every paint. A missing
					// file throws out of the paint.
					Bitmap image1 = new Bitmap(lineDetails[3]);
					// Drawn at its physical size in millimetres: its pixels over its resolution.
					RectangleF imageArea = new RectangleF(new PointF(Convert.ToInt32(lineDetails[1]), Convert.ToInt32(lineDetails[2])), SizeInMillimetres(image1));
					buffer.DrawImage(image1, imageArea);
					if(ShowPreview == true)
						previewbuffer.DrawImage(image1, imageArea);

					//add temporary behind pic for holding purpose
					int tempwidth, tempheight;
					// The hit-test silhouette takes the size the image is drawn at, in millimetres.
					// 96 pixels at 96 dpi gives 96 / 37.8 * 10 ≈ 25 mm.
					tempwidth = Convert.ToInt32(imageArea.Width);
					tempheight = Convert.ToInt32(imageArea.Height);
					image1.Dispose();
					
					//check highlight
					if(addHighlight.Equals(line))
					{
						//backborder
						buffer.DrawRectangle(BluePen,
							Convert.ToInt32(lineDetails[1]) - 3,
							Convert.ToInt32(lineDetails[2]) - 3,
							tempwidth + 6 ,
							tempheight + 6);
					}

					tempbuffer.FillRectangle(BlackBrush,
						Convert.ToInt32(lineDetails[1]),
						Convert.ToInt32(lineDetails[2]),
						tempwidth,
						tempheight);
				}
				
			}

			// Clear the handle to an item to delete
			handleToDelete = addHighlight;

			// A string that matches no stored item, so nothing is highlighted on the next paint
			// unless a handler sets it again.
			addHighlight = ",,,";
			
			buffer.Dispose();
			tempbuffer.Dispose();
			previewbuffer.Dispose();
			
			// Draws the buffer to the panel or page at its physical size in millimetres
			g.DrawImage(_backBuffer, new RectangleF(new PointF(0, 0), SizeInMillimetres(_backBuffer)));
			// Also set as the panel background, so the panel shows the last render between paints.
			panel1.BackgroundImage = _backBuffer;
			
			if(ShowPreview == true)
			{
				pictureBox2.Image = _previewBuffer;
			}
		}

		/// <summary>
		/// An image's physical size in millimetres: its pixels over its resolution. An image that
		/// gives no resolution (Mono's in-memory bitmaps and some files) is taken at DPIsetting.
		/// </summary>
		private SizeF SizeInMillimetres(Image image)
		{
			float dpiX = (image.HorizontalResolution > 0) ? image.HorizontalResolution : DPIsetting;
			float dpiY = (image.VerticalResolution > 0) ? image.VerticalResolution : DPIsetting;
			return new SizeF(image.Width * 25.4F / dpiX, image.Height * 25.4F / dpiY);
		}

		/// <summary>
		/// Reads settings from config.xml line by line, matching each line by tag name. Returns 0
		/// on success and 1 after showing an error. The lines must come in the order SaveConfig
		/// writes them, because the landscape line swaps the sizes that the paperSize line has just
		/// set.
		/// </summary>
		private int LoadConfig()
		{
			// Settings live in a folder under the shared CommonApplicationData location, not next
			// to the program.
			this.pathToConfig = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ Path.DirectorySeparatorChar+"VALNEVIK Label Printing"+Path.DirectorySeparatorChar;
			TextReader tr = null;
			
			try
			{
				// Check for the existence of the config file
				if (!File.Exists(pathToConfig+"config.xml"))
				{
					// SaveConfig calls LoadConfig again, so on first run the file is written and
					// read by the inner call, then read again below.
					if(!Directory.Exists(pathToConfig))
						Directory.CreateDirectory(pathToConfig);

					databaseName = Application.StartupPath+"\\Recent.mdb";
					SaveConfig();
				}

				// Open the file for reading
				tr = new StreamReader(pathToConfig+"config.xml");

				// Used for reading lines
				String str = " ";

				// Keep reading the VariablesFile lines
				while (str != null)
				{
					// Get the next line
					str = tr.ReadLine();

					if (str != null) 
					{
						if(str.IndexOf("databaseName") > - 1)
						{
							databaseName = str.Replace("<databaseName>", "").Trim();
							databaseName = databaseName.Replace("</databaseName>", "");
						}
						else if(str.IndexOf("printerName") > -1)
						{
							string printerName = str.Replace("<printerName>","").Trim();
							printerName = printerName.Replace("</printerName>", "");
							printDocument1.PrinterSettings.PrinterName = printerName.Trim();
						}
						else if(str.IndexOf("paperSize") > -1)
						{
							// papersize
							string paperSize = str.Replace("<paperSize>","").Trim();
							paperSize = paperSize.Replace("</paperSize>", "");

							// Check for the paper size in the list supported by the printer and use it if it exists
							PaperSize ps = null;
							// If several paper names match, the last one wins. If none match, ps
							// stays null.
							foreach(PaperSize paperSizeItem in printDocument1.PrinterSettings.PaperSizes)
								if (paperSizeItem.PaperName.Equals(paperSize))
									ps = paperSizeItem;
						
							printDocument1.DefaultPageSettings.PaperSize = ps;
						
							// Convert height to mm
							double Ydim = printDocument1.DefaultPageSettings.PaperSize.Height*25.4;
							// PaperSize is in hundredths of an inch. Height 400 gives 400 * 25.4 /
							// 100 = 101.6, which rounds to 102 mm.
							int RoundedYdim = Convert.ToInt32(Ydim/100);

							// Convert the width to mm
							double Xdim = printDocument1.DefaultPageSettings.PaperSize.Width*25.4;
							int RoundedXdim = Convert.ToInt32(Xdim/100);

							// Add the dimensions to the textboxes
							textBox2.Text = RoundedYdim.ToString();
							textBox1.Text = RoundedXdim.ToString();
						
							// Create a bitmap in memory and get a graph from it
							// Get the DPI - needed for diplaying the artwork to scale
							Bitmap adjustDPI = new Bitmap(1,1);
							Graphics adjustDPIG = Graphics.FromImage(adjustDPI);
							// DpiX comes from a Graphics on a 1x1 in-memory bitmap. The panel is
							// then sized as mm * DPI / 25.4: 102 mm at 96 dpi gives about 386
							// pixels.
							DPIsetting = Convert.ToInt32(adjustDPIG.DpiX);

							// Adjust panel size to account for DPI, percentage of page and landscape/portrait

							// Height
							panel1.Height = Convert.ToInt32((DPIsetting/2.54)*RoundedYdim/10);
							// Width
							panel1.Width = Convert.ToInt32((DPIsetting/2.54)*RoundedXdim/10);

							// Position rulers based on dimensions
							// Ruler 1 has been moved -25 in Y to stay within screen area
							rulerControl1.Location = new Point(panel1.Location.X, panel1.Location.Y-25);
							rulerControl1.Size = new Size(panel1.Width, 20);
							// Ruler 2 has been moved -25 in X to stay within screen area
							rulerControl2.Location = new Point(panel1.Location.X-25, panel1.Location.Y);
							rulerControl2.Size = new Size(20, panel1.Height);

							// Resize the container so that the ruler can be seen
							// Check for below 800
							if(panel1.Width>800)
								panel2.Width = 800;
							else
								panel2.Width = panel1.Width + 80;

							//display the realtime preview proportionate to the panel1
							decimal previewHeight = RoundedYdim/(decimal.Divide(210,150));
							// The preview height is the label height in mm divided by 1.4
							// (210/150), and the width is fixed at 150. 102 mm gives 73 pixels.
							pictureBox2.Size = new Size(150, Convert.ToInt32(previewHeight));

								

						}
						else if(str.IndexOf("landscape") > - 1)
						{
							// landscape
							string landscape = str.Replace("<landscape>","").Trim();
							landscape = landscape.Replace("</landscape>", "");
				
							// Only the exact text "True" sets landscape, which is what
							// bool.ToString writes in SaveConfig.
							if(landscape == "True")
							{
								// Set landscape - true
								printDocument1.DefaultPageSettings.Landscape = true;

								// Swap the values of width and text and height text
								String swapText = textBox2.Text;
								// Swaps width and height. This triggers both TextChanged handlers,
								// which resize the panel once more.
								textBox2.Text = textBox1.Text;
								textBox1.Text = swapText;
					
								// Re-draw the panel in case no change of paper size 
								// Create a bitmap in memory and get a graph from it
								// Get the DPI - needed for diplaying the artwork to scale
								Bitmap adjustDPI = new Bitmap(1,1);
								Graphics adjustDPIG = Graphics.FromImage(adjustDPI);
								DPIsetting = Convert.ToInt32(adjustDPIG.DpiX);

								// Adjust panel size to account for DPI, percentage of page and landscape/portrait

								// Height
								panel1.Height = Convert.ToInt32((DPIsetting/2.54)*Convert.ToInt32(textBox2.Text)/10);
								// Width
								panel1.Width = Convert.ToInt32((DPIsetting/2.54)*Convert.ToInt32(textBox1.Text)/10);

								// Position rulers based on dimensions
								// Ruler 1 has been moved -25 in Y to stay within screen area
								rulerControl1.Location = new Point(panel1.Location.X, panel1.Location.Y-25);
								rulerControl1.Size = new Size(panel1.Width, 20);
								// Ruler 2 has been moved -25 in X to stay within screen area
								rulerControl2.Location = new Point(panel1.Location.X-25, panel1.Location.Y);
								rulerControl2.Size = new Size(20, panel1.Height);

								// Resize the container so that the ruler can be seen
								// Check for below 500
								if(panel1.Width>500)
									panel2.Width = 500;
								else
									panel2.Width = panel1.Width + 80;
							}
							else
								printDocument1.DefaultPageSettings.Landscape = false;			
						}
						else if(str.IndexOf("showGrid") > - 1)
						{
							// show grid
							string showGrid = str.Replace("<showGrid>","").Trim();
							showGrid = showGrid.Replace("</showGrid>", "");
				
							if(showGrid == "True")
							{
								// Check the grid menu item - it will still read from what was loaded previously
								menuItem4.Checked = true;
							}
							else
								menuItem4.Checked = false;
						}
						else if(str.IndexOf("showPreview") > - 1)
						{
							// show preview
							string showPreview = str.Replace("<showPreview>","").Trim();
							showPreview = showPreview.Replace("</showPreview>", "");
				
							if(showPreview == "True")
							{
								// Check the preview menu item - it will still read from what was loaded previously
								menuItem18.Checked = true;
							}
							else
								menuItem18.Checked = false;
						}
						
					}
				}				

				// Close
				tr.Close();

				return 0;
			}
			catch(FileNotFoundException)
			{					
				// Writes a default file if the file vanished between the existence check and the
				// open. SaveConfig reloads it afterwards.
				SaveConfig();
				return 0;
			}
			catch (Exception e)
			{
				if (tr != null)
					tr.Close();
				// Display any errors
				MessageBox.Show("Unable to load configuration. The following error occured: \n" + e.Message);
				return 1;
			}	
		}

		/// <summary>
		/// Writes every setting, one element per line, because LoadConfig matches whole lines by
		/// tag name. Values are written as they are. A value containing another tag's name would be
		/// read under that tag.
		/// </summary>
		private void SaveConfig()
		{
			try
			{
				// Create the file for writing
				TextWriter tr = new StreamWriter(pathToConfig+"config.xml");

				// Write values and new line char
				// databaseName
				tr.WriteLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
				tr.WriteLine("");
				tr.WriteLine("<config>");
				// The page setup dialog shares printDocument1, so the paper name here is the one
				// the document uses.
				tr.WriteLine("    <databaseName>" + databaseName + "</databaseName>");
				// printerName
				tr.WriteLine("    <printerName>" + printDocument1.PrinterSettings.PrinterName + "</printerName>");
				// paperSize name
				tr.WriteLine("    <paperSize>" + pageSetupDialog1.PageSettings.PaperSize.PaperName + "</paperSize>");
				// landscape
				tr.WriteLine("    <landscape>" + printDocument1.DefaultPageSettings.Landscape.ToString() + "</landscape>");						
				// showGrid
				tr.WriteLine("    <showGrid>" + menuItem4.Checked.ToString() + "</showGrid>");						
				// showPreview
				tr.WriteLine("    <showPreview>" + menuItem18.Checked.ToString() + "</showPreview>");						
				tr.WriteLine("</config>");

				// Close file
				tr.Close();	
			
				// Done		
				LoadConfig();
			}
			catch (Exception e)
			{
				// Display any errors
				MessageBox.Show("Unable to save configuration. The following error occured: \n" + e.Message);
			}
			

		}

		/// <summary>
		/// Appends every line of label.txt to labelItems as an item string. It does not clear the
		/// list first, so it must run only once. If the file is absent, an empty one is created.
		/// </summary>
		private void LoadLabelFormat()
		{
			// Check to see if the config file is there
			if (File.Exists(pathToConfig+"label.txt")) 
			{
				// Open the file for reading
				TextReader tr = new StreamReader(pathToConfig+"label.txt");

				// Used for reading lines
				String str = "";

				// Keep reading the VariablesFile lines
				while (str != null)
				{
					// Get the next line
					str = tr.ReadLine();

					if (str != null) 
					{
						// Add the line to the labelItems collection
						labelItems.Add(str);
					}
				}

				// Close
				tr.Close();
			}
			else
			{
				// File does not exist so create one
				System.IO.TextWriter tw = new StreamWriter(pathToConfig+"label.txt");
				tw.Close();
			}
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// LoadConfig sets pathToConfig, which LoadLabelFormat needs, so this order must stay.
			LoadConfig();
			LoadLabelFormat();
			// Fills the Code 39 table that DrawLabel needs for "Code 39" barcode items.
			FillBC39();
		}

		private void EscPos()
		{
			textBox1.Text = "80";
			textBox1.Enabled = false;
		}

		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawLabel(e.Graphics);
		}

		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Two clicks edit the item under the cursor. Anything else selects, moves or
				// places an item.
				if(e.Clicks == 2 && colorIsNotWhite(e.X, e.Y)==true)
				{
					//
					// Edit item that's been double clicked on
					//
					bool countAdd = true;

					//define temporary bitmap for checking at clicked point
					Bitmap temporaryBitmap = new Bitmap(1,1);
					Graphics tempBitmapGraph = Graphics.FromImage(temporaryBitmap);


					// Only the first item whose box contains the click is edited (countAdd).
					foreach (Object it in labelItems)
					{
						String lineStr = it.ToString();
						String[] lineStrArray = lineStr.Split(',');

						//check condition for checking what type of line is
						
						if(lineStrArray.Length>2)
						{						
							int lineX;
							int lineY;
							int lineX2 = 0;
							int lineY2 = 0;
							// Converts the stored millimetres to panel pixels: 50 mm at 96 dpi is
							// 50 * 37.8 / 10 = 189 pixels.
							lineX = Convert.ToInt32(Convert.ToInt32(lineStrArray[1])*(DPIsetting/2.54)/10);
							lineY = Convert.ToInt32(Convert.ToInt32(lineStrArray[2])*(DPIsetting/2.54)/10);

							if(lineStrArray.Length == 5)
							{
								lineX2 = Convert.ToInt32(Convert.ToInt32(lineStrArray[3])*(DPIsetting/2.54)/10);
								lineY2 = Convert.ToInt32(Convert.ToInt32(lineStrArray[4])*(DPIsetting / 2.54)/10);

								lineX2 = lineX + lineX2;
								lineY2 = lineY + lineY2;
							}
							else if(lineStrArray[0] == "Label")
							{

								// set the font
								Font drawFont = new Font("Arial", Convert.ToInt32(lineStrArray[4]));

								//find the rectangle size
								SizeF textSize = tempBitmapGraph.MeasureString(lineStrArray[3], drawFont);

								lineX2 = Convert.ToInt32(((DPIsetting/2.54)*(textSize.Width/2))/10);
								lineY2 = Convert.ToInt32(((DPIsetting/2.54)*(textSize.Height/2))/10);

								lineX2 = lineX + lineX2;
								lineY2 = lineY + lineY2;
							}
							else if(lineStrArray[0] == "Barcode")
							{
								// draw the barcode string and get the barcode rectangle size
								Font barcodeFont = new Font("Code 128" , 24);

								SizeF barcodeSize = tempBitmapGraph.MeasureString(lineStrArray[3], barcodeFont); 

							
								lineX2 = Convert.ToInt32(((DPIsetting/2.54)*(barcodeSize.Width/2))/10);
								lineY2 = Convert.ToInt32(((DPIsetting/2.54)*(barcodeSize.Height/2))/10);

								lineX2 = lineX + lineX2;
								lineY2 = lineY + lineY2;
							}

							if((lineX < e.X) && (lineY < e.Y) && (lineX2 > e.X) && (lineY2 > e.Y))
							{
								if(countAdd == true)
								{
									countAdd = false;
				
									//
									// Check for rectangle and show dialog box
									//
									if(lineStrArray[0].Equals("Rectangle"))
									{
										AddRect rectangleDialog = new AddRect(lineStrArray[3], lineStrArray[4]);
										rectangleDialog.ShowDialog();
						

										highlighted = lineStrArray[0] + "," + lineStrArray[1] + "," + lineStrArray[2] + "," + rectangleDialog.rectWidth + "," + rectangleDialog.rectHeight;
									}

									//
									// Check for label and show dialog box
									//
									if(lineStrArray[0].Equals("Label"))
									{
										if(lineStrArray[3].Length > 0)
										{
											Add addLabelDialog = new Add(lineStrArray[3], lineStrArray[4], lineStrArray[5]);
											addLabelDialog.ShowDialog();
						
											labelString = addLabelDialog.labelString;
											sizeString = addLabelDialog.sizeString.Trim();
											angle = addLabelDialog.angle;
						

											highlighted = lineStrArray[0] + "," + lineStrArray[1] + "," + lineStrArray[2] + "," + labelString + "," + sizeString + "," + angle;
										}
									}
									else if(lineStrArray[0].Equals("Barcode"))
									{
										if(lineStrArray[3].Length > 0)
										{
											AddBarcode addBarcodeDialog = new AddBarcode(lineStrArray[3], lineStrArray[4], lineStrArray[5]);
											addBarcodeDialog.ShowDialog();
						
											labelString = addBarcodeDialog.labelString;
											sizeString = addBarcodeDialog.barcodeType.Trim();
											angle = addBarcodeDialog.angle;
					
											highlighted = lineStrArray[0] + "," + lineStrArray[1] + "," + lineStrArray[2] + "," + labelString + "," + sizeString + "," + angle;
										}
									}

									addHighlight = it;
								}
							}
						}
					}

					undoItems = (System.Collections.ArrayList)labelItems.Clone();
					menuItem20.Enabled = true;

					// The edited item moves to the end of the list, so it is drawn last, on top of
					// the others.
					// Only when a box held the click; otherwise addHighlight matches nothing and
					// the last selected item would be added again.
					if(countAdd == false)
					{
						labelItems.Remove(addHighlight); //removes highlighted
						labelItems.Add(highlighted); //replaces with new addition
					}
				}
				else
				{
					// xclicked and yclicked convert the click from pixels to millimetres, the
					// inverse of the item conversion: 189 pixels at 96 dpi gives 50 mm.
					bool found2 = false;

					//
					// Set up what to add for a single click that is not over any item
					//

					// x and y cordinates when mousedown
					// x
					int xclicked = Convert.ToInt32((e.X/(DPIsetting/2.54))*10);
					// y
					int yclicked = Convert.ToInt32((e.Y/(DPIsetting/2.54))*10);
					
					//
					// highlight stuffs here
					//

					if(colorIsNotWhite(e.X, e.Y) == true)
					{
						// Only the first item whose box contains the click is selected
						// (countHigh).
						bool countHigh = true;

						//define temporary bitmap for checking at clicked point
						Bitmap temporaryBitmap = new Bitmap(1,1);
						Graphics tempBitmapGraph = Graphics.FromImage(temporaryBitmap);


						//
						// check hightlight and select item stuff
						//
						foreach (Object it in labelItems)
						{
							//get the item in clear text
							String lineStr = it.ToString();
					
							//split the strings into array
							String[] lineStrArray = lineStr.Split(',');

							
							if(lineStrArray.Length>2)
							{
								//
								// set current line x and y cordinates for checking purposes
								//
								int lineX = Convert.ToInt32(Convert.ToInt32(lineStrArray[1])*(DPIsetting/2.54)/10)-10;
								// The box starts 10 pixels before the item on the left and top.
								// Its far edge adds the size plus 10 to this shifted start, so
								// that edge stays at the item's own edge.
								int lineY = Convert.ToInt32(Convert.ToInt32(lineStrArray[2])*(DPIsetting/2.54)/10)-10;
								int lineX2 = 0;
								int lineY2 = 0;

								//
								// check for rectangle and picture
								//
								if(lineStrArray.Length == 4)
								{
									// A four-field item is a picture. Its file is opened to read
									// the size it is drawn at, in millimetres.
									Bitmap bitmpsize = new Bitmap(lineStrArray[3]);
									lineX2 = lineX + Convert.ToInt32(SizeInMillimetres(bitmpsize).Width*(DPIsetting/2.54)/10)+10;
									lineY2 = lineY + Convert.ToInt32(SizeInMillimetres(bitmpsize).Height*(DPIsetting/2.54)/10)+10;
									bitmpsize.Dispose();
								}
								else if(lineStrArray.Length == 5)
								{
									lineX2 = lineX + Convert.ToInt32(Convert.ToInt32(lineStrArray[3])*(DPIsetting/2.54)/10)+10;
									lineY2 = lineY + Convert.ToInt32(Convert.ToInt32(lineStrArray[4])*(DPIsetting/2.54)/10)+10;
								}
									//
									// check for label
									//
								else if(lineStrArray[0] == "Label")
								{
									// set the font
									Font drawFont = new Font("Arial", Convert.ToInt32(lineStrArray[4]));

									//find the rectangle size
									SizeF textSize = tempBitmapGraph.MeasureString(lineStrArray[3], drawFont);

									lineX2 = lineX + Convert.ToInt32(textSize.Width) + 10;
									lineY2 = lineY + Convert.ToInt32(textSize.Height) + 10;
								}
								//
								// check for barcode
								//
								else if(lineStrArray[0] == "Barcode")
								{
									//
									// defines the font
									//

									Font barcodeFont;

									if(lineStrArray[4] == "Code 128")
									{
										barcodeFont = new Font("Code 128", 24);
									}
									else if(lineStrArray[4] == "PDF417")
									{
										barcodeFont = new Font("Code PDF417", 24);
									}
									else if(lineStrArray[4] == "EAN13")
									{
										barcodeFont = new Font("Code EAN13", 24);
									}
									else
									{
										barcodeFont = new Font("Code 3 de 9", 24);
									}
									

									// draw the barcode string and get the barcode rectangle size
									

									SizeF barcodeSize = tempBitmapGraph.MeasureString(lineStrArray[3], barcodeFont); 

							
									lineX2 = lineX + Convert.ToInt32(barcodeSize.Width) + 10;
									lineY2 = lineY + Convert.ToInt32(barcodeSize.Height) + 10;
								}

								// Checks the click against the box built above.
								if((lineX < e.X) && (lineX2 > e.X) && (lineY < e.Y) && (lineY2 > e.Y))
								{
									if(countHigh == true)
									{
										addHighlight = it.ToString();
										highlighted = it;
										found = true;
										found2 = true;
										countHigh = false;
								
									}
								}
							}
						}
					}

					if(found == true && found2 == false)
					{
						//
						// check if found true, and clicked outside the highlight, move highlight then add highlight
						//
				
						// get the last highlighted item
						String lastLabel = highlighted.ToString();
			
						//spilt the strings into array
						String[] lineStrArray = lastLabel.Split(',');
				
						//check condition for checking what type of line is	
						labelItems.Remove(highlighted);//remove last highlighted

						if(lineStrArray.Length.Equals(5))
						{
							highlighted = lineStrArray[0] + "," + xclicked + "," + yclicked + "," + lineStrArray[3] + "," + lineStrArray[4];
						}
						else if(lineStrArray.Length.Equals(6))
						{
							highlighted = lineStrArray[0] + "," + xclicked + "," + yclicked + "," + lineStrArray[3] + "," + lineStrArray[4] + "," + lineStrArray[5];
						}
									
						undoItems = (System.Collections.ArrayList)labelItems.Clone();
						menuItem20.Enabled = true;
						labelItems.Add(highlighted); //replaces with new addition
						addHighlight = highlighted;
						found = true;
					}

					// Places the pending item at the click, then sets itemToAdd to 15, so each
					// toolbar choice adds one item.
					if(found == false && itemToAdd < 4)
					{
						//
						// check if found false and itemtoadd, conver to x,y - addbarcode
						//

						if(itemToAdd == 0)
						{
							highlighted = "Rectangle," + xclicked + "," + yclicked + "," + labelString + "," + sizeString;
						}
						else if 	(itemToAdd == 1 && labelString.Trim().Length > 0)
						{
							highlighted = "Label," + xclicked + "," + yclicked + "," + labelString + "," + sizeString + "," + angle;
						}
						else if (itemToAdd == 2 && labelString.Trim().Length > 0)
						{
							highlighted = "Barcode," + xclicked + "," + yclicked + "," + labelString + "," + sizeString + "," + angle;
						}
						else if (itemToAdd == 3 && labelString.Trim().Length > 0)
						{
							highlighted = "Image," + xclicked + "," + yclicked + "," + labelString;
						}
						else
							itemToAdd = 15; // empty text, data or picture path: nothing is placed

						if(itemToAdd < 4)
						{
							undoItems = (System.Collections.ArrayList)labelItems.Clone();
							menuItem20.Enabled = true;
							labelItems.Add(highlighted);
							addHighlight = highlighted;
						}
						// Any value of 4 or more means nothing is pending.
						itemToAdd = 15;
						found = true;
					}
				
					// A click on no item leaves nothing to drag
					if(found == false)
						highlighted = "";

					// Redraw panel to reflect changes
					panel1.Refresh();
				}
				// Cleared after every click, so a selection does not carry into the next
				// mouse-down.
				found = false;

			}
			catch (Exception ex)
			{
				MessageBox.Show("The error " + ex.Message + " occured.", "Panel1 Mousedown");
			}
		}

		private void panel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Coordinates - have to be converted to panel points
			// on the mousedown and then reconverted back to mm to
			// be saved to the labelItems collection.
			int xclicked = Convert.ToInt32((e.X/(DPIsetting/2.54))*10);
			// Same pixel-to-millimetre conversion as in MouseDown.
			int yclicked = Convert.ToInt32((e.Y/(DPIsetting/2.54))*10);
					
			// Check for dragging
			// Just using mouseDown on its own doesn't
			// record any movement. Have to check that the 
			// mouse is moving at the same time	
			if (e.Button == MouseButtons.Left && highlighted.ToString().Length > 0)
			{
				// allow undo
				undoItems = (System.Collections.ArrayList)labelItems.Clone();
				menuItem20.Enabled = true;
				// Remove item that has been clicked on
				// and add a new item with the new coordinates
				String lastLabel = highlighted.ToString();

				//spilt the strings into array
				String[] lineStrArray = lastLabel.Split(',');
				
				//check condition for checking what type of line is	
				labelItems.Remove(highlighted);//remove last highlighted

				// Dragging removes the item and re-adds it with new coordinates. It moves to the
				// end of the list and is drawn on top. ArrayList.Remove compares with Equals, so
				// an equal string is found by value.
				if(lineStrArray.Length.Equals(4))
				{
					highlighted = lineStrArray[0] + "," + xclicked + "," + yclicked + "," + lineStrArray[3];
				}
				else if(lineStrArray.Length.Equals(5))
				{
					highlighted = lineStrArray[0] + "," + xclicked + "," + yclicked + "," + lineStrArray[3] + "," + lineStrArray[4];
				}
				else if(lineStrArray.Length.Equals(6))
				{
					// Other field counts leave highlighted unchanged, and that item is added back
					// as it was.
					highlighted = lineStrArray[0] + "," + xclicked + "," + yclicked + "," + lineStrArray[3] + "," + lineStrArray[4] + "," + lineStrArray[5];
				}
				
				//input new highlight
				labelItems.Add(highlighted);

				// Redraw panel to reflect changes
				panel1.Refresh();
			}
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			// textBox1 holds the label width in mm. An empty or non-integer value makes int.Parse
			// throw, and the panel keeps its size.
			if (textBox1.Text.Length > 0)
				try
				{
					int.Parse(textBox1.Text, System.Globalization.NumberStyles.Integer);
			
					// Create a bitmap in memory and get a graph from it
					// Get the DPI - needed for diplaying the artwork to scale
					Bitmap adjustDPI = new Bitmap(1,1);
					Graphics adjustDPIG = Graphics.FromImage(adjustDPI);
					DPIsetting = Convert.ToInt32(adjustDPIG.DpiX);
			
					// Adjust panel size to account for DPI, percentage of page and landscape/portrait

					// Width
					panel1.Width = Convert.ToInt32((DPIsetting/2.54)*Convert.ToInt32(textBox1.Text)/10);

					// Position ruler2 based on dimensions
					// Ruler 1 has been moved -25 in Y to stay within screen area
					rulerControl1.Location = new Point(panel1.Location.X, panel1.Location.Y-25);
					rulerControl1.Size = new Size(panel1.Width, 20);

					// Resize the container so that the ruler can be seen
					// Check for below 500
					if(panel1.Width>500)
						panel2.Width = 500;
					else
						panel2.Width = panel1.Width + 80;
					
				}
				catch {/* ignore exception*/}
		}

		private void textBox2_TextChanged(object sender, System.EventArgs e)
		{
			// textBox2 holds the label height in mm, checked the same way as the width.
			if (textBox2.TextLength > 0)
				try
				{
					int.Parse(textBox2.Text, System.Globalization.NumberStyles.Integer);
			
					// Create a bitmap in memory and get a graph from it
					// Get the DPI - needed for diplaying the artwork to scale
					Bitmap adjustDPI = new Bitmap(1,1);
					Graphics adjustDPIG = Graphics.FromImage(adjustDPI);
					DPIsetting = Convert.ToInt32(adjustDPIG.DpiX);
			
					// Adjust panel size to account for DPI, percentage of page and landscape/portrait

					// Height
					panel1.Height = Convert.ToInt32((DPIsetting/2.54)*Convert.ToInt32(textBox2.Text)/10);

					// Position ruler1 based on dimensions
					// Ruler 1 has been moved -25 in Y to stay within screen area
					rulerControl2.Location = new Point(panel1.Location.X-25, panel1.Location.Y);
					rulerControl2.Size = new Size(20, panel1.Height);
				}
				catch {/* ignore exception*/}		
		}

		/// <summary>
		/// Overwrites label.txt with one line per item, in list order, which is also the draw
		/// order.
		/// </summary>
		private void SaveLabelFormat()
		{
			// Create the file for writing
			TextWriter tr = new StreamWriter(pathToConfig+"label.txt", false);

			foreach(Object it in labelItems)
			{					
				tr.WriteLine(it);
			}	
						
			// Close file
			tr.Close();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SaveLabelFormat();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			found = false;
			AddRect rectangleDialog = new AddRect();
			rectangleDialog.ShowDialog();
			labelString = rectangleDialog.rectWidth;
			sizeString = rectangleDialog.rectHeight;
			itemToAdd = 0;
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			found = false;
			Add labelDialog = new Add();
			labelDialog.ShowDialog();
			labelString = labelDialog.labelString;
			sizeString = labelDialog.sizeString.Trim();
			angle = labelDialog.angle;
			itemToAdd = 1;
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			found = false;
			AddBarcode barcodeDialog = new AddBarcode();
			barcodeDialog.ShowDialog();
			labelString = barcodeDialog.labelString;
			sizeString = barcodeDialog.barcodeType.Trim();
			angle = barcodeDialog.angle;
			itemToAdd = 2;
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}


		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// Toggle grid
			if (menuItem4.Checked)
				menuItem4.Checked = false;
			else
				menuItem4.Checked = true;

			SaveConfig();
			panel1.Refresh();
		}

		private void Form1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// True when the hit-test silhouette has an opaque black pixel at the click or at nearby
		/// probes up to 25 pixels away. For an opaque black pixel from GetPixel, Color.Name is
		/// "ff000000". A click outside the bitmap makes GetPixel throw.
		/// </summary>
		private bool colorIsNotWhite(int X, int Y)
		{
			//retrieve the colour at the clicked point
			System.Drawing.Color checkcolor = _tempBuffer.GetPixel(X,Y);

			// The scan window runs 25 pixels each side of the click, clamped to the bitmap.
			int X2 = X + 25;
			int Y2 = Y + 25;
			X = X - 25;
			Y = Y - 25;
		
			if(X < 0)
				X = 0;
			if(Y < 0)
				Y = 0;
			if(X2 > _tempBuffer.Width)
				X2 = _tempBuffer.Width;
			if(Y2 > _tempBuffer.Height)
				Y2 = _tempBuffer.Height;
			int rowStart = X;

			// scan the rows around the clicked point
			while(checkcolor.Name != ("ff000000") && Y < Y2)
			{
				// Row probes start from the window's left edge and run until a black pixel.
				checkcolor = _tempBuffer.GetPixel(X, Y);

				while(checkcolor.Name != ("ff000000") && X < X2)
				{
					checkcolor = _tempBuffer.GetPixel(X, Y);
					X = X + 1;
				}

				X = rowStart;
				Y = Y + 1;
			}

			// The result depends only on the last pixel read.
			if(checkcolor.Name != ("ff000000"))
				return false;
			else
				return true;

		}
		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Removes the item that was highlighted in the last paint. Refresh then clears the
			// handle again through DrawLabel.
			if(e.KeyCode.ToString() == "Delete")
			{
				//delete highlighted item
				labelItems.Remove(handleToDelete);
				handleToDelete = "";
				//refresh panel
				panel1.Refresh();
			}
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Label Editing Software\nCopyright 2004\nSample Labelworks Co","About Label Editor");
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			rulerControl1.MouseTrackingOn = false;
			rulerControl2.MouseTrackingOn = false;
			printDialog1.ShowDialog();
			pageSetupDialog1.ShowDialog();
			printPreviewDialog1.ShowDialog();
			rulerControl1.MouseTrackingOn = true;
			rulerControl2.MouseTrackingOn = true;
		}

		/// <summary>
		/// Printing reuses DrawLabel. The on-screen buffers are redrawn and the back buffer image is
		/// drawn to the printer Graphics.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Call the draw grid with a graphics with the printer characteristcs
			DrawLabel(e.Graphics);
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			rulerControl1.MouseTrackingOn = false;
			rulerControl2.MouseTrackingOn = false;
			// Mouse tracking on the rulers is off while the dialog is shown and back on
			// afterwards.
			printDialog1.ShowDialog();
			// Saving afterwards stores the chosen printer in config.xml.
			rulerControl1.MouseTrackingOn = true;
			rulerControl2.MouseTrackingOn = true;
			
			// Save
			SaveConfig();
		}

		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			PrintDocument();
		}

		private void PrintDocument()
		{
			// Turns the grid off so the dots are not printed. LoadConfig afterwards restores the
			// saved grid setting.
			menuItem4.Checked = false;
			printDocument1.Print();

			//return back to current label
			LoadConfig();
		}

		private void PrintPreview()
		{
			// Print preview
			menuItem4.Checked = false;
			// The grid is hidden for the preview. The saved setting is brought back by LoadConfig
			// after the dialog closes.
			rulerControl1.MouseTrackingOn = false;
			rulerControl2.MouseTrackingOn = false;
			// Mono's preview leaves its own controller on the document; give the printer's back.
			PrintController printController = printDocument1.PrintController;
			printPreviewDialog1.ShowDialog();
			printDocument1.PrintController = printController;
			rulerControl1.MouseTrackingOn = true;
			rulerControl2.MouseTrackingOn = true;
	
			LoadConfig();
		}

	
		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			PrintPreview();	
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			rulerControl1.MouseTrackingOn = false;
			rulerControl2.MouseTrackingOn = false;
			// Saving afterwards stores the chosen paper and orientation, and reloads them to
			// resize the panel.
			pageSetupDialog1.ShowDialog();
			rulerControl1.MouseTrackingOn = true;
			rulerControl2.MouseTrackingOn = true;
			
			// Save
			SaveConfig();
		}

		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			SaveLabelFormat();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Text == "Save")
			{
				//
				// Saving the format
				//
				SaveLabelFormat();
			}
			else if(e.Button.Text == "Print")
			{
				//
				// Printing the label
				//
				PrintDocument();
			}
			else if(e.Button.Text == "Preview")
			{
				//
				// Print preview
				//
				PrintPreview();
			}
			else if(e.Button.Text == "Add Rectangle")
			{
				//
				// Add rectangle
				//
				found = false;
				AddRect rectangleDialog = new AddRect();
				rectangleDialog.ShowDialog();
				labelString = rectangleDialog.rectWidth;
				sizeString = rectangleDialog.rectHeight;
				itemToAdd = 0;
			}
			else if(e.Button.Text == "Add Barcode")
			{
				//
				// Add barcode
				//
				found = false;
				AddBarcode barcodeDialog = new AddBarcode();
				barcodeDialog.ShowDialog();
				labelString = barcodeDialog.labelString;
				sizeString = barcodeDialog.barcodeType.Trim();
				angle = barcodeDialog.angle;
				itemToAdd = 2;
			}
			else if(e.Button.Text == "Add Label")
			{
				//
				// Add label
				//
				found = false;
				Add labelDialog = new Add();
				labelDialog.ShowDialog();
				labelString = labelDialog.labelString;
				sizeString = labelDialog.sizeString.Trim();
				angle = labelDialog.angle;
				itemToAdd = 1;
			}
			else if(e.Button.Text == "Add Picture")
			{
				//
				// show open file dialog to add picture to the format and set the itemToAdd to 3
				//
				try
				{
					//set the dialog properties
					openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
					// The filter string pairs each description with its extension patterns,
					// separated by '|'.
					openFileDialog1.Filter = "All Image Files|*.bmp;*.ico;*.gif;*.jpeg;*.jpg;*.jfif;*.png;*.tif;*.tiff;*.wmf;*.emf|Windows Bitmap (*.bmp)|*.bmp|Windows Icon (*.ico)|*.ico|Graphics Interchange Format (*.gif)|*.gif|JPEG File Interchange Format (*.jpg)|*.jpg;*.jpeg;*.jfif|Portable Network Graphics (*.png)|*.png|Tag Image File Format (*.tif)|*.tif;*.tiff|All Files (*.*)|*.*";
					openFileDialog1.FilterIndex = 1 ;
					openFileDialog1.Title = "Select Graphics" ;
	
					//show the dialog
					openFileDialog1.ShowDialog();
					
					// Get the selected file name
					labelString = openFileDialog1.FileName;

					// The picture is placed on the next click on the panel, using the path from
					// labelString.
					itemToAdd = 3;
					
				}
				catch(Exception ee)
				{
					MessageBox.Show("Unable to select add picture. The following error occured: \n" + ee.Message);
				}
			}
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			// Toggles the preview and its picture box together. SaveConfig persists the choice.
			if(menuItem18.Checked)
			{
				menuItem18.Checked = false;				
				pictureBox2.Visible = false;
			}
			else
			{
				menuItem18.Checked = true;
				pictureBox2.Visible = true;
			}
			
			SaveConfig();

			LoadConfig();				
		}

		private void menuItem20_Click(object sender, System.EventArgs e)
		{
			//undo
			labelItems = undoItems;

		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			try
			{
				Help.ShowHelp(this,Application.StartupPath + "\\Label.chm");
			}
			catch(Exception ee)
			{
				MessageBox.Show("Unable to show help. The following error occured: \n" + ee.Message);
			}
		}

	}
}
