/*
 * ColorEx resolves either a direct colour or a scheme part, and ItemStyle groups four of them with
 * alignment, border and gradient angle. PanelEx paints its own client area in order: canvas
 * colour, then the style's solid or gradient fill, then an optional single-line border, then its
 * Text. Scheme colours come from a ColorScheme built for ColorSchemeStyle on each paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElraTia
{
	public enum eBorderType
	{
		None,
		SingleLine
	}

	/// <summary>
	/// A colour given directly, or by naming a part of the colour scheme.
	/// </summary>
	public class ColorEx
	{
		public Color Color = Color.Empty;
		public eColorSchemePart ColorSchemePart = eColorSchemePart.None;

		public Color GetColor(ColorScheme cs)
		{
			// A scheme part takes precedence over Color. With no part and no colour set,
			// Color.Empty is returned, and the panel then skips that fill.
			return ColorSchemePart == eColorSchemePart.None ? Color : cs.GetColor(ColorSchemePart);
		}
	}

	public class ItemStyle
	{
		public StringAlignment Alignment = StringAlignment.Near;
		public ColorEx BackColor1 = new ColorEx();
		public ColorEx BackColor2 = new ColorEx();
		public ColorEx BorderColor = new ColorEx();
		public ColorEx ForeColor = new ColorEx();
		public eBorderType Border = eBorderType.None;
		public int GradientAngle = 0;
	}

	/// <summary>
	/// A container that paints its canvas colour, the gradient of its Style, the border and its
	/// Text, taking scheme colours from the scheme of ColorSchemeStyle.
	/// </summary>
	public class PanelEx : Panel
	{
		private ItemStyle m_Style = new ItemStyle();
		public Color CanvasColor = SystemColors.Control;
		public eDotNetBarStyle ColorSchemeStyle = eDotNetBarStyle.Office2000;

		public PanelEx()
		{
			// Turning on UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint, and
			// the double buffer avoids flicker on resize redraws.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public ItemStyle Style
		{
			get { return m_Style; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			if(r.Width <= 0 || r.Height <= 0)
				return;
			ColorScheme cs = new ColorScheme(ColorSchemeStyle);
			using(SolidBrush canvas = new SolidBrush(CanvasColor))
				g.FillRectangle(canvas, r);

			Color c1 = m_Style.BackColor1.GetColor(cs), c2 = m_Style.BackColor2.GetColor(cs);
			if(!c1.IsEmpty)
			{
				// The first colour decides whether any fill happens. The second only switches the
				// fill from solid to gradient.
				using(Brush br = c2.IsEmpty ? (Brush)new SolidBrush(c1) : new LinearGradientBrush(r, c1, c2, m_Style.GradientAngle))
					g.FillRectangle(br, r);
			}
			if(m_Style.Border == eBorderType.SingleLine)
			{
				using(Pen pen = new Pen(m_Style.BorderColor.GetColor(cs)))
					g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
			}
			// The text is drawn centred vertically, aligned horizontally by Style.Alignment, and
			// is skipped when empty.
			if(this.Text != "")
			{
				using(StringFormat sf = new StringFormat())
				using(SolidBrush br = new SolidBrush(m_Style.ForeColor.GetColor(cs)))
				{
					sf.Alignment = m_Style.Alignment;
					sf.LineAlignment = StringAlignment.Center;
					g.DrawString(this.Text, this.Font, br, r, sf);
				}
			}
		}
	}
}
