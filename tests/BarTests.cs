/*
 * Drives a Bar subclass directly by painting it into a bitmap and feeding it synthetic mouse
 * events, then checks the layout it reports through PreRender and the pixels it draws. TestBar
 * records each part's bounds from PreRender in Laid, so a test can read the layout only after Draw
 * has run. Pixels turns a rectangle of a bitmap into a string, which lets whole regions be
 * compared for equality.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ElraTia;
using Xunit;

namespace Tests
{
	public class BarTests
	{
		class TestBar:Bar
		{
			public Dictionary<eBarRenderPart,Rectangle> Laid=new Dictionary<eBarRenderPart,Rectangle>();
			public TestBar()
			{
				Size=new Size(200,60);
				Text="Caption";
				CanHide=true;
				Items.Add(new BarItem("Item"));
				// This handler is added first, so it still records the bounds of a part that a
				// later handler cancels.
				PreRender+=(s,e)=>Laid[e.Part]=e.Bounds;
			}
			public Bitmap Draw()
			{
				Bitmap b=new Bitmap(Width,Height);
				using(Graphics g=Graphics.FromImage(b))
					OnPaint(new PaintEventArgs(g,ClientRectangle));
				return b;
			}
			public void Mouse(int kind,Point p)
			{
				// A kind of 0 is a move with no button pressed, 1 is a left press and anything
				// else is a left release.
				MouseEventArgs e=new MouseEventArgs(kind==0?MouseButtons.None:MouseButtons.Left,1,p.X,p.Y,0);
				if(kind==0) OnMouseMove(e); else if(kind==1) OnMouseDown(e); else OnMouseUp(e);
			}
		}

		static string Pixels(Bitmap b,Rectangle r)
		{
			StringBuilder sb=new StringBuilder();
			// Pixels are read column by column; the order only has to match between the two
			// bitmaps being compared.
			for(int x=r.Left;x<r.Right;x++)
				for(int y=r.Top;y<r.Bottom;y++)
					sb.Append(b.GetPixel(x,y).ToArgb()).Append(',');
			return sb.ToString();
		}

		[Fact]
		public void PreRenderLaysOutButtonsAndCancelSkipsOnlyThatButton()
		{
			TestBar bar=new TestBar();
			bar.GrabHandleStyle=eGrabHandleStyle.CaptionTaskPane;
			bar.CanAutoHide=true;
			bar.ShowCustomizeMenuButton=true;
			Bitmap normal=bar.Draw();
			Rectangle close=bar.Laid[eBarRenderPart.CloseButton], pin=bar.Laid[eBarRenderPart.AutoHideButton];
			Rectangle cust=bar.Laid[eBarRenderPart.CustomizeButton], cap=bar.Laid[eBarRenderPart.CaptionTaskPane];
			// Right to left inside the 1-pixel border: close, pin, customize, then the caption takes the rest.
			Assert.Equal(new[] { 187, 173, 159 }, new[] { close.X, pin.X, cust.X });
			Assert.Equal(close.Y, pin.Y);
			Assert.Equal(close.Y, cust.Y);
			// The caption starts at 3 and ends at 158, just before the customize button at 159.
			Assert.Equal(3, cap.X);
			Assert.Equal(158, cap.Right);

			bar.PreRender+=(s,e)=>e.Cancel=e.Part==eBarRenderPart.AutoHideButton;
			Dictionary<eBarRenderPart,Rectangle> before=new Dictionary<eBarRenderPart,Rectangle>(bar.Laid);
			Bitmap cancelled=bar.Draw();
			Assert.Equal(before,bar.Laid);
			// The pixel at the pin's corner is taken as the background colour. Removing it from
			// the cancelled region must leave nothing, while the normal drawing keeps other
			// colours there.
			string bg=cancelled.GetPixel(pin.X,pin.Y).ToArgb()+",";
			Assert.Equal("",Pixels(cancelled,pin).Replace(bg,""));
			Assert.NotEqual("",Pixels(normal,pin).Replace(bg,""));
			Assert.Equal(Pixels(normal,close),Pixels(cancelled,close));
			Assert.Equal(Pixels(normal,cap),Pixels(cancelled,cap));
		}

		[Fact]
		public void CloseButtonShowsHotAndPressedAndHidesOnRelease()
		{
			TestBar bar=new TestBar();
			bar.GrabHandleStyle=eGrabHandleStyle.Caption;
			string normal=Pixels(bar.Draw(),bar.Laid[eBarRenderPart.CloseButton]);
			Rectangle close=bar.Laid[eBarRenderPart.CloseButton];
			Point c=new Point(close.X+5,close.Y+5);
			bar.Mouse(0,c);
			string hot=Pixels(bar.Draw(),close);
			bar.Mouse(1,c);
			string pressed=Pixels(bar.Draw(),close);
			Assert.Equal(3,new HashSet<string> { normal, hot, pressed }.Count);

			// Released away from the button it does nothing; released on it the bar hides.
			bar.Mouse(2,new Point(5,40));
			Assert.True(bar.Visible);
			Assert.Equal(normal,Pixels(bar.Draw(),close));
			bar.Mouse(1,c);
			bar.Mouse(2,c);
			Assert.False(bar.Visible);
		}
	}
}
