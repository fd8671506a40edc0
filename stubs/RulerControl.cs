// Stand-in for the Lyquidity ruler control library, which no package registry serves. It holds
// only the members that Form1 uses, and paints a working ruler from them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lyquidity.UtilityLibrary.Controls
{
	public enum enumOrientation { Horizontal, Vertical }

	public enum enumRulerAlignment { BottomOrRight }

	public enum enumScaleMode { Inches }

	/// <summary>
	/// A ruler in inches times ZoomFactor at the screen's DPI, counted from StartValue. Each
	/// MajorInterval has a numbered full-length mark and is cut into Divisions parts; the middle
	/// mark is the ruler's thickness over MiddleMarkFactor, the others over DivisionMarkFactor.
	/// Marks stand on the bottom edge (horizontal) or the right edge (vertical). While
	/// MouseTrackingOn is true a line follows the pointer over the form.
	/// </summary>
	public class RulerControl : Control, IMessageFilter
	{
		private const int WM_MOUSEMOVE = 0x200;

		private int divisionMarkFactor = 5;
		private int divisions = 10;
		private int majorInterval = 1;
		private int middleMarkFactor = 3;
		private bool mouseTrackingOn = false;
		private enumOrientation orientation = enumOrientation.Horizontal;
		private enumRulerAlignment rulerAlignment = enumRulerAlignment.BottomOrRight;
		private enumScaleMode scaleMode = enumScaleMode.Inches;
		private double startValue = 0;
		private bool verticalNumbers = false;
		private double zoomFactor = 1;
		// Pointer position along the ruler in pixels, or -1 while it is not known.
		private int mousePosition = -1;

		public RulerControl()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			Application.AddMessageFilter(this);
		}

		public int DivisionMarkFactor { get { return this.divisionMarkFactor; } set { this.divisionMarkFactor = value; this.Invalidate(); } }
		public int Divisions { get { return this.divisions; } set { this.divisions = value; this.Invalidate(); } }
		public int MajorInterval { get { return this.majorInterval; } set { this.majorInterval = value; this.Invalidate(); } }
		public int MiddleMarkFactor { get { return this.middleMarkFactor; } set { this.middleMarkFactor = value; this.Invalidate(); } }
		public bool MouseTrackingOn { get { return this.mouseTrackingOn; } set { this.mouseTrackingOn = value; } }
		public enumOrientation Orientation { get { return this.orientation; } set { this.orientation = value; this.Invalidate(); } }
		public enumRulerAlignment RulerAlignment { get { return this.rulerAlignment; } set { this.rulerAlignment = value; this.Invalidate(); } }
		public enumScaleMode ScaleMode { get { return this.scaleMode; } set { this.scaleMode = value; this.Invalidate(); } }
		public double StartValue { get { return this.startValue; } set { this.startValue = value; this.Invalidate(); } }
		public bool VerticalNumbers { get { return this.verticalNumbers; } set { this.verticalNumbers = value; this.Invalidate(); } }
		public double ZoomFactor { get { return this.zoomFactor; } set { this.zoomFactor = value; this.Invalidate(); } }

		protected override void Dispose(bool disposing)
		{
			Application.RemoveMessageFilter(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sees every mouse move of the program, so the tracking line follows the pointer over
		/// the whole form and not only over the ruler. The message is never swallowed.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_MOUSEMOVE && this.mouseTrackingOn && this.IsHandleCreated)
			{
				Point p = this.PointToClient(Control.MousePosition);
				int position = (this.orientation == enumOrientation.Horizontal) ? p.X : p.Y;
				if (position != this.mousePosition)
				{
					this.mousePosition = position;
					this.Invalidate();
				}
			}
			return false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			bool horizontal = (this.orientation == enumOrientation.Horizontal);
			int length = horizontal ? this.Width : this.Height;
			int thickness = horizontal ? this.Height : this.Width;
			double pixelsPerInch = (horizontal ? g.DpiX : g.DpiY) * this.zoomFactor;
			double step = pixelsPerInch * this.majorInterval / Math.Max(this.divisions, 1);

			g.Clear(this.BackColor);
			Pen pen = new Pen(this.ForeColor);
			SolidBrush brush = new SolidBrush(this.ForeColor);
			StringFormat format = new StringFormat();
			if (this.verticalNumbers)
				format.FormatFlags = StringFormatFlags.DirectionVertical;

			// The first mark at or after StartValue, counted in divisions from zero.
			int mark = (int)Math.Ceiling(this.startValue * pixelsPerInch / step);
			for (double position = mark * step - this.startValue * pixelsPerInch; position < length; position += step, mark++)
			{
				int markLength;
				if (mark % this.divisions == 0)
					markLength = thickness;
				else if (this.divisions % 2 == 0 && mark % this.divisions == this.divisions / 2)
					markLength = thickness / Math.Max(this.middleMarkFactor, 1);
				else
					markLength = thickness / Math.Max(this.divisionMarkFactor, 1);

				float at = (float)position;
				if (horizontal)
					g.DrawLine(pen, at, thickness - markLength, at, thickness);
				else
					g.DrawLine(pen, thickness - markLength, at, thickness, at);

				if (mark % this.divisions == 0)
				{
					string number = (mark / this.divisions * this.majorInterval).ToString();
					if (horizontal)
						g.DrawString(number, this.Font, brush, at + 1, 0, format);
					else
						g.DrawString(number, this.Font, brush, 0, at + 1, format);
				}
			}

			if (this.mousePosition >= 0 && this.mousePosition < length)
			{
				if (horizontal)
					g.DrawLine(pen, this.mousePosition, 0, this.mousePosition, thickness);
				else
					g.DrawLine(pen, 0, this.mousePosition, thickness, this.mousePosition);
			}
			pen.Dispose();
			brush.Dispose();
		}
	}
}
