/*
 * Gives a newly added month calendar control its default look at design time: a system window
 * background, a one-pixel solid panel-border outline, a navigation area with a bar-colored
 * gradient at angle 90, and automatic sizing.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevComponents.Editors.DateTimeAdv;
using ElraTia;

namespace DevComponents.Editors.Design
{
    public class MonthCalendarAdvDesigner : ControlDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            MonthCalendarAdv calendar = Control as MonthCalendarAdv;
            // Styling applies only when the designed control is a MonthCalendarAdv; any other
            // control skips straight to base initialization.
            if (calendar != null)
            {
                calendar.BackgroundStyle.BackColor = SystemColors.Window;
                calendar.BackgroundStyle.Border = eStyleBorderType.Solid;
                calendar.BackgroundStyle.BorderColorSchemePart = eColorSchemePart.PanelBorder;
                calendar.BackgroundStyle.BorderWidth = 1;
                calendar.NavigationBackgroundStyle.BackColorSchemePart = eColorSchemePart.BarBackground;
                calendar.NavigationBackgroundStyle.BackColor2SchemePart = eColorSchemePart.BarBackground2;
                calendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
                calendar.AutoSize = true;
            }
            // Base initialization still runs for every component, whether styled or not.
            base.InitializeNewComponent(defaultValues);
        }
    }
}
