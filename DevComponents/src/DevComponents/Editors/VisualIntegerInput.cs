using System;

namespace DevComponents.Editors
{
    /// <summary>
    /// Integer input part. Value is kept within MinValue..MaxValue; typed digits build it.
    /// </summary>
    public class VisualIntegerInput
    {
        private int m_MinValue = int.MinValue, m_MaxValue = int.MaxValue, m_Value;

        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Value = m_Value; }
        }

        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Value = m_Value; }
        }

        public int Value
        {
            get { return m_Value; }
            set { m_Value = Math.Max(m_MinValue, Math.Min(m_MaxValue, value)); }
        }

        /// <summary>
        /// Replaces the value with the digit, or appends the digit to it.
        /// </summary>
        public void InputDigit(char c, bool replace)
        {
            long v = replace ? c - '0' : (long)m_Value * 10 + (c - '0');
            Value = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, v));
        }
    }
}
