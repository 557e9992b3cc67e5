using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.Editors.Design;
using ElraTia;

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>
    /// Draws the current month: BackgroundStyle over the client area, NavigationBackgroundStyle
    /// as the strip across the top holding the month name, the day names and days below.
    /// </summary>
    [Designer(typeof(MonthCalendarAdvDesigner))]
    public class MonthCalendarAdv : Control
    {
        private ElementStyle m_BackgroundStyle = new ElementStyle();
        private ElementStyle m_NavigationBackgroundStyle = new ElementStyle();

        public MonthCalendarAdv()
        {
            DoubleBuffered = ResizeRedraw = true;
        }

        public ElementStyle BackgroundStyle
        {
            get { return m_BackgroundStyle; }
        }

        public ElementStyle NavigationBackgroundStyle
        {
            get { return m_NavigationBackgroundStyle; }
        }

        private Size CellSize
        {
            get { return new Size(Font.Height * 2, Font.Height + 4); }
        }

        /// <summary>
        /// Seven columns; the strip and seven rows (day names and six weeks) high, plus the border.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(CellSize.Width * 7 + 2, CellSize.Height * 8 + 2);
        }

        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
            if (AutoSize)
                Size = GetPreferredSize(Size.Empty);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            OnAutoSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ColorScheme cs = new ColorScheme(eDotNetBarStyle.VisualStudio2005);
            Size c = CellSize;
            Rectangle r = new Rectangle(1, 1, c.Width, c.Height);
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            m_BackgroundStyle.Paint(e.Graphics, ClientRectangle, cs);
            m_NavigationBackgroundStyle.Paint(e.Graphics, new Rectangle(r.X, r.Y, Width - 2, c.Height), cs);
            TextRenderer.DrawText(e.Graphics, first.ToString("Y"), Font, new Rectangle(r.X, r.Y, Width - 2, c.Height), ForeColor);
            string[] names = CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames;
            // Day names fill row 1; day d sits after the weekday offset of the 1st.
            for (int i = 0; i < 7 + DateTime.DaysInMonth(first.Year, first.Month); i++)
            {
                int cell = i < 7 ? i : i + (int)first.DayOfWeek;
                r.Location = new Point(1 + cell % 7 * c.Width, 1 + (cell / 7 + 1) * c.Height);
                TextRenderer.DrawText(e.Graphics, i < 7 ? names[i] : (i - 6).ToString(), Font, r, i < 7 ? SystemColors.GrayText : ForeColor);
            }
            base.OnPaint(e);
        }
    }
}
