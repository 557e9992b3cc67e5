using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors.Design;

namespace DevComponents.Editors
{
    /// <summary>
    /// Control with a 1 pixel border and 1 pixel of padding around one line of text.
    /// </summary>
    [Designer(typeof(VisualControlBaseDesigner))]
    public class VisualControlBase : Control
    {
        public VisualControlBase()
        {
            DoubleBuffered = ResizeRedraw = true;
            BackColor = SystemColors.Window;
        }

        public int PreferredHeight
        {
            get { return Font.Height + 4; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
