/*
 * Collects a label's text, size and turn in a modal dialog and returns them in three public string
 * fields. The constructor fills the fields and the controls from the given strings, so an edit
 * starts from the item's stored values. OK's handler checks the text, copies the controls back and
 * only then sets the result that closes the form; Cancel closes through its button's own result.
 */
using System;
using System.Windows.Forms;

namespace EditLabels
{
	/// <summary>
	/// Asks the text, font size in points and angle of a label item. The angle is chosen in
	/// degrees and stored as a count of quarter turns, "0" to "3", as DrawLabel reads it. OK copies
	/// the inputs into labelString, sizeString and angle, unless the text holds a comma; Cancel
	/// leaves them as they were.
	/// </summary>
	public class Add : System.Windows.Forms.Form
	{
		public string labelString;
		public string sizeString;
		public string angle;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A new label starts with empty text at 12 pt and no turn.
		/// </summary>
		public Add() : this("", "12", "0")
		{
		}

		/// <summary>
		/// Opens the dialog on an existing label with its text, size and angle fields.
		/// </summary>
		public Add(string text, string size, string angle)
		{
			InitializeComponent();
			this.labelString = text;
			this.sizeString = size;
			this.angle = angle;
			this.textBox1.Text = text;
			// size must read as a number from 1 to 500, the spinner's range, or setting Value
			// throws.
			this.numericUpDown1.Value = Convert.ToDecimal(size);
			this.comboBox1.SelectedIndex = Convert.ToInt32(angle);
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
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Text";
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
			this.label2.Text = "Size (pt)";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(112, 48);
			this.numericUpDown1.Maximum = 500;
			this.numericUpDown1.Minimum = 1;
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(80, 23);
			this.numericUpDown1.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Angle";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "0",
														   "90",
														   "180",
														   "270"});
			this.comboBox1.Location = new System.Drawing.Point(112, 80);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(80, 23);
			this.comboBox1.TabIndex = 5;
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
			// Add
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(290, 160);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Add";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Label";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// A comma separates the fields of an item in label.txt, so the dialog stays open
			// and OK's dialog result is set only below
			if (this.textBox1.Text.IndexOf(',') > -1)
			{
				MessageBox.Show("The text cannot hold a comma.", "Label");
				return;
			}
			this.labelString = this.textBox1.Text;
			this.sizeString = Convert.ToInt32(this.numericUpDown1.Value).ToString();
			// The index is stored, not the entry's text: choosing 270 stores "3".
			this.angle = this.comboBox1.SelectedIndex.ToString();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
