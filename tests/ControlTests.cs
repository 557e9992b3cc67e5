/*
 * Renders a PanelEx and a ButtonX with DrawToBitmap and samples single pixels against the colours
 * of a ColorScheme. Colours are compared through Near, which accepts a summed RGB difference below
 * 24. HotButton exposes OnMouseEnter, so a test can put a button in its hot state without a real
 * mouse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElraTia;
using Xunit;

public class ControlTests
{
	private static Bitmap Draw(Control c)
	{
		Bitmap bmp = new Bitmap(c.Width, c.Height);
		c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
		return bmp;
	}

	private static void Near(Color expected, Color actual)
	{
		// For example, (255,0,0) against (250,5,10) differs by 5+5+10=20, so the check passes.
		Assert.True(Math.Abs(expected.R - actual.R) + Math.Abs(expected.G - actual.G) + Math.Abs(expected.B - actual.B) < 24, expected + " != " + actual);
	}

	[Fact]
	public void PanelExPaintsItsStyleInTheSchemeColours()
	{
		PanelEx panel = new PanelEx();
		panel.Size = new Size(100, 100);
		panel.ColorSchemeStyle = eDotNetBarStyle.VisualStudio2005;
		panel.Style.BackColor1.ColorSchemePart = eColorSchemePart.BarBackground;
		panel.Style.BackColor2.ColorSchemePart = eColorSchemePart.BarBackground2;
		panel.Style.Border = eBorderType.SingleLine;
		panel.Style.BorderColor.Color = Color.Red;
		panel.Style.GradientAngle = 90;
		ColorScheme cs = new ColorScheme(eDotNetBarStyle.VisualStudio2005);
		using(Bitmap bmp = Draw(panel))
		{
			// Rows 2 and 97 sit near the two ends of a 90-degree gradient, so each should be close
			// to one of the two scheme colours; columns 0 and 99 fall on the single-line border.
			Near(cs.BarBackground, bmp.GetPixel(50, 2));
			Near(cs.BarBackground2, bmp.GetPixel(50, 97));
			Near(Color.Red, bmp.GetPixel(0, 50));
			Near(Color.Red, bmp.GetPixel(99, 50));
		}
	}

	private class HotButton : ButtonX
	{
		public void Hover()
		{
			OnMouseEnter(EventArgs.Empty);
		}
	}

	[Fact]
	public void ButtonXIsOrangeAndTakesTheHotColoursOfItsStyle()
	{
		HotButton office = new HotButton(), vs = new HotButton();
		office.Size = vs.Size = new Size(75, 23);
		vs.Style = eDotNetBarStyle.VisualStudio2005;
		using(Bitmap normal = Draw(vs))
		{
			Color c = normal.GetPixel(5, 11);
			Assert.True(c.R > 240 && c.G > 150 && c.G < 230 && c.B < 180, c.ToString());
		}
		office.Hover();
		vs.Hover();
		using(Bitmap hotOffice = Draw(office))
		using(Bitmap hotVs = Draw(vs))
		{
			Near(new ColorScheme(eDotNetBarStyle.Office2000).ItemHotBackground, hotOffice.GetPixel(5, 11));
			Near(SystemColors.Highlight, hotVs.GetPixel(0, 11));
			Assert.NotEqual(hotOffice.GetPixel(5, 11), hotVs.GetPixel(5, 11));
		}
	}
}
