/*
 * Builds a demo window showing two bar styles, a numeric input and a month calendar. For each of
 * the two bar styles it stacks four bars in a column: docked with a caption, docked with a
 * task-pane caption, floating, and popup. Beside them sit a NumericInputBase with up/down buttons
 * and an F2 free-text key, and a MonthCalendarAdv. The calendar is first created through a design
 * surface so that its designer's InitializeNewComponent can run before the calendar is moved onto
 * the form.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevComponents.Editors;
using DevComponents.Editors.DateTimeAdv;
using ElraTia;

namespace Example
{
	/// <summary>
	/// Shows the library's bars in both styles, a numeric input, and a month calendar that got its
	/// defaults from its designer on a design surface.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "ElraTia";
			form.ClientSize = new Size(660, 340);
			eDotNetBarStyle[] styles = { eDotNetBarStyle.Office2000, eDotNetBarStyle.VisualStudio2005 };
			for(int i = 0; i < styles.Length; i++)
			{
				// Each style gets a 220 px column. Office2000 starts at x = 10 and
				// VisualStudio2005 at x = 230, and each 210 px bar leaves a 10 px gap.
				int x = 10 + i * 220;
				AddBar(form, styles[i], eBarState.Docked, eGrabHandleStyle.Caption, new Rectangle(x, 10, 210, 60));
				AddBar(form, styles[i], eBarState.Docked, eGrabHandleStyle.CaptionTaskPane, new Rectangle(x, 80, 210, 60));
				AddBar(form, styles[i], eBarState.Floating, eGrabHandleStyle.None, new Rectangle(x, 150, 210, 55));
				AddBar(form, styles[i], eBarState.Popup, eGrabHandleStyle.None, new Rectangle(x, 215, 110, 84));
			}

			NumericInputBase number = new NumericInputBase();
			number.ShowUpDown = true;
			number.AutoOverwrite = false;
			// Pressing F2 in the control starts free-text entry, and Enter parses the typed text
			// into the value.
			number.ButtonFreeText.Shortcut = eShortcut.F2;
			// The height comes from PreferredHeight, which is Font.Height + 4, so the box fits one
			// line of text plus its border and padding.
			number.Bounds = new Rectangle(450, 10, 120, number.PreferredHeight);
			form.Controls.Add(number);

			DesignSurface surface = new DesignSurface(typeof(UserControl));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			// CreateComponent both creates the calendar and sites it in the host, and
			// host.GetDesigner needs that to return the calendar's designer.
			MonthCalendarAdv calendar = (MonthCalendarAdv)host.CreateComponent(typeof(MonthCalendarAdv));
			try
			{
				((ControlDesigner)host.GetDesigner(calendar)).InitializeNewComponent(null);
			}
			catch(NotImplementedException)
			{
				// Mono's ControlDesigner leaves its part out; the calendar's defaults are set before it.
			}
			// This places the calendar just under the numeric input, which starts at y = 10.
			calendar.Location = new Point(450, 50);
			form.Controls.Add(calendar);
			Application.Run(form);
		}

		private static void AddBar(Form form, eDotNetBarStyle style, eBarState state, eGrabHandleStyle grabHandle, Rectangle bounds)
		{
			Bar bar = new Bar();
			// The caption reads, for example, "Office2000 Docked", built from the two enum names.
			bar.Text = style + " " + state;
			bar.Style = style;
			bar.BarState = state;
			bar.GrabHandleStyle = grabHandle;
			bar.LayoutType = eLayoutType.Docked;
			bar.CanHide = true;
			bar.CanAutoHide = true;
			bar.ShowCustomizeMenuButton = true;
			bar.Bounds = bounds;
			bar.Items.Add(new BarItem("新建"));
			bar.Items.Add(new BarItem("打开"));
			bar.Items.Add(new BarItem("保存"));
			form.Controls.Add(bar);
		}
	}
}
