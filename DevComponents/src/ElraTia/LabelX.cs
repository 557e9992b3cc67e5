/*
 * Adds a horizontal text-alignment property and an ElementStyle background to a transparent label.
 * The background style is painted with an Office2000 scheme just after the base background and
 * before the text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElraTia
{
	/// <summary>
	/// A label whose TextAlignment aligns its text horizontally, over its BackgroundStyle.
	/// </summary>
	public class LabelX : Label
	{
		private ElementStyle m_BackgroundStyle = new ElementStyle();

		public LabelX()
		{
			this.BackColor = Color.Transparent;
			this.TextAlignment = StringAlignment.Near;
		}

		public ElementStyle BackgroundStyle
		{
			get { return m_BackgroundStyle; }
		}

		public StringAlignment TextAlignment
		{
			// Any TextAlign other than MiddleLeft or MiddleCenter reads back as Far, so TopLeft
			// also reads as Far.
			get { return this.TextAlign == ContentAlignment.MiddleLeft ? StringAlignment.Near : (this.TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : StringAlignment.Far); }
			set { this.TextAlign = value == StringAlignment.Near ? ContentAlignment.MiddleLeft : (value == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleRight); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			m_BackgroundStyle.Paint(e.Graphics, this.ClientRectangle, new ColorScheme(eDotNetBarStyle.Office2000));
		}
	}
}
