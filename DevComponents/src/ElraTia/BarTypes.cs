using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ElraTia.Design
{
	public interface IBarDesignerServices {}
}

namespace ElraTia
{
	public interface IDockInfo {}
	public interface IBarImageSize {}
	public interface IOwner {}
	public interface IOwnerMenuSupport {}
	public interface IMessageHandlerClient {}
	public interface ICustomSerialization {}
	public interface IRenderingSupport {}
	public interface IAccessibilitySupport {}
	public interface IOwnerLocalize {}

	public enum eBarState { Docked, Floating, Popup }
	/// <summary>Caption draws a filled caption, CaptionDotted a dotted line under it, CaptionTaskPane a drop-down caption button.</summary>
	public enum eGrabHandleStyle { None, Caption, CaptionTaskPane, CaptionDotted }
	/// <summary>Docked is a tool window, whose caption text stays active without focus.</summary>
	public enum eLayoutType { Toolbar, Docked }
	public enum eBarRenderPart { CloseButton, AutoHideButton, CustomizeButton, CaptionTaskPane }
	[Flags]
	public enum eTextFormat
	{
		Default=0,
		VerticalCenter=(int)TextFormatFlags.VerticalCenter,
		SingleLine=(int)TextFormatFlags.SingleLine,
		EndEllipsis=(int)TextFormatFlags.EndEllipsis
	}
	/// <summary>Values are the WINDOW class part and state ids of the visual styles.</summary>
	public enum ThemeWindowParts { SmallCaption=2, SmallCloseButton=19 }
	public enum ThemeWindowStates { CaptionActive=1, CaptionInactive=2, ButtonNormal=1, ButtonHot=2, ButtonPushed=3 }

	/// <summary>
	/// Raised before a system button is drawn: a handler may change Bounds or set Cancel to skip drawing.
	/// </summary>
	public class RenderBarEventArgs:EventArgs
	{
		public RenderBarEventArgs(Bar bar, Graphics g, eBarRenderPart part, Rectangle bounds)
		{
			Bar=bar;
			Graphics=g;
			Part=part;
			Bounds=bounds;
		}
		public Bar Bar { get; private set; }
		public Graphics Graphics { get; private set; }
		public eBarRenderPart Part { get; private set; }
		public Rectangle Bounds { get; set; }
		public bool Cancel { get; set; }
	}

	public class ItemPaintArgs
	{
		public Graphics Graphics;
		public ColorScheme Colors;
		public Font Font;
	}

	/// <summary>
	/// Bounds, hover and pressed state of the bar's system buttons.
	/// </summary>
	internal class SystemButtons
	{
		public Size ButtonSize=new Size(11,11);
		public Rectangle CloseButtonRect, AutoHideButtonRect, CustomizeButtonRect, CaptionButtonRect;
		public bool MouseOverClose, MouseDownClose, MouseOverAutoHide, MouseDownAutoHide;
		public bool MouseOverCustomize, MouseDownCustomize, MouseOverCaption, MouseDownCaption;
	}

	/// <summary>
	/// An item of a bar: paints its Text in Bounds.
	/// </summary>
	public class BarItem
	{
		private List<BarItem> m_SubItems=new List<BarItem>();
		public BarItem() {}
		public BarItem(string text) { Text=text; }
		public string Text { get; set; }
		public Rectangle Bounds { get; set; }
		/// <summary>True while the item's drop-down is open.</summary>
		public bool Expanded { get; set; }
		public List<BarItem> SubItems { get { return m_SubItems; } }

		public virtual void Paint(ItemPaintArgs pa)
		{
			Rectangle r=Bounds;
			r.Inflate(-4,0);
			TextDrawing.DrawString(pa.Graphics,Text,pa.Font,pa.Colors.ItemText,r,eTextFormat.SingleLine|eTextFormat.VerticalCenter|eTextFormat.EndEllipsis);
		}
	}

	/// <summary>
	/// Holds a bar's items, lays them out in a row or a column and paints them.
	/// </summary>
	public class BarItemContainer:BarItem
	{
		public Color BackColor { get; set; }
		public eDotNetBarStyle EffectiveStyle { get; set; }

		public void RecalcSize(Rectangle area, Font font, bool vertical)
		{
			Bounds=area;
			int x=area.X, y=area.Y;
			foreach(BarItem item in SubItems)
			{
				Size s=TextRenderer.MeasureText(item.Text,font)+new Size(8,6);
				item.Bounds=vertical?new Rectangle(area.X,y,area.Width,s.Height):new Rectangle(x,area.Y,s.Width,s.Height);
				x+=s.Width;
				y+=s.Height;
			}
		}

		public override void Paint(ItemPaintArgs pa)
		{
			foreach(BarItem item in SubItems)
				item.Paint(pa);
		}
	}

	internal static class TextDrawing
	{
		public static void DrawString(Graphics g, string text, Font font, Color color, Rectangle r, eTextFormat format)
		{
			TextRenderer.DrawText(g,text,font,r,color,(TextFormatFlags)format);
		}
	}

	internal static class BarFunctions
	{
		public static void DrawBorder(Graphics g, BorderStyle border, Rectangle r, Color color)
		{
			if(border==BorderStyle.FixedSingle)
				ControlPaint.DrawBorder(g,r,color,ButtonBorderStyle.Solid);
			else if(border==BorderStyle.Fixed3D)
				ControlPaint.DrawBorder3D(g,r,Border3DStyle.Sunken);
		}

		/// <summary>
		/// The brush's rect is one pixel larger on each side so the first line of r is not drawn in the end colour.
		/// </summary>
		public static LinearGradientBrush CreateLinearGradientBrush(Rectangle r, Color c1, Color c2, float angle)
		{
			r.Inflate(1,1);
			return new LinearGradientBrush(r,c1,c2,angle);
		}
	}

	internal static class DisplayHelp
	{
		public static void FillRectangle(Graphics g, Rectangle r, Color color)
		{
			using(SolidBrush br=new SolidBrush(color))
				g.FillRectangle(br,r);
		}
	}

	internal static class NativeFunctions
	{
		/// <summary>Draws the outline inside r.</summary>
		public static void DrawRectangle(Graphics g, Pen pen, Rectangle r)
		{
			g.DrawRectangle(pen,r.X,r.Y,r.Width-1,r.Height-1);
		}
	}

	internal static class ThemeWindow
	{
		public static void DrawBackground(Graphics g, ThemeWindowParts part, ThemeWindowStates state, Rectangle r)
		{
			new VisualStyleRenderer("WINDOW",(int)part,(int)state).DrawBackground(g,r);
		}
	}
}
