/*
 * Paints the bar's Office-style surface and its caption system buttons: close, auto-hide,
 * customize and the task-pane caption. PaintOffice fills the background, draws a border and
 * caption that depend on m_BarState, and finally lets the item container paint its items.
 * PaintGrabHandleButtons lays the buttons out inside a target rectangle and stores each rectangle
 * in m_SystemButtons. Before each button is drawn, OnPreRender may move it or cancel it. Each
 * Paint*Button(pa) method reads the stored rectangle and the mouse-over and mouse-down flags, and
 * does nothing when the rectangle is empty. The parameterless overloads invalidate the stored
 * rectangle and call Update, so a state change repaints just that button at once.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using ElraTia.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
namespace ElraTia
{
	public partial class Bar:Control,IDockInfo, IBarImageSize, IOwner, IOwnerMenuSupport, IMessageHandlerClient, ISupportInitialize, IBarDesignerServices,ICustomSerialization,IRenderingSupport,IAccessibilitySupport,IOwnerLocalize
	{
		#region Bar Paint
		/// <summary>
		/// Places the buttons from the right edge of targetRect inward: close first, then
		/// auto-hide, then customize. The Office2000 customize button is the exception and goes to
		/// the left edge. targetRect is passed by ref and shrinks with each placed button, so the
		/// caller gets back the area still free. The rectangle stored for each button is whatever
		/// OnPreRender leaves in r.Bounds.
		/// </summary>
		private void PaintGrabHandleButtons(ItemPaintArgs pa, ref Rectangle targetRect)
		{
			RenderBarEventArgs r=null;
			
			if(m_CanHide)//Paint close button
			{
				// The button is centred vertically, e.g. a target Height of 20 with a 14 px button
				// gives Y = targetRect.Y + 3.
				if(this.Style==eDotNetBarStyle.Office2000)
					m_SystemButtons.CloseButtonRect = new Rectangle(targetRect.Right-SIZE_VSPLITTOP, targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Width)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);
				else
					m_SystemButtons.CloseButtonRect = new Rectangle(targetRect.Right-(m_SystemButtons.ButtonSize.Width+1), targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Height)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);

				r=new RenderBarEventArgs(this,pa.Graphics,eBarRenderPart.CloseButton,this.m_SystemButtons.CloseButtonRect);
				this.OnPreRender(r);
				// Keep the handler's bounds so that painting and later hit-testing use the same
				// rectangle.
				this.m_SystemButtons.CloseButtonRect=r.Bounds;

				// The slot plus a 3 px gap is reserved even if the handler cancels painting, so
				// later buttons still sit left of it. For example, a width of 100 with a 14 px
				// button leaves 83.
				targetRect.Width -= (m_SystemButtons.CloseButtonRect.Width+3);
				if(!r.Cancel)
					this.PaintCloseButton(pa);
			}
			// GetPaintAutoHidePin decides whether the pin appears; it is placed left of the close
			// button's reserved slot.
			if(this.GetPaintAutoHidePin())//Paint auto hide button
			{
				if(this.Style==eDotNetBarStyle.Office2000)
					m_SystemButtons.AutoHideButtonRect = new Rectangle(targetRect.Right-(m_SystemButtons.ButtonSize.Width-1), targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Height)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);
				else
					m_SystemButtons.AutoHideButtonRect = new Rectangle(targetRect.Right-(m_SystemButtons.ButtonSize.Width+1), targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Height)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);

				r=new RenderBarEventArgs(this,pa.Graphics,eBarRenderPart.AutoHideButton,this.m_SystemButtons.AutoHideButtonRect);
				this.OnPreRender(r);
				this.m_SystemButtons.AutoHideButtonRect=r.Bounds;

				targetRect.Width -= (m_SystemButtons.AutoHideButtonRect.Width+3);
				if(!r.Cancel)
					this.PaintAutoHideButton(pa);
			}
			if(this.ShowCustomizeMenuButton)//Paint customize menu button
			{
				// Created with empty bounds, because the rectangle depends on the style and is
				// filled in below before OnPreRender runs.
				r=new RenderBarEventArgs(this,pa.Graphics,eBarRenderPart.CustomizeButton,Rectangle.Empty);

				// In Office2000 the button sits at the left edge, so both X and Width move by its
				// width plus 2. The remaining area then starts after it.
				if(this.Style==eDotNetBarStyle.Office2000)
				{
					m_SystemButtons.CustomizeButtonRect = new Rectangle(targetRect.X,targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Height)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);
					r.Bounds=m_SystemButtons.CustomizeButtonRect;

					this.OnPreRender(r);

					m_SystemButtons.CustomizeButtonRect=r.Bounds;

					targetRect.Width -= (m_SystemButtons.CustomizeButtonRect.Width+2);
					targetRect.X+=(m_SystemButtons.CustomizeButtonRect.Width+2);
				}
				else
				{
					m_SystemButtons.CustomizeButtonRect = new Rectangle(targetRect.Right-(m_SystemButtons.ButtonSize.Width+1), targetRect.Y+(targetRect.Height-m_SystemButtons.ButtonSize.Height)/2, m_SystemButtons.ButtonSize.Width, m_SystemButtons.ButtonSize.Height);
					r.Bounds=m_SystemButtons.CustomizeButtonRect;

					this.OnPreRender(r);

					m_SystemButtons.CustomizeButtonRect=r.Bounds;

					targetRect.Width -= (m_SystemButtons.CustomizeButtonRect.Width+2);
				}

				if(!r.Cancel)
					this.PaintCustomizeButton(pa);
			}
			// With a task-pane caption, whatever space is left after the buttons becomes the
			// clickable caption, inset 2 px on the left and 2 px top and bottom.
			if(GrabHandleStyle==eGrabHandleStyle.CaptionTaskPane)
			{
				targetRect.X+=2;
				targetRect.Width-=2;
				targetRect.Inflate(0,-2);
				m_SystemButtons.CaptionButtonRect=targetRect;

				r=new RenderBarEventArgs(this,pa.Graphics,eBarRenderPart.CaptionTaskPane,m_SystemButtons.CaptionButtonRect);
				this.OnPreRender(r);

				m_SystemButtons.CaptionButtonRect = r.Bounds;

				if(!r.Cancel)
					PaintCaptionButton(pa);
			}
			// A final 2 px left inset on the area handed back to the caller.
			targetRect.X+=2;
			targetRect.Width-=2;
		}

		/// <summary>
		/// Paints the bar using the Office style.
		/// </summary>
		/// <param name="g">Graphics to paint on.</param>
		protected void PaintOffice(Graphics g)
		{
			// Clearing these first means a rectangle from an earlier layout is neither painted nor
			// hit-tested unless this pass sets it again. The paint methods return early on an
			// empty rectangle.
			m_SystemButtons.CustomizeButtonRect=Rectangle.Empty;
			m_SystemButtons.CloseButtonRect=Rectangle.Empty;

			// An empty container back color falls back to SystemColors.Control.
			if(m_ItemContainer.BackColor.IsEmpty)
			{
				SolidBrush brush = new SolidBrush(SystemColors.Control);
				try
				{
					g.FillRectangle(brush, DisplayRectangle);
				}
				finally
				{
					brush.Dispose();
				}
			}
			else
			{
				SolidBrush brush = new SolidBrush(m_ItemContainer.BackColor);
				try
				{
					g.FillRectangle(brush, DisplayRectangle);
				}
				finally
				{
					brush.Dispose();
				}
			}
			
			PaintSideBar(g);
			ItemPaintArgs pa=GetItemPaintArgs(g);
			
			// With no sub items, only the background and side bar are drawn.
			if(m_ItemContainer.SubItems.Count>0)
			{
				// A popup gets a raised 3D border, and the side bar is painted again after the
				// border.
				if(m_BarState ==eBarState.Popup)
				{
					ControlPaint.DrawBorder3D(g,0,0,ClientSize.Width,ClientSize.Height,Border3DStyle.Raised);
					this.PaintSideBar(g);
				}
				else if(m_BarState == eBarState.Floating)
				{
					// A floating bar draws its own caption strip, inset 4 px from the border and
					// SIZE_PARENTRESIZE high.
					ControlPaint.DrawBorder3D(g,0,0,ClientSize.Width,ClientSize.Height,Border3DStyle.Raised);
					if(m_CaptionBackColor.IsEmpty)
						g.FillRectangle(SystemBrushes.ActiveCaption,4,4,ClientSize.Width-8,SIZE_PARENTRESIZE);
					else
					{
						SolidBrush br=new SolidBrush(m_CaptionBackColor);
						try
						{
							g.FillRectangle(br,4,4,ClientSize.Width-8,SIZE_PARENTRESIZE);
						}
						finally
						{
							br.Dispose();
						}
					}

					// If the bold font cannot be created, the shared MenuFont is used instead.
					// disposeFont stays false in that case, so the shared font is not disposed.
					Font capFont=null;
					bool disposeFont=false;
					try
					{
						capFont = new Font(this.Font, System.Drawing.FontStyle.Bold);
						disposeFont=true;
					}
					catch
					{
						capFont = SystemInformation.MenuFont;
					}
					Rectangle r=Rectangle.Empty;
					// With a customize button at x=5, the caption text starts at x=18 and keeps
					// the same 4 px right margin. For example, a client width of 200 gives text
					// from 18 to 196.
					if(ShowCustomizeMenuButton)
					{
						r=new Rectangle(18,4,ClientSize.Width-22,SIZE_PARENTRESIZE);
						m_SystemButtons.CustomizeButtonRect = new System.Drawing.Rectangle(5,6,SIZE_PARENTRESIZE,SIZE_VSPLIT);
						this.PaintCustomizeButton(pa);
					}
					else
					{
						r=new Rectangle(4,4,ClientSize.Width-8,SIZE_PARENTRESIZE);
					}

					// The close button is right-aligned to the text rectangle at y=6. The text
					// then loses the button width plus 1 px, so it does not run under the button.
					if(this.m_CanHide)
					{
						m_SystemButtons.CloseButtonRect = new Rectangle(r.Right-this.m_SystemButtons.ButtonSize.Width,6,this.m_SystemButtons.ButtonSize.Width,this.m_SystemButtons.ButtonSize.Height);
						this.PaintCloseButton(pa);

						r.Width -= m_SystemButtons.ButtonSize.Width+1;
					}

					if(m_CaptionForeColor.IsEmpty)
						TextDrawing.DrawString(g, this.Text, capFont, SystemColors.ActiveCaptionText, r, eTextFormat.Default);
					else
						TextDrawing.DrawString(g, this.Text, capFont, m_CaptionForeColor,  r, eTextFormat.Default);

					if(disposeFont)
						capFont.Dispose();
				}
				else
				{
					// Bars in any other state get a flat border and the grab handle.
					BarFunctions.DrawBorder(g,m_DockedBorder,ClientRectangle,m_SingleLineColor);
					PaintGrabHandle(pa);
				}
				// Items are painted last, so they appear over the background and caption.
				m_ItemContainer.Paint(pa);
			}
		}

		/// <summary>
		/// Invalidating only the button rectangle and then calling Update paints that area
		/// synchronously, instead of waiting for the next queued paint.
		/// </summary>
		private void PaintCloseButton()
		{
			this.Invalidate(m_SystemButtons.CloseButtonRect);
			this.Update();
		}

		/// <summary>
		/// There are three renderers. A themed caption uses the window theme's small close button,
		/// Office2000 uses the ControlPaint caption button, and any other style draws a flat button
		/// and a hand-drawn X.
		/// </summary>
		private void PaintCloseButton(ItemPaintArgs pa)
		{
			if(m_SystemButtons.CloseButtonRect.IsEmpty)
				return;

			Graphics g = pa.Graphics;
			if(DrawThemedCaption)
			{
				ThemeWindowParts part = ThemeWindowParts.SmallCloseButton;
				ThemeWindowStates state = ThemeWindowStates.ButtonNormal;

				// Pressed takes precedence over hot.
				if(m_SystemButtons.MouseDownClose)
					state = ThemeWindowStates.ButtonPushed;
				else if(m_SystemButtons.MouseOverClose)
					state = ThemeWindowStates.ButtonHot;

				ThemeWindow.DrawBackground(g,part,state,m_SystemButtons.CloseButtonRect);
			}
			else if(m_ItemContainer.EffectiveStyle==eDotNetBarStyle.Office2000)
			{
				ButtonState bs = ButtonState.Normal;
				if(m_SystemButtons.MouseDownClose)
				   bs = ButtonState.Pushed;
				
				ControlPaint.DrawCaptionButton(g,m_SystemButtons.CloseButtonRect,CaptionButton.Close,bs);
			}
			else
			{
				Pen p=null;
				// The background is a gradient when the second color is set and a solid fill
				// otherwise. The hover branch below follows the same rule.
				if(m_SystemButtons.MouseDownClose)
				{
					if(pa.Colors.ItemPressedBackground2.IsEmpty)
						DisplayHelp.FillRectangle(g,m_SystemButtons.CloseButtonRect,pa.Colors.ItemPressedBackground);
					else
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(m_SystemButtons.CloseButtonRect,pa.Colors.ItemPressedBackground,pa.Colors.ItemPressedBackground2,pa.Colors.ItemPressedBackgroundGradientAngle);
						g.FillRectangle(br,m_SystemButtons.CloseButtonRect);
						br.Dispose();
					}
					Pen pen = new Pen(pa.Colors.ItemPressedBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,m_SystemButtons.CloseButtonRect);
					}
					finally
					{
						pen.Dispose();
					}
				}
				else if(m_SystemButtons.MouseOverClose)
				{
					p = new Pen(pa.Colors.ItemHotText);
					if(!pa.Colors.ItemHotBackground2.IsEmpty)
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(m_SystemButtons.CloseButtonRect,pa.Colors.ItemHotBackground,pa.Colors.ItemHotBackground2,pa.Colors.ItemHotBackgroundGradientAngle);
						g.FillRectangle(br,m_SystemButtons.CloseButtonRect);
						br.Dispose();
					}
					else
						DisplayHelp.FillRectangle(g,m_SystemButtons.CloseButtonRect,pa.Colors.ItemHotBackground);
					Pen pen = new Pen(pa.Colors.ItemHotBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,m_SystemButtons.CloseButtonRect);
					}
					finally
					{
						pen.Dispose();
					}
				}

				// The pen is chosen in priority order: hover, then pressed, then explicit caption
				// color, then inactive text. Later assignments override the defaults set above.
				if(m_GrabHandleStyle==eGrabHandleStyle.CaptionTaskPane || m_GrabHandleStyle==eGrabHandleStyle.CaptionDotted)
					p = new Pen(pa.Colors.ItemText);
				else
					p = new Pen((m_HasFocus || this.LayoutType==eLayoutType.Docked)?pa.Colors.BarCaptionText:pa.Colors.BarCaptionInactiveText);

				if(m_SystemButtons.MouseOverClose)
					p = new Pen(pa.Colors.ItemHotText,1f);
				else if(m_SystemButtons.MouseDownClose)
					p = new Pen(pa.Colors.ItemPressedText,1f);
				else if(!m_CaptionForeColor.IsEmpty)
					p = new Pen(m_CaptionForeColor,1f);
				else if(!m_HasFocus && m_BarState!=eBarState.Floating &&
					m_GrabHandleStyle!=eGrabHandleStyle.CaptionTaskPane &&
					m_GrabHandleStyle!=eGrabHandleStyle.CaptionDotted)
					p=new Pen(pa.Colors.BarCaptionInactiveText);
				
				// The X is two crossed diagonals, each drawn twice 1 px apart to give a 2 px
				// stroke. For example, a 14x14 rectangle at the origin is deflated to (1,1,12,12).
				// That yields lines (3,4)-(9,9) and (4,4)-(10,9), then (10,4)-(4,9) and
				// (9,4)-(3,9).
				Point[] points=new Point[2];
				Rectangle r = m_SystemButtons.CloseButtonRect;
				r.Inflate(-1,-1);
				points[0].X=r.Left+2;
				points[0].Y=r.Top+3;
				points[1].X=r.Right-4;
				points[1].Y=r.Bottom-4;
				g.DrawLine(p,points[0],points[1]);
				points[0].X+=1;
				points[1].X+=1;
				g.DrawLine(p,points[0],points[1]);

				points[0].X=r.Right-3;
				points[0].Y=r.Top+3;
				points[1].X=r.Left+3;
				points[1].Y=r.Bottom-4;
				g.DrawLine(p,points[0],points[1]);
				points[0].X-=1;
				points[1].X-=1;
				g.DrawLine(p,points[0],points[1]);
			}
		}
		/// <summary>
		/// Same immediate-repaint pattern as the close button, for the task-pane caption area.
		/// </summary>
		private void PaintCaptionButton()
		{
			this.Invalidate(m_SystemButtons.CaptionButtonRect);
			this.Update();
		}

		/// <summary>
		/// Draws the task-pane caption as a button with the bar text and a drop-down arrow. When
		/// the non-Office2000 look is used, an expanded caption menu outranks pressed, which
		/// outranks hover.
		/// </summary>
		private void PaintCaptionButton(ItemPaintArgs pa)
		{
			if(m_SystemButtons.CaptionButtonRect.IsEmpty)
				return;

			Rectangle r=m_SystemButtons.CaptionButtonRect;
			Graphics g=pa.Graphics;

			if(m_ItemContainer.EffectiveStyle==eDotNetBarStyle.Office2000)
			{
				ButtonState bs = ButtonState.Normal;
				if(m_SystemButtons.MouseDownCaption)
					bs = ButtonState.Pushed;

				ControlPaint.DrawButton(g,r,bs);
			}
			else
			{
				if(m_CaptionMenu!=null && m_CaptionMenu.Expanded)
				{
					if(pa.Colors.ItemExpandedBackground2.IsEmpty)
						DisplayHelp.FillRectangle(g,r,pa.Colors.ItemExpandedBackground);
					else
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(r,pa.Colors.ItemExpandedBackground,pa.Colors.ItemExpandedBackground2,pa.Colors.ItemExpandedBackgroundGradientAngle);
						g.FillRectangle(br,r);
						br.Dispose();
					}

					Pen pen = new Pen(pa.Colors.ItemExpandedBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,r);
					}
					finally
					{
						pen.Dispose();
					}
				}
				else if(m_SystemButtons.MouseDownCaption)
				{
					if(pa.Colors.ItemPressedBackground2.IsEmpty)
						DisplayHelp.FillRectangle(g,r,pa.Colors.ItemPressedBackground);
					else
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(r,pa.Colors.ItemPressedBackground,pa.Colors.ItemPressedBackground2,pa.Colors.ItemPressedBackgroundGradientAngle);
						g.FillRectangle(br,r);
						br.Dispose();
					}

					Pen pen = new Pen(pa.Colors.ItemPressedBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,r);
					}
					finally
					{
						pen.Dispose();
					}
				}
				else if(m_SystemButtons.MouseOverCaption)
				{
					if(!pa.Colors.ItemHotBackground2.IsEmpty)
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(r,pa.Colors.ItemHotBackground,pa.Colors.ItemHotBackground2,pa.Colors.ItemHotBackgroundGradientAngle);
						g.FillRectangle(br,r);
						br.Dispose();
					}
					else
						DisplayHelp.FillRectangle(g,r,pa.Colors.ItemHotBackground);
					Pen pen = new Pen(pa.Colors.ItemHotBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,r);
					}
					finally
					{
						pen.Dispose();
					}
				}
			}
			// The text and arrow color goes hot, then pressed, then the explicit caption color,
			// then ItemText.
			SolidBrush br2=null;
			Color c=pa.Colors.ItemText;
			if(m_SystemButtons.MouseOverCaption)
				c = pa.Colors.ItemHotText;
			else if(m_SystemButtons.MouseDownCaption)
				c=pa.Colors.ItemPressedText;
			else if(!m_CaptionForeColor.IsEmpty)
				c=m_CaptionForeColor;
			else
				c =pa.Colors.ItemText;

			br2=new SolidBrush(c);

			// The text keeps 12 px on the right for the arrow and starts 3 px in. It is skipped
			// when 8 px or less remain; for example, a caption 100 wide gives an 88 px text area.
			eTextFormat format=eTextFormat.EndEllipsis | eTextFormat.SingleLine | eTextFormat.VerticalCenter;
			Rectangle textRect=r;
			textRect.Width -= 12;
			textRect.X+=3;
			if(textRect.Width>8)
				TextDrawing.DrawString(g, this.Text, this.Font, c, textRect, format);

			// A downward triangle whose base is 9 px wide and 5 px above the apex. For example,
			// with Right=100, Top=0 and Height=20 the points are (91,13), (87,8) and (96,8).
			Point[] p=new Point[3];
			p[0].X=r.Right-9;
			p[0].Y=r.Top+(r.Height+6)/2;
			p[1].X=p[0].X-4;
			p[1].Y=p[0].Y-5;
			p[2].X=p[1].X+9;
			p[2].Y=p[1].Y;

			g.FillPolygon(br2,p);
			br2.Dispose();
		}
		
		private void PaintCustomizeButton()
		{
			this.Invalidate(m_SystemButtons.CustomizeButtonRect);
			this.Update();
		}

		/// <summary>
		/// Draws the customize drop-down arrow, plus a pressed or hot background when the caption
		/// is not themed.
		/// </summary>
		private void PaintCustomizeButton(ItemPaintArgs pa)
		{
			if(m_SystemButtons.CustomizeButtonRect.IsEmpty)
				return;
			Graphics g=pa.Graphics;

			Brush b=new SolidBrush((m_HasFocus || this.LayoutType==eLayoutType.Docked)?pa.Colors.BarCaptionText:pa.Colors.BarCaptionInactiveText);

			// A themed caption gets no background here; only the arrow at the end is drawn.
			if(!DrawThemedCaption)
			{
				// Office2000 draws its own arrow in ActiveCaptionText and returns, skipping the
				// generic arrow below. With the rectangle at (5,6), the points are (9,14), (6,10)
				// and (13,10).
				if(m_ItemContainer.EffectiveStyle==eDotNetBarStyle.Office2000)
				{
					Point[] arrow=new Point[3];
					arrow[0].X = m_SystemButtons.CustomizeButtonRect.X+4;
					arrow[0].Y = m_SystemButtons.CustomizeButtonRect.Y+8;
					arrow[1].X=arrow[0].X-3;
					arrow[1].Y=arrow[0].Y-4;
					arrow[2].X=arrow[1].X+7;
					arrow[2].Y=arrow[1].Y;

					g.FillPolygon(SystemBrushes.ActiveCaptionText,arrow);
					
					return;
				}

				if(!m_CaptionForeColor.IsEmpty)
					b = new SolidBrush(m_CaptionForeColor);
				
				if(!m_HasFocus && m_BarState!=eBarState.Floating)
					b = new SolidBrush(pa.Colors.BarCaptionInactiveText);
				
				// The pressed and hot backgrounds follow the same gradient-or-solid rule as the
				// close button.
				if(m_SystemButtons.MouseDownCustomize)
				{
					if(pa.Colors.ItemPressedBackground2.IsEmpty)
						DisplayHelp.FillRectangle(g,m_SystemButtons.CustomizeButtonRect,pa.Colors.ItemPressedBackground);
					else
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(m_SystemButtons.CustomizeButtonRect,pa.Colors.ItemPressedBackground,pa.Colors.ItemPressedBackground2,pa.Colors.ItemPressedBackgroundGradientAngle);
						g.FillRectangle(br,m_SystemButtons.CustomizeButtonRect);
						br.Dispose();
					}

					Pen pen = new Pen(pa.Colors.ItemPressedBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,m_SystemButtons.CustomizeButtonRect);
					}
					finally
					{
						pen.Dispose();
					}
				}
				else if(m_SystemButtons.MouseOverCustomize)
				{
					b = new SolidBrush(pa.Colors.BarCaptionText);
					if(!pa.Colors.ItemHotBackground2.IsEmpty)
					{
						LinearGradientBrush br=BarFunctions.CreateLinearGradientBrush(m_SystemButtons.CustomizeButtonRect,pa.Colors.ItemHotBackground,pa.Colors.ItemHotBackground2,pa.Colors.ItemHotBackgroundGradientAngle);
						g.FillRectangle(br,m_SystemButtons.CustomizeButtonRect);
						br.Dispose();
					}
					else
						DisplayHelp.FillRectangle(g,m_SystemButtons.CustomizeButtonRect,pa.Colors.ItemHotBackground);
					Pen pen = new Pen(pa.Colors.ItemHotBorder);
					try
					{
						NativeFunctions.DrawRectangle(g,pen,m_SystemButtons.CustomizeButtonRect);
					}
					finally
					{
						pen.Dispose();
					}
				}
			}

			// The final brush is chosen here, in the same precedence as the close-button pen. This
			// overwrites the brushes assigned above.
			if(m_GrabHandleStyle==eGrabHandleStyle.CaptionTaskPane || m_GrabHandleStyle==eGrabHandleStyle.CaptionDotted)
				b = new SolidBrush(pa.Colors.ItemText);
			else
				b = new SolidBrush((m_HasFocus || this.LayoutType==eLayoutType.Docked)?pa.Colors.BarCaptionText:pa.Colors.BarCaptionInactiveText);

			if(m_SystemButtons.MouseOverCustomize)
				b = new SolidBrush(pa.Colors.ItemHotText);
			else if(m_SystemButtons.MouseDownCustomize)
				b = new SolidBrush(pa.Colors.ItemPressedText);
			else if(!m_CaptionForeColor.IsEmpty)
				b = new SolidBrush(m_CaptionForeColor);
			else if(!m_HasFocus && m_BarState!=eBarState.Floating &&
				m_GrabHandleStyle!=eGrabHandleStyle.CaptionTaskPane &&
				m_GrabHandleStyle!=eGrabHandleStyle.CaptionDotted)
				b = new SolidBrush(pa.Colors.BarCaptionInactiveText);

			// The arrow sits 7 px from the right edge. For example, Right=20 and Top=6 give
			// (13,14), (10,10) and (17,10).
			Point[] p=new Point[3];
			p[0].X = m_SystemButtons.CustomizeButtonRect.Right-7;
			p[0].Y = m_SystemButtons.CustomizeButtonRect.Top+8;
			p[1].X=p[0].X-3;
			p[1].Y=p[0].Y-4;
			p[2].X=p[1].X+7;
			p[2].Y=p[1].Y;

			g.FillPolygon(b,p);
		}

		/// <summary>
		/// Unlike the other overloads, this skips an empty rectangle. It inflates the area by 1 px
		/// on each side, so pixels along the button edge are repainted too.
		/// </summary>
		private void PaintAutoHideButton()
		{
			if(!m_SystemButtons.AutoHideButtonRect.IsEmpty)
			{
				Rectangle r=m_SystemButtons.AutoHideButtonRect;
				r.Inflate(1,1);
				this.Invalidate(r);
				this.Update();
			}
		}
		#endregion
	}
}
