namespace MobileRobot.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	public class WorldControl : PolygonControl
	{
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

		private float x;
		private float width;
		private float y;
		private float height;
		private float size;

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
			_tsCopy.Enabled		= false;
			_tsCut.Enabled		= false;
			_tsDelete.Enabled	= false;
			_tsEnable.Enabled	= false;

			_font	= new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
			_format	= new StringFormat(StringFormatFlags.DirectionVertical);

			Inflat		= 20;
			size		= 15;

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
			x		= (float)Inflat;
			width	= (float)(Width - 2 * Inflat);
			y		= (float)Inflat;
			height	= (float)(Height - 2 * Inflat);

			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			bool	b	= (_x >= x) && (_x <= Width - x) && (_y >= y) && (_y <= Height - y);
			PointF[] arr = new PointF[] { new PointF(_x - 2, 0), new PointF(_x + 2, 0), new PointF(_x, y) };
			PointF[] arr2 = new PointF[] { new PointF(0, _y - 2), new PointF(0, _y + 2), new PointF(x, _y) };
			PointF[] arr3 = new PointF[] { new PointF(_x - 2, Height), new PointF(_x + 2, Height), new PointF(_x, Height - y) };
			PointF[] arr4 = new PointF[] { new PointF(Width, _y - 2), new PointF(Width, _y + 2), new PointF(Width - x, _y) };

			int		horzCenter	 = Width / 2;
			int		vertCenter	 = Height / 2;
			int		horzOffset	 = Width / 10;
			int		vertOffset	 = Height / 10;

			g.FillRectangle(brushBack, x, 0, width, size);

			if (b)
			{
				g.FillPolygon(brushArrow, arr);
				g.FillPolygon(brushArrow, arr3);
			}

			g.DrawRectangle(penFore, x, 0, width, size);
			g.FillRectangle(brushBack, 0, y, size, height);

			if (b)
			{
				g.FillPolygon(brushArrow, arr2);
				g.FillPolygon(brushArrow, arr4);
			}

			g.DrawRectangle(penFore, 0, y, size, height);

			base.OnPaint(e);

			// Рисуем сетку
			g.DrawRectangle(penArrow2, x, y, width, height);
			for (int i = 0; i < 5; i++)
			{
				float px = (float)horzCenter + (float)i * horzOffset;
				float nx = (float)horzCenter - (float)i * horzOffset;
				float py = (float)vertCenter + (float)i * vertOffset;
				float ny = (float)vertCenter - (float)i * vertOffset;

				g.DrawLine(penArrow2, px, y, px, Height - y);
				g.DrawLine(penArrow2, nx, y, nx, Height - y);
				g.DrawLine(penArrow2, x, py, Width - x, py);
				g.DrawLine(penArrow2, x, ny, Width - x, ny);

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
			if (b)
			{
				g.DrawLine(penArrow, _x, y, _x, Height - y);
				g.DrawLine(penArrow, x, _y, Width - x, _y);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			using (SolidBrush brush = new SolidBrush(BackColor))
				pevent.Graphics.FillRectangle(brush, ClientRectangle);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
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
