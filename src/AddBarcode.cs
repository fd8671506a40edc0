/*
 * Collects a barcode's data, type and turn in a modal dialog and returns them in three public
 * string fields. The constructor fills the fields and the controls from the given strings, so a
 * double click on a barcode reopens it with its stored values. OK's handler checks the data,
 * copies the controls back and then sets the result that closes the form; Cancel closes through
 * its button's own result.
 */
using System;
using System.Windows.Forms;

namespace EditLabels
{
	/// <summary>
	/// Asks the data, type and angle of a barcode item. The types are the two that Form1 draws;
	/// the angle is chosen in degrees and stored as a count of quarter turns, "0" to "3". OK
	/// copies the inputs into labelString, barcodeType and angle, unless the data holds
	/// a comma; Cancel leaves them as they were.
	/// </summary>
	public class AddBarcode : System.Windows.Forms.Form
	{
		public string labelString;
		public string barcodeType;
		public string angle;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A new barcode starts with empty data, Code 128 and no turn.
		/// </summary>
		public AddBarcode() : this("", "Code 128", "0")
		{
		}

		/// <summary>
		/// Opens the dialog on an existing barcode with its data, type and angle fields.
		/// </summary>
		public AddBarcode(string data, string type, string angle)
		{
			InitializeComponent();
			this.labelString = data;
			this.barcodeType = type;
			this.angle = angle;
			this.textBox1.Text = data;
			// The type is selected by its exact entry text, so "Code 39" picks the second entry.
			this.comboBox1.SelectedItem = type;
			// angle must be "0" to "3"; it indexes the degree entries, so "1" shows 90.
			this.comboBox2.SelectedIndex = Convert.ToInt32(angle);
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Data";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(112, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(160, 23);
			this.textBox1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Type";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "Code 128",
														   "Code 39"});
			this.comboBox1.Location = new System.Drawing.Point(112, 48);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(112, 23);
			this.comboBox1.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Angle";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Items.AddRange(new object[] {
														   "0",
														   "90",
														   "180",
														   "270"});
			this.comboBox2.Location = new System.Drawing.Point(112, 80);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(80, 23);
			this.comboBox2.TabIndex = 5;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(16, 120);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 27);
			this.button1.TabIndex = 6;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(112, 120);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 27);
			this.button2.TabIndex = 7;
			this.button2.Text = "Cancel";
			// 
			// AddBarcode
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(290, 160);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddBarcode";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Barcode";
			this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// A comma separates the fields of an item in label.txt, so the dialog stays open
			// and OK's dialog result is set only below
			if (this.textBox1.Text.IndexOf(',') > -1)
			{
				MessageBox.Show("The text cannot hold a comma.", "Barcode");
				return;
			}
			this.labelString = this.textBox1.Text;
			// The entry's text is kept as the type, e.g. "Code 39".
			this.barcodeType = this.comboBox1.SelectedItem.ToString();
			this.angle = this.comboBox2.SelectedIndex.ToString();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
