using System;

namespace DevComponents.Editors.DateTimeAdv
{
    public enum eDateTimePart
    {
        DayOfYear
    }

    /// <summary>
    /// An input part that edits one part of a date.
    /// </summary>
    public interface IDateTimePartInput
    {
        eDateTimePart Part { get; }
    }

    public static class DateTimeGroup
    {
        /// <summary>
        /// The smallest date a group holds; also stands for "no value".
        /// </summary>
        public static readonly DateTime MinDateTime = DateTime.MinValue;
    }
}
