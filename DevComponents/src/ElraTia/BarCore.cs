/*
 * Lays out and paints a bar's caption, system buttons and items, and tracks the mouse over those
 * buttons. OnPaint clears two button rectangles, runs RecalcLayout to place the items for the
 * current state, then calls PaintOffice. The button rectangles and hover and pressed flags live in
 * one shared SystemButtons object: painting fills in the rectangles, and the mouse handlers test
 * points against them. TrackButtons updates the flags and repaints only buttons whose look
 * changed. A mouse release then hides the bar or opens the caption drop-down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElraTia
{
	/// <summary>
	/// A bar of items: docked with an optional caption and system buttons, floating with its own
	/// caption, or a popup column. A docked bar paints its caption only while it has items.
	/// </summary>
	public partial class Bar
	{
		private const int SIZE_VSPLITTOP=13;
		private const int SIZE_PARENTRESIZE=14;
		private const int SIZE_VSPLIT=11;

		/// <summary>
		/// m_Initializing suppresses painting between BeginInit and EndInit; m_HasFocus follows
		/// OnEnter and OnLeave and picks the active caption colours.
		/// </summary>
		private bool m_CanHide, m_CanAutoHide, m_ShowCustomizeMenuButton, m_HasFocus, m_ThemeAware, m_Initializing;
		private eBarState m_BarState=eBarState.Docked;
		private eGrabHandleStyle m_GrabHandleStyle=eGrabHandleStyle.None;
		private eLayoutType m_LayoutType=eLayoutType.Toolbar;
		/// <summary>
		/// An empty caption colour means the colour scheme's value is used instead.
		/// </summary>
		private Color m_CaptionBackColor=Color.Empty, m_CaptionForeColor=Color.Empty, m_SingleLineColor=SystemColors.ControlDark;
		private BorderStyle m_DockedBorder=BorderStyle.FixedSingle;
		private Image m_SideBarImage;
		private SystemButtons m_SystemButtons=new SystemButtons();
		private BarItemContainer m_ItemContainer=new BarItemContainer();
		/// <summary>
		/// Only its Expanded flag is used here; it is true while m_CaptionDropDown is open.
		/// </summary>
		private BarItem m_CaptionMenu=new BarItem();
		/// <summary>
		/// Created on the first ShowCaptionMenu call and reused afterwards.
		/// </summary>
		private ContextMenuStrip m_CaptionDropDown;

		/// <summary>Raised before each system button is drawn.</summary>
		public event EventHandler<RenderBarEventArgs> PreRender;

		public Bar()
		{
			// Layout depends on ClientSize, so ResizeRedraw makes every resize repaint and relay
			// out the items.
			SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.UserPaint|ControlStyles.ResizeRedraw,true);
			// The style is stored on the item container, so the container and the auto-hide button
			// both read this one value.
			Style=eDotNetBarStyle.VisualStudio2005;
		}

		/// <summary>
		/// This is the container's own list, so items added to it are laid out on the next paint.
		/// </summary>
		public List<BarItem> Items { get { return m_ItemContainer.SubItems; } }
		public eDotNetBarStyle Style { get { return m_ItemContainer.EffectiveStyle; } set { m_ItemContainer.EffectiveStyle=value; Invalidate(); } }
		/// <summary>
		/// Setters only invalidate; layout is recomputed when OnPaint runs.
		/// </summary>
		public eBarState BarState { get { return m_BarState; } set { m_BarState=value; Invalidate(); } }
		public eGrabHandleStyle GrabHandleStyle { get { return m_GrabHandleStyle; } set { m_GrabHandleStyle=value; Invalidate(); } }
		public eLayoutType LayoutType { get { return m_LayoutType; } set { m_LayoutType=value; Invalidate(); } }
		/// <summary>Shows the close button, whose click hides the bar.</summary>
		public bool CanHide { get { return m_CanHide; } set { m_CanHide=value; Invalidate(); } }
		/// <summary>Shows the auto-hide pin on a docked bar's caption.</summary>
		public bool CanAutoHide { get { return m_CanAutoHide; } set { m_CanAutoHide=value; Invalidate(); } }
		public bool ShowCustomizeMenuButton { get { return m_ShowCustomizeMenuButton; } set { m_ShowCustomizeMenuButton=value; Invalidate(); } }
		public Color CaptionBackColor { get { return m_CaptionBackColor; } set { m_CaptionBackColor=value; Invalidate(); } }
		public Color CaptionForeColor { get { return m_CaptionForeColor; } set { m_CaptionForeColor=value; Invalidate(); } }
		public BorderStyle DockedBorderStyle { get { return m_DockedBorder; } set { m_DockedBorder=value; Invalidate(); } }
		public Color SingleLineColor { get { return m_SingleLineColor; } set { m_SingleLineColor=value; Invalidate(); } }
		/// <summary>Image drawn down the left edge; items start right of it.</summary>
		public Image SideBarImage { get { return m_SideBarImage; } set { m_SideBarImage=value; Invalidate(); } }
		/// <summary>Draws the docked caption and close button with the system's visual styles when it renders them.</summary>
		public bool ThemeAware { get { return m_ThemeAware; } set { m_ThemeAware=value; Invalidate(); } }

		private bool DrawThemedCaption { get { return m_ThemeAware && Application.RenderWithVisualStyles; } }

		public void BeginInit()
		{
			m_Initializing=true;
		}

		public void EndInit()
		{
			// Repaints once to show everything set during initialization.
			m_Initializing=false;
			Invalidate();
		}

		protected virtual void OnPreRender(RenderBarEventArgs e)
		{
			if(PreRender!=null)
				PreRender(this,e);
		}

		private bool GetPaintAutoHidePin()
		{
			// Floating and popup bars never get the pin.
			return m_CanAutoHide && m_BarState==eBarState.Docked;
		}

		private ColorScheme GetColorScheme()
		{
			// A new scheme is built from the current Style on every call.
			return new ColorScheme(this.Style);
		}

		private ItemPaintArgs GetItemPaintArgs(Graphics g)
		{
			ItemPaintArgs pa=new ItemPaintArgs();
			pa.Graphics=g;
			pa.Colors=GetColorScheme();
			pa.Font=this.Font;
			return pa;
		}

		/// <summary>
		/// The docked caption: inside the docked border, as high as the font plus 6 pixels, empty without a caption style.
		/// </summary>
		private Rectangle GetGrabHandleRect()
		{
			// Border thickness: 0 for None, 1 for FixedSingle, 2 for Fixed3D.
			int b=m_DockedBorder==BorderStyle.None?0:(m_DockedBorder==BorderStyle.FixedSingle?1:2);
			// Example: FixedSingle, Font.Height 13 and 11-pixel buttons give (1, 1, width-2, 19),
			// since Max(13, 11)+6 is 19. With no grab handle the height is 0 and items start at
			// the border.
			return new Rectangle(b,b,ClientSize.Width-2*b,m_GrabHandleStyle==eGrabHandleStyle.None?0:Math.Max(Font.Height,m_SystemButtons.ButtonSize.Height)+6);
		}

		private void RecalcLayout()
		{
			Rectangle r=ClientRectangle;
			if(m_BarState==eBarState.Docked)
			{
				Rectangle h=GetGrabHandleRect();
				// Items go under the caption, and the bottom border equals the top one. Example: a
				// 60-high client with a 19-high caption at Y=1 gives Y=20 and height 60-20-1 = 39.
				r=new Rectangle(h.X,h.Bottom,h.Width,ClientSize.Height-h.Bottom-h.Y);
			}
			else if(m_BarState==eBarState.Floating)
				r=new Rectangle(4,SIZE_PARENTRESIZE+6,r.Width-8,r.Height-SIZE_PARENTRESIZE-10);
			else
				r.Inflate(-2,-2);
			// The item area moves right by the image's width, matching the strip that PaintSideBar
			// draws from x=0.
			if(m_SideBarImage!=null)
			{
				r.X+=m_SideBarImage.Width;
				r.Width-=m_SideBarImage.Width;
			}
			// Only popup bars stack items in a column; docked and floating bars lay them out in a
			// row.
			m_ItemContainer.RecalcSize(r,Font,m_BarState==eBarState.Popup);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Returning before base.OnPaint means the Paint event is not raised during
			// initialization either.
			if(m_Initializing)
				return;
			// PaintOffice clears only the close and customize rects; these two go stale otherwise.
			m_SystemButtons.AutoHideButtonRect=Rectangle.Empty;
			m_SystemButtons.CaptionButtonRect=Rectangle.Empty;
			// Layout runs before painting so item bounds match the current size.
			RecalcLayout();
			PaintOffice(e.Graphics);
			base.OnPaint(e);
		}

		private void PaintSideBar(Graphics g)
		{
			// The image keeps its own width and is stretched to the client height.
			if(m_SideBarImage!=null)
				g.DrawImage(m_SideBarImage,0,0,m_SideBarImage.Width,ClientSize.Height);
		}

		private void PaintGrabHandle(ItemPaintArgs pa)
		{
			if(m_GrabHandleStyle==eGrabHandleStyle.None)
				return;
			Graphics g=pa.Graphics;
			Rectangle r=GetGrabHandleRect();
			// A Docked layout keeps the caption active even without focus.
			bool active=m_HasFocus || this.LayoutType==eLayoutType.Docked;
			// CaptionDotted and CaptionTaskPane keep this plain item colour.
			Color text=pa.Colors.ItemText;
			if(m_GrabHandleStyle==eGrabHandleStyle.Caption)
			{
				text=active?pa.Colors.BarCaptionText:pa.Colors.BarCaptionInactiveText;
				// Background order is themed caption, then CaptionBackColor, then the Office2000
				// system caption, then the scheme gradient.
				if(DrawThemedCaption)
					ThemeWindow.DrawBackground(g,ThemeWindowParts.SmallCaption,active?ThemeWindowStates.CaptionActive:ThemeWindowStates.CaptionInactive,r);
				else if(!m_CaptionBackColor.IsEmpty)
					DisplayHelp.FillRectangle(g,r,m_CaptionBackColor);
				else if(this.Style==eDotNetBarStyle.Office2000)
				{
					// As the floating caption, which the customize arrow's caption text colour expects.
					g.FillRectangle(SystemBrushes.ActiveCaption,r);
					text=SystemColors.ActiveCaptionText;
				}
				else
				{
					// A vertical gradient (90 degrees) from BarBackground to BarBackground2.
					LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(r,pa.Colors.BarBackground,pa.Colors.BarBackground2,90);
					g.FillRectangle(br,r);
					br.Dispose();
				}
			}
			else if(m_GrabHandleStyle==eGrabHandleStyle.CaptionDotted)
			{
				Pen pen=new Pen(pa.Colors.BarCaptionInactiveText);
				pen.DashStyle=DashStyle.Dot;
				g.DrawLine(pen,r.X+2,r.Bottom-2,r.Right-3,r.Bottom-2);
				pen.Dispose();
			}
			// A set CaptionForeColor overrides every colour chosen above, the Office2000 one
			// included.
			if(!m_CaptionForeColor.IsEmpty)
				text=m_CaptionForeColor;

			Rectangle t=r;
			// t goes by ref, so the text is drawn in whatever rectangle PaintGrabHandleButtons
			// leaves in it.
			PaintGrabHandleButtons(pa,ref t);
			// The task-pane caption button draws the text itself.
			if(m_GrabHandleStyle!=eGrabHandleStyle.CaptionTaskPane)
				TextDrawing.DrawString(g,this.Text,this.Font,text,t,eTextFormat.EndEllipsis|eTextFormat.SingleLine|eTextFormat.VerticalCenter);
		}

		/// <summary>
		/// Draws the auto-hide pin: a head, a cross bar and a needle, over the hot or pressed background.
		/// </summary>
		private void PaintAutoHideButton(ItemPaintArgs pa)
		{
			// OnPaint empties this rectangle each pass, so nothing is drawn unless it was placed
			// again during this paint.
			if(m_SystemButtons.AutoHideButtonRect.IsEmpty)
				return;
			Graphics g=pa.Graphics;
			Rectangle r=m_SystemButtons.AutoHideButtonRect;
			bool down=m_SystemButtons.MouseDownAutoHide, over=m_SystemButtons.MouseOverAutoHide;
			// Office2000 uses only a 3D edge: sunken when pressed, raised when hot, with no fill.
			if(m_ItemContainer.EffectiveStyle==eDotNetBarStyle.Office2000)
			{
				if(down || over)
					ControlPaint.DrawBorder3D(g,r,down?Border3DStyle.SunkenOuter:Border3DStyle.RaisedInner);
			}
			else if(down || over)
			{
				Color c1=down?pa.Colors.ItemPressedBackground:pa.Colors.ItemHotBackground, c2=down?pa.Colors.ItemPressedBackground2:pa.Colors.ItemHotBackground2;
				// An empty second colour means a solid fill instead of a gradient.
				if(c2.IsEmpty)
					DisplayHelp.FillRectangle(g,r,c1);
				else
				{
					LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(r,c1,c2,down?pa.Colors.ItemPressedBackgroundGradientAngle:pa.Colors.ItemHotBackgroundGradientAngle);
					g.FillRectangle(br,r);
					br.Dispose();
				}
				Pen border=new Pen(down?pa.Colors.ItemPressedBorder:pa.Colors.ItemHotBorder);
				NativeFunctions.DrawRectangle(g,border,r);
				border.Dispose();
			}

			// Same colour priority as the close button.
			Color c;
			// Track never sets over and down together, so at most one of the first two cases
			// applies.
			if(over)
				c=pa.Colors.ItemHotText;
			else if(down)
				c=pa.Colors.ItemPressedText;
			else if(!m_CaptionForeColor.IsEmpty)
				c=m_CaptionForeColor;
			else if(m_GrabHandleStyle==eGrabHandleStyle.CaptionTaskPane || m_GrabHandleStyle==eGrabHandleStyle.CaptionDotted)
				c=pa.Colors.ItemText;
			else
				c=(m_HasFocus || this.LayoutType==eLayoutType.Docked)?pa.Colors.BarCaptionText:pa.Colors.BarCaptionInactiveText;

			Pen p=new Pen(c);
			// Example: r.X 100 and width 11 give x = 105. The head spans 103–106 from Y+2 to Y+6,
			// the cross bar runs 101–108 at Y+7, and the needle runs from Y+8 to Bottom-2.
			int x=r.X+r.Width/2;
			g.DrawRectangle(p,x-2,r.Y+2,3,4);
			g.DrawLine(p,x-1,r.Y+3,x-1,r.Y+5);
			g.DrawLine(p,x-4,r.Y+7,x+3,r.Y+7);
			g.DrawLine(p,x,r.Y+8,x,r.Bottom-2);
			p.Dispose();
		}

		protected override void OnEnter(EventArgs e)
		{
			m_HasFocus=true;
			// The caption colours depend on focus, so the bar is repainted.
			Invalidate();
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			m_HasFocus=false;
			Invalidate();
			base.OnLeave(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// Keeps the item container's background in step with the control's.
			m_ItemContainer.BackColor=this.BackColor;
			base.OnBackColorChanged(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Hover is tracked only with no button held, so dragging does not move the hot state.
			if(e.Button==MouseButtons.None)
				TrackButtons(e.Location,false);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// This point lies outside the client area, so every button placed inside it returns to
			// normal.
			TrackButtons(new Point(-1,-1),false);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button==MouseButtons.Left)
				TrackButtons(e.Location,true);
		}

		/// <summary>
		/// A release acts only on the button that was pressed, when it is still under the mouse.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Both tests run before TrackButtons, because that call clears every pressed flag.
			bool close=m_SystemButtons.MouseDownClose && m_SystemButtons.CloseButtonRect.Contains(e.Location);
			bool caption=m_SystemButtons.MouseDownCaption && m_SystemButtons.CaptionButtonRect.Contains(e.Location);
			TrackButtons(e.Location,false);
			// If both apply, close wins and the bar is hidden.
			if(close)
				this.Hide();
			else if(caption)
				ShowCaptionMenu();
		}

		/// <summary>
		/// The button under p becomes pressed when down, otherwise hot; the others normal. Each
		/// button whose look changes is repainted.
		/// </summary>
		private void TrackButtons(Point p, bool down)
		{
			// SystemButtons is a class, so the ref fields below change m_SystemButtons itself.
			SystemButtons s=m_SystemButtons;
			Track(ref s.MouseOverClose,ref s.MouseDownClose,s.CloseButtonRect.Contains(p),down,PaintCloseButton);
			Track(ref s.MouseOverAutoHide,ref s.MouseDownAutoHide,s.AutoHideButtonRect.Contains(p),down,PaintAutoHideButton);
			Track(ref s.MouseOverCustomize,ref s.MouseDownCustomize,s.CustomizeButtonRect.Contains(p),down,PaintCustomizeButton);
			Track(ref s.MouseOverCaption,ref s.MouseDownCaption,s.CaptionButtonRect.Contains(p),down,PaintCaptionButton);
		}

		private static void Track(ref bool over, ref bool pressed, bool inside, bool down, Action repaint)
		{
			// Nothing changed, so no repaint; this keeps ordinary mouse moves from redrawing
			// buttons.
			if(over==(inside && !down) && pressed==(inside && down))
				return;
			over=inside && !down;
			// Over and pressed are never both true: down selects pressed, otherwise over.
			pressed=inside && down;
			repaint();
		}

		/// <summary>
		/// Opens the task-pane caption's drop-down listing the bar's items under the caption button.
		/// </summary>
		private void ShowCaptionMenu()
		{
			if(m_CaptionDropDown==null)
			{
				m_CaptionDropDown=new ContextMenuStrip();
				// Attached once; closing the drop-down clears the expanded look of the caption
				// button.
				m_CaptionDropDown.Closed+=delegate
				{
					m_CaptionMenu.Expanded=false;
					PaintCaptionButton();
				};
			}
			// The entries are rebuilt each time from the current item texts, as plain strings.
			m_CaptionDropDown.Items.Clear();
			foreach(BarItem item in this.Items)
				m_CaptionDropDown.Items.Add(item.Text);
			// Set before repainting so the button is drawn expanded while the drop-down shows.
			m_CaptionMenu.Expanded=true;
			PaintCaptionButton();
			// Opens at the caption button's bottom-left corner, in the bar's client coordinates.
			m_CaptionDropDown.Show(this,m_SystemButtons.CaptionButtonRect.Left,m_SystemButtons.CaptionButtonRect.Bottom);
		}
	}
}
