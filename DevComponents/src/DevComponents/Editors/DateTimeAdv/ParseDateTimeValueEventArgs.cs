/*
 * Carries a raw value to an event handler that may turn it into a DateTime; setting ParsedValue
 * also sets IsParsed, so the raiser can tell whether any handler supplied a result.
 */
using System;

namespace DevComponents.Editors.DateTimeAdv
{
    public class ParseDateTimeValueEventArgs:EventArgs
    {
        public readonly object ValueObject = null;
        public bool IsParsed = false;
        /// <summary>
        /// Holds DateTimeGroup.MinDateTime until a handler assigns ParsedValue.
        /// </summary>
        private DateTime _ParsedValue=DateTimeGroup.MinDateTime;

        public ParseDateTimeValueEventArgs(object valueObject)
        {
            ValueObject = valueObject;
        }

        public DateTime ParsedValue
        {
            get
            {
                return _ParsedValue;
            }
            set
            {
                _ParsedValue = value;
                IsParsed = true;
            }
        }
    }
}
