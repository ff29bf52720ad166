/*
 * Draws a world view on top of a PolygonControl: rulers along the top and left edges, a grid of
 * lines centred on the control, coordinate labels, and cross-hair lines with edge markers at a
 * tracked point. OnResize derives the drawing frame from the Inflat margin, OnMouseMove or the
 * LineX and LineY setters move the tracked point, and OnPaint draws everything from those shared
 * fields.
 */
namespace MobileRobot.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	public class WorldControl : PolygonControl
	{
		/// <summary>
		/// Tracked point in client pixels; set by mouse moves or from outside through LineX and
		/// LineY.
		/// </summary>
		private float _x;
		private float _y;

		private Font			_font;
		private StringFormat	_format;

		private Brush brushBack;
		private Brush brushFore;
		private Pen   penFore;

		private Brush brushArrow;
		private Pen   penArrow;
		private Pen   penArrow2;

		private float _frameX;
		private float _frameWidth;
		private float _frameY;
		private float _frameHeight;
		private float _rulerSize;

		/// <summary>
		/// The setter only stores the value; callers must call InvalidateRule to see the new
		/// position drawn.
		/// </summary>
		public float LineX
		{
			get { return _x; }
			set { _x = value; }
		}

		public float LineY
		{
			get { return _y; }
			set { _y = value; }
		}

		public WorldControl() : base()
		{
			// Copy, cut, delete and enable buttons inherited from the base control are switched
			// off for this view.
			_tsCopy.Enabled		= false;
			_tsCut.Enabled		= false;
			_tsDelete.Enabled	= false;
			_tsEnable.Enabled	= false;

			_font	= new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
			// Vertical text direction for the labels on the left ruler.
			_format	= new StringFormat(StringFormatFlags.DirectionVertical);

			// Margin of 20 pixels around the grid frame; the rulers are 15 pixels deep inside that
			// margin.
			Inflat		= 20;
			_rulerSize	= 15;

			brushBack	= new SolidBrush(Color.FromArgb(100, Color.White));
			brushFore	= new SolidBrush(Color.FromArgb(100, Color.Black));
			penFore		= new Pen(Color.FromArgb(100, Color.Black));

			brushArrow	= new SolidBrush(Color.FromArgb(180, Color.Red));
			penArrow	= new Pen(Color.FromArgb(100, Color.Red));
			penArrow2	= new Pen(Color.FromArgb(25, Color.Blue));
		}

		protected override void OnSetStyle()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		protected override void OnResize(EventArgs e)
		{
			// Frame is the client area minus Inflat on every side, e.g. 400x300 with Inflat 20
			// gives a frame at (20,20) of 360x260.
			_frameX		= (float)Inflat;
			_frameWidth	= (float)(Width - 2 * Inflat);
			_frameY		= (float)Inflat;
			_frameHeight	= (float)(Height - 2 * Inflat);

			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Markers and cross-hair are drawn only when the point lies within the frame, edges
			// included.
			bool	cursorInside	= (_x >= _frameX) && (_x <= Width - _frameX) && (_y >= _frameY) && (_y <= Height - _frameY);
			// Each marker is a triangle 4 pixels wide at a control edge, pointing in to the frame
			// at the point's x or y.
			PointF[] topArrow = new PointF[] { new PointF(_x - 2, 0), new PointF(_x + 2, 0), new PointF(_x, _frameY) };
			PointF[] leftArrow = new PointF[] { new PointF(0, _y - 2), new PointF(0, _y + 2), new PointF(_frameX, _y) };
			PointF[] bottomArrow = new PointF[] { new PointF(_x - 2, Height), new PointF(_x + 2, Height), new PointF(_x, Height - _frameY) };
			PointF[] rightArrow = new PointF[] { new PointF(Width, _y - 2), new PointF(Width, _y + 2), new PointF(Width - _frameX, _y) };

			int		horzCenter	 = Width / 2;
			int		vertCenter	 = Height / 2;
			// Grid spacing is a tenth of the control size, e.g. width 400 gives lines every 40
			// pixels either side of x 200.
			int		horzOffset	 = Width / 10;
			int		vertOffset	 = Height / 10;

			g.FillRectangle(brushBack, _frameX, 0, _frameWidth, _rulerSize);

			if (cursorInside)
			{
				g.FillPolygon(brushArrow, topArrow);
				g.FillPolygon(brushArrow, bottomArrow);
			}

			g.DrawRectangle(penFore, _frameX, 0, _frameWidth, _rulerSize);
			g.FillRectangle(brushBack, 0, _frameY, _rulerSize, _frameHeight);

			if (cursorInside)
			{
				g.FillPolygon(brushArrow, leftArrow);
				g.FillPolygon(brushArrow, rightArrow);
			}

			g.DrawRectangle(penFore, 0, _frameY, _rulerSize, _frameHeight);

			// Base painting runs after the rulers and before the grid, so grid, labels and
			// cross-hair are drawn over it.
			base.OnPaint(e);

			// Рисуем сетку
			g.DrawRectangle(penArrow2, _frameX, _frameY, _frameWidth, _frameHeight);
			// Five steps each way from the centre; at i = 0 both lines fall on the centre line.
			// Labels are pixel offsets divided by ZoomX or ZoomY, shown with one decimal.
			for (int i = 0; i < 5; i++)
			{
				float px = horzCenter + i * horzOffset;
				float nx = horzCenter - i * horzOffset;
				float py = vertCenter + i * vertOffset;
				float ny = vertCenter - i * vertOffset;

				g.DrawLine(penArrow2, px, _frameY, px, Height - _frameY);
				g.DrawLine(penArrow2, nx, _frameY, nx, Height - _frameY);
				g.DrawLine(penArrow2, _frameX, py, Width - _frameX, py);
				g.DrawLine(penArrow2, _frameX, ny, Width - _frameX, ny);

				// Подписи
				double pvx = i * horzOffset / ZoomX;
				double pvy = i * vertOffset / ZoomY;
				double nvx = -i * horzOffset / ZoomX;
				double nvy = -i * vertOffset / ZoomY;

				g.DrawString(pvx.ToString("F1"), _font, brushFore, px - 10, 0);
				g.DrawString(nvx.ToString("F1"), _font, brushFore, nx - 10, 0);
				g.DrawString(pvy.ToString("F1"), _font, brushFore, 0, py - 10, _format);
				g.DrawString(nvy.ToString("F1"), _font, brushFore, 0, ny - 10, _format);
			}

			// Рисуем линии курсора
			if (cursorInside)
			{
				g.DrawLine(penArrow, _x, _frameY, _x, Height - _frameY);
				g.DrawLine(penArrow, _frameX, _y, Width - _frameX, _y);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Fills the whole client area with BackColor.
			using (SolidBrush brush = new SolidBrush(BackColor))
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Every mouse move repaints the whole control, which the double buffering set in
			// OnSetStyle keeps from flickering.
			_x = e.X;
			_y = e.Y;

			InvalidateRule();

			base.OnMouseMove(e);
		}

		public void InvalidateRule()
		{
			Invalidate();
		}
	}
}
