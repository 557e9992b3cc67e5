using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElraTia
{
	public enum eStyleBorderType
	{
		None,
		Solid
	}

	/// <summary>
	/// Background and border of an element. Class names a style class: "TextBoxBorder" and
	/// "ListViewBorder" give the element a single-line border, "" none.
	/// </summary>
	public class ElementStyle
	{
		private string m_Class = "";
		public Color BackColor = Color.Empty;
		public eStyleBorderType Border = eStyleBorderType.None;
		public eColorSchemePart BorderColorSchemePart = eColorSchemePart.None;
		public int BorderWidth = 0;
		public eColorSchemePart BackColorSchemePart = eColorSchemePart.None;
		public eColorSchemePart BackColor2SchemePart = eColorSchemePart.None;
		public int BackColorGradientAngle = 0;

		/// <summary>
		/// Raised when Class changes, so the owner can update its border.
		/// </summary>
		public event EventHandler StyleChanged;

		public string Class
		{
			get { return m_Class; }
			set
			{
				m_Class = value;
				if(StyleChanged != null)
					StyleChanged(this, EventArgs.Empty);
			}
		}

		public bool HasClassBorder
		{
			get { return m_Class == "TextBoxBorder" || m_Class == "ListViewBorder"; }
		}

		/// <summary>
		/// Fills r with the back colour, or with the gradient of the two scheme parts, then draws
		/// the border. Scheme parts take their colours from cs.
		/// </summary>
		public void Paint(Graphics g, Rectangle r, ColorScheme cs)
		{
			if(r.Width <= 0 || r.Height <= 0)
				return;
			Color back = BackColorSchemePart != eColorSchemePart.None ? cs.GetColor(BackColorSchemePart) : BackColor;
			Color back2 = cs.GetColor(BackColor2SchemePart);
			if(!back.IsEmpty && !back2.IsEmpty)
			{
				using(LinearGradientBrush br = new LinearGradientBrush(r, back, back2, BackColorGradientAngle))
					g.FillRectangle(br, r);
			}
			else if(!back.IsEmpty)
			{
				using(SolidBrush br = new SolidBrush(back))
					g.FillRectangle(br, r);
			}
			int width = Border == eStyleBorderType.Solid ? BorderWidth : (HasClassBorder ? 1 : 0);
			if(width > 0)
			{
				Color c = BorderColorSchemePart != eColorSchemePart.None ? cs.GetColor(BorderColorSchemePart) : SystemColors.ControlDark;
				using(Pen pen = new Pen(c, width))
				{
					pen.Alignment = PenAlignment.Inset;
					g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
				}
			}
		}
	}
}
