/*
 * Paints a push button itself, tracking hover and left-button press through the mouse events, each
 * of which repaints. OnPaint picks colours in the order disabled, pressed, hot, normal. Normal
 * uses a fixed light-orange gradient, while hot and pressed take their colours from a ColorScheme
 * built for Style on each paint. It then fills a vertical gradient, draws a one-pixel border and
 * centres the text on a single line.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElraTia
{
	public enum eButtonColor
	{
		OrangeWithBackground
	}

	/// <summary>
	/// A push button drawn in the colours of its ColorTable, hot and pressed in the colours of
	/// the scheme of its Style.
	/// </summary>
	public class ButtonX : Button
	{
		public eButtonColor ColorTable = eButtonColor.OrangeWithBackground;
		/// <summary>
		/// Style only chooses the scheme for the hot and pressed colours.
		/// </summary>
		public eDotNetBarStyle Style = eDotNetBarStyle.Office2000;
		private bool m_MouseOver = false;
		private bool m_MouseDown = false;

		protected override void OnMouseEnter(EventArgs e)
		{
			m_MouseOver = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_MouseOver = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the left button counts as a press; any other button clears the pressed look.
			m_MouseDown = e.Button == MouseButtons.Left;
			this.Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any button release ends the pressed look.
			m_MouseDown = false;
			this.Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			// This skips degenerate sizes, because a LinearGradientBrush cannot be built on an
			// empty rectangle.
			if(r.Width <= 1 || r.Height <= 1)
				return;
			ColorScheme cs = new ColorScheme(Style);
			// OrangeWithBackground: a light orange gradient with an orange border.
			Color back = Color.FromArgb(255, 226, 180), back2 = Color.FromArgb(255, 190, 110), border = Color.FromArgb(230, 140, 40);
			Color text = this.ForeColor;
			if(!this.Enabled)
			{
				back = back2 = SystemColors.Control;
				border = SystemColors.ControlDark;
				text = SystemColors.GrayText;
			}
			else if(m_MouseDown)
			{
				back = cs.ItemPressedBackground;
				// Office2000 leaves the second pressed colour empty, so the gradient collapses to
				// one colour.
				back2 = cs.ItemPressedBackground2.IsEmpty ? back : cs.ItemPressedBackground2;
				border = cs.ItemPressedBorder;
				text = cs.ItemPressedText;
			}
			else if(m_MouseOver)
			{
				back = cs.ItemHotBackground;
				back2 = cs.ItemHotBackground2.IsEmpty ? back : cs.ItemHotBackground2;
				border = cs.ItemHotBorder;
				text = cs.ItemHotText;
			}
			// An angle of 90 runs the gradient from top to bottom.
			using(LinearGradientBrush br = new LinearGradientBrush(r, back, back2, 90))
				g.FillRectangle(br, r);
			using(Pen pen = new Pen(border))
				g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
			TextRenderer.DrawText(g, this.Text, this.Font, r, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}
	}
}
