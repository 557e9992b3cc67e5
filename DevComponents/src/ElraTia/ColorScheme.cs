/*
 * Defines the two visual styles and the ColorScheme that maps each style to colours derived from
 * the current system colours. Office2000 uses the system colours directly. VisualStudio2005 blends
 * Window toward Control or Highlight to make light gradient pairs. GetColor resolves an
 * eColorSchemePart name to one of four fields, and ElementStyle and ColorEx use it. Callers build
 * a new scheme on each paint, so the colours follow the system colours in effect at that moment.
 */
using System.Drawing;

namespace ElraTia
{
	/// <summary>
	/// Visual style of bars, panels and buttons.
	/// </summary>
	public enum eDotNetBarStyle
	{
		Office2000,
		VisualStudio2005
	}

	/// <summary>
	/// Names a colour of the colour scheme.
	/// </summary>
	public enum eColorSchemePart
	{
		None,
		BarBackground,
		BarBackground2,
		PanelBorder,
		PanelText
	}

	/// <summary>
	/// Colours used to paint bars, panels and items in one style. Office2000 takes the system
	/// colours as they are; VisualStudio2005 light gradients made from them.
	/// </summary>
	public class ColorScheme
	{
		/// <summary>
		/// The fields are public and writable, so a caller can adjust a scheme after it is built.
		/// </summary>
		public Color BarBackground, BarBackground2, PanelBorder, PanelText;
		public Color BarCaptionText, BarCaptionInactiveText;
		public Color ItemText, ItemHotText, ItemHotBackground, ItemHotBackground2, ItemHotBorder;
		public Color ItemPressedText, ItemPressedBackground, ItemPressedBackground2, ItemPressedBorder;
		public Color ItemExpandedBackground, ItemExpandedBackground2, ItemExpandedBorder;
		public int ItemHotBackgroundGradientAngle = 90, ItemPressedBackgroundGradientAngle = 90, ItemExpandedBackgroundGradientAngle = 90;

		public ColorScheme(eDotNetBarStyle style)
		{
			// These text colours are shared by both styles; VisualStudio2005 later overrides
			// ItemPressedText.
			ItemText = SystemColors.ControlText;
			ItemHotText = SystemColors.ControlText;
			ItemPressedText = SystemColors.ControlText;
			BarCaptionText = SystemColors.ControlText;
			BarCaptionInactiveText = SystemColors.GrayText;
			PanelText = SystemColors.ControlText;
			// Office2000 leaves ItemHotBackground2, ItemPressedBackground2 and
			// ItemExpandedBackground2 as Color.Empty. ButtonX treats an empty second colour as a
			// plain single-colour fill.
			if(style == eDotNetBarStyle.Office2000)
			{
				BarBackground = SystemColors.Control;
				BarBackground2 = SystemColors.Control;
				PanelBorder = SystemColors.ControlDark;
				ItemHotBackground = SystemColors.ControlLightLight;
				ItemHotBorder = SystemColors.ControlDark;
				ItemPressedBackground = SystemColors.ControlDark;
				ItemPressedBorder = SystemColors.ControlDarkDark;
				ItemExpandedBackground = SystemColors.ControlLight;
				ItemExpandedBorder = SystemColors.ControlDark;
			}
			else
			{
				BarBackground = Blend(SystemColors.Window, SystemColors.Control, 0.3f);
				BarBackground2 = Blend(SystemColors.Window, SystemColors.Control, 0.9f);
				PanelBorder = SystemColors.ControlDark;
				// If Window is (255,255,255) and Highlight is (0,120,215), a 0.2 blend gives
				// (204,228,247).
				ItemHotBackground = Blend(SystemColors.Window, SystemColors.Highlight, 0.2f);
				ItemHotBackground2 = Blend(SystemColors.Window, SystemColors.Highlight, 0.4f);
				ItemHotBorder = SystemColors.Highlight;
				ItemPressedBackground = Blend(SystemColors.Window, SystemColors.Highlight, 0.5f);
				ItemPressedBackground2 = Blend(SystemColors.Window, SystemColors.Highlight, 0.7f);
				ItemPressedBorder = SystemColors.Highlight;
				ItemPressedText = SystemColors.HighlightText;
				ItemExpandedBackground = SystemColors.Window;
				ItemExpandedBackground2 = SystemColors.Control;
				ItemExpandedBorder = SystemColors.ControlDark;
			}
		}

		/// <summary>
		/// The colour that part names, or Color.Empty for None.
		/// </summary>
		public Color GetColor(eColorSchemePart part)
		{
			// Only four parts are mapped; None and any other value return Color.Empty.
			switch(part)
			{
				case eColorSchemePart.BarBackground: return BarBackground;
				case eColorSchemePart.BarBackground2: return BarBackground2;
				case eColorSchemePart.PanelBorder: return PanelBorder;
				case eColorSchemePart.PanelText: return PanelText;
				default: return Color.Empty;
			}
		}

		/// <summary>
		/// This interpolates each channel linearly and truncates: 0 gives c1 and 1 gives c2. The
		/// result is always opaque, because the three-argument FromArgb sets full alpha.
		/// </summary>
		private static Color Blend(Color c1, Color c2, float amount)
		{
			return Color.FromArgb((int)(c1.R + (c2.R - c1.R) * amount), (int)(c1.G + (c2.G - c1.G) * amount), (int)(c1.B + (c2.B - c1.B) * amount));
		}
	}
}
