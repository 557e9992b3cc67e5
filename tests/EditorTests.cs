/*
 * Exercises numeric and date-part input controls through their protected key, focus and mouse
 * handlers, which Input makes callable, and checks value clamping, overwrite and free-text entry.
 * Drop creates a component through the surface's IDesignerHost and runs its designer's
 * InitializeNewComponent before the test reads the defaults that designer applied.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevComponents.Editors;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.Editors.Design;
using ElraTia;
using Xunit;

public class EditorTests
{
    class Input : NumericInputBase
    {
        public void FocusIn() { OnGotFocus(EventArgs.Empty); }
        public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }
        public void Type(string s) { foreach (char c in s) OnKeyPress(new KeyPressEventArgs(c)); }
        /// <summary>
        /// The click lands 3 pixels in from the right edge. As the up/down test relies on, a y in
        /// the upper half steps up and a y in the lower half steps down.
        /// </summary>
        public void Press(int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, Width - 3, y, 0)); }
    }

    [Fact]
    public void DayOfYearStaysInRangeAndReportsItsPart()
    {
        NumericDayOfYearInput d = new NumericDayOfYearInput();
        Assert.Equal(1, d.Value);
        // Digits accumulate, so 4 then 0 gives 140. A further 0 makes 1400, which ends at the
        // maximum of 366. Passing true restarts entry, and a lone 0 then ends at 1.
        d.InputDigit('4', false);
        d.InputDigit('0', false);
        Assert.Equal(140, d.Value);
        d.InputDigit('0', false);
        Assert.Equal(366, d.Value);
        d.InputDigit('0', true);
        Assert.Equal(1, d.Value);
        Assert.Equal(eDateTimePart.DayOfYear, ((IDateTimePartInput)d).Part);
    }

    [Fact]
    public void UpDownButtonsStepOnlyWhenShown()
    {
        using (Input n = new Input { Width = 80, Height = 20, Value = 5 })
        {
            n.Press(2);
            Assert.Equal(5, n.Value);
            n.ShowUpDown = true;
            n.Press(2);
            Assert.Equal(6, n.Value);
            // Two presses in the lower half step the value from 6 down to 4.
            n.Press(18);
            n.Press(18);
            Assert.Equal(4, n.Value);
        }
    }

    [Fact]
    public void AutoOverwriteReplacesOnlyTheFirstDigitAfterFocus()
    {
        using (Input n = new Input { Value = 12 })
        {
            // After focus the first digit replaces 12 and the next one appends, giving 34. With
            // AutoOverwrite off, the 5 appends to 34.
            n.FocusIn();
            n.Type("34");
            Assert.Equal(34, n.Value);
            n.AutoOverwrite = false;
            n.FocusIn();
            n.Type("5");
            Assert.Equal(345, n.Value);
        }
    }

    [Fact]
    public void FreeTextIsParsedWholeOnEnter()
    {
        using (Input n = new Input { Value = 7, MaxValue = 500 })
        {
            // F2 is not yet the free-text shortcut, so the 1 is typed as a digit onto 7, giving
            // 71.
            n.Key(Keys.F2);
            n.Type("1");
            Assert.Equal(71, n.Value);
            n.ButtonFreeText.Shortcut = eShortcut.F2;
            n.Key(Keys.F2);
            // In free-text mode typed characters are held until Enter, so the value stays 71 until
            // then. Text that does not parse leaves the value unchanged, and 900 is clamped to
            // MaxValue 500.
            n.Type("-20");
            Assert.Equal(71, n.Value);
            n.Key(Keys.Enter);
            Assert.Equal(-20, n.Value);
            n.Key(Keys.F2);
            n.Type("x9");
            n.Key(Keys.Enter);
            Assert.Equal(-20, n.Value);
            n.Key(Keys.F2);
            n.Type("900");
            n.Key(Keys.Enter);
            Assert.Equal(500, n.Value);
        }
    }

    [Fact]
    public void AssigningParsedValueMarksItParsed()
    {
        ParseDateTimeValueEventArgs e = new ParseDateTimeValueEventArgs("x");
        Assert.Equal(DateTimeGroup.MinDateTime, e.ParsedValue);
        Assert.False(e.IsParsed);
        e.ParsedValue = DateTimeGroup.MinDateTime;
        Assert.True(e.IsParsed);
    }

    static T Drop<T>(DesignSurface s, out ControlDesigner d) where T : Control
    {
        IDesignerHost h = (IDesignerHost)s.GetService(typeof(IDesignerHost));
        T c = (T)h.CreateComponent(typeof(T));
        d = (ControlDesigner)h.GetDesigner(c);
        ControlDesigner cd = d;
        // Mono's ControlDesigner.InitializeNewComponent throws after the defaults are set.
        Exception ex = Record.Exception(() => cd.InitializeNewComponent(null));
        Assert.True(ex == null || ex is NotImplementedException);
        return c;
    }

    [Fact]
    public void DesignersSetTheirDefaults()
    {
        using (DesignSurface s = new DesignSurface(typeof(UserControl)))
        {
            ControlDesigner d;
            VisualControlBase v = Drop<VisualControlBase>(s, out d);
            Assert.IsType<VisualControlBaseDesigner>(d);
            Assert.Equal(v.PreferredHeight, v.Height);
            MonthCalendarAdv m = Drop<MonthCalendarAdv>(s, out d);
            Assert.IsType<MonthCalendarAdvDesigner>(d);
            Assert.Equal(eStyleBorderType.Solid, m.BackgroundStyle.Border);
            Assert.Equal(eColorSchemePart.BarBackground2, m.NavigationBackgroundStyle.BackColor2SchemePart);
            Assert.True(m.AutoSize);
            Assert.Equal(m.GetPreferredSize(System.Drawing.Size.Empty), m.Size);
        }
    }
}
