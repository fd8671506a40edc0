/*
 * Collects a rectangle's width and height in a modal dialog and returns them as whole-number
 * strings in two public fields. The constructor fills the fields and the spinners from the given
 * strings; OK's click handler copies the spinners back, and the button's own OK result then closes
 * the form.
 */
using System;
using System.Windows.Forms;

namespace EditLabels
{
	/// <summary>
	/// Asks the size of a rectangle item in whole millimetres, as Form1 writes it into
	/// "Rectangle,x,y,w,h". OK copies the inputs into the two fields; Cancel leaves them as they
	/// were.
	/// </summary>
	public class AddRect : System.Windows.Forms.Form
	{
		public string rectWidth;
		public string rectHeight;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A new rectangle starts at 20 by 10 mm.
		/// </summary>
		public AddRect() : this("20", "10")
		{
		}

		/// <summary>
		/// Opens the dialog on an existing rectangle: width is its width and height its height.
		/// </summary>
		public AddRect(string width, string height)
		{
			InitializeComponent();
			this.rectWidth = width;
			this.rectHeight = height;
			// Each string must read as a whole number from 1 to 10000, the spinners' range, or
			// setting Value throws.
			this.numericUpDown1.Value = Convert.ToDecimal(width);
			this.numericUpDown2.Value = Convert.ToDecimal(height);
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
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Width (mm)";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(112, 16);
			this.numericUpDown1.Maximum = 10000;
			this.numericUpDown1.Minimum = 1;
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(80, 23);
			this.numericUpDown1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Height (mm)";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(112, 48);
			this.numericUpDown2.Maximum = 10000;
			this.numericUpDown2.Minimum = 1;
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(80, 23);
			this.numericUpDown2.TabIndex = 3;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(16, 88);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 27);
			this.button1.TabIndex = 4;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(112, 88);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 27);
			this.button2.TabIndex = 5;
			this.button2.Text = "Cancel";
			// 
			// AddRect
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(210, 128);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddRect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rectangle";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.rectWidth = Convert.ToInt32(this.numericUpDown1.Value).ToString();
			this.rectHeight = Convert.ToInt32(this.numericUpDown2.Value).ToString();
		}
	}
}
