/*
 * Edits an integer whose range and clamping are kept by the VisualIntegerInput it holds. Digits
 * typed normally go to that input. The first digit after focus replaces the value when
 * AutoOverwrite is on, and later digits are appended. Pressing the ButtonFreeText shortcut
 * switches to free-text mode: characters collect in m_FreeText until Enter parses them into the
 * value. When ShowUpDown is on, a mouse click in the right-hand strip steps the value up or down.
 * Paint draws the base border, the buttons, and then either the free text or the value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors.Design;
using ElraTia;

namespace DevComponents.Editors
{
    /// <summary>
    /// Settings of an input button; Shortcut is the key that acts as the button.
    /// </summary>
    public class ButtonSettings
    {
        /// <summary>
        /// With None, no key enters free-text mode, because OnKeyDown checks for None first.
        /// </summary>
        public eShortcut Shortcut = eShortcut.None;
    }

    /// <summary>
    /// Edits an integer through the VisualIntegerInput it holds.
    /// </summary>
    [Designer(typeof(NumericInputBaseDesigner))]
    public class NumericInputBase : VisualControlBase
    {
        /// <summary>
        /// The same width is used both to hit-test clicks and to draw the up/down buttons.
        /// </summary>
        private const int ButtonWidth = 16;
        private VisualIntegerInput m_Input = new VisualIntegerInput();
        private ButtonSettings m_ButtonFreeText = new ButtonSettings();
        /// <summary>
        /// m_Overwrite is re-armed from m_AutoOverwrite on each focus and is cleared after the
        /// first digit.
        /// </summary>
        private bool m_ShowUpDown, m_AutoOverwrite = true, m_Overwrite;
        // Text typed in free-text mode; null when not in that mode.
        private string m_FreeText;

        public int Value
        {
            get { return m_Input.Value; }
            // The inner input clamps the value, so it can read back differently: with MaxValue 10,
            // setting 15 stores 10.
            set { m_Input.Value = value; Invalidate(); }
        }

        public int MinValue
        {
            get { return m_Input.MinValue; }
            // Changing a bound re-clamps the current value inside VisualIntegerInput.
            set { m_Input.MinValue = value; Invalidate(); }
        }

        public int MaxValue
        {
            get { return m_Input.MaxValue; }
            set { m_Input.MaxValue = value; Invalidate(); }
        }

        public bool ShowUpDown
        {
            get { return m_ShowUpDown; }
            set { m_ShowUpDown = value; Invalidate(); }
        }

        /// <summary>
        /// When true the first digit typed after the control gets focus replaces the value.
        /// </summary>
        public bool AutoOverwrite
        {
            get { return m_AutoOverwrite; }
            set { m_AutoOverwrite = value; }
        }

        public ButtonSettings ButtonFreeText
        {
            get { return m_ButtonFreeText; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            m_Overwrite = m_AutoOverwrite;
            base.OnGotFocus(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marking Enter as an input key lets OnKeyDown receive it, so it can end free-text
            // entry.
            return keyData == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The cast works because each eShortcut value equals its Keys value. KeyData includes
            // modifiers, so Shift+F2 does not match F2.
            if (m_FreeText == null && m_ButtonFreeText.Shortcut != eShortcut.None && e.KeyData == (Keys)m_ButtonFreeText.Shortcut)
                m_FreeText = "";
            else if (m_FreeText != null && e.KeyCode == Keys.Enter)
            {
                int v;
                // If the text does not parse (empty, not a number, or outside the int range), the
                // value is kept but free-text mode still ends. A parsed value is still clamped to
                // MinValue..MaxValue.
                if (int.TryParse(m_FreeText, out v))
                    m_Input.Value = v;
                m_FreeText = null;
            }
            Invalidate();
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // In free-text mode every non-control character is appended, letters included, and
            // digits do not reach m_Input.
            if (m_FreeText != null && !char.IsControl(e.KeyChar))
                m_FreeText += e.KeyChar;
            else if (m_FreeText == null && e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                // With value 12, typing 3 gives 123, or just 3 when overwriting. An overlong
                // number is clamped to int.MaxValue and then to MaxValue.
                m_Input.InputDigit(e.KeyChar, m_Overwrite);
                m_Overwrite = false;
            }
            Invalidate();
            base.OnKeyPress(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            // The hit area is the right ButtonWidth + 1 pixels. The upper half adds 1 and the
            // lower half subtracts 1, both through the clamping Value setter.
            if (m_ShowUpDown && e.X >= Width - ButtonWidth - 1)
                Value += e.Y < Height / 2 ? 1 : -1;
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = Rectangle.Inflate(ClientRectangle, -2, -2);
            if (m_ShowUpDown)
            {
                r.Width -= ButtonWidth;
                // With Height 20, h = 9: the up button spans y 1 to 10 and the down button starts
                // at y 10 with height 20 - 9 - 2 = 9.
                int x = Width - ButtonWidth - 1, h = Height / 2 - 1;
                ControlPaint.DrawScrollButton(e.Graphics, x, 1, ButtonWidth, h, ScrollButton.Up, ButtonState.Normal);
                ControlPaint.DrawScrollButton(e.Graphics, x, h + 1, ButtonWidth, Height - h - 2, ScrollButton.Down, ButtonState.Normal);
            }
            // While in free-text mode the typed text is shown instead of the value, even when it
            // is still empty.
            TextRenderer.DrawText(e.Graphics, m_FreeText ?? m_Input.Value.ToString(), Font, r, ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
}
