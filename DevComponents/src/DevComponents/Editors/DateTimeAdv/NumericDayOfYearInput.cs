/*
 * Integer input limited to 1 through 366 that identifies itself as the day-of-year date part.
 */
namespace DevComponents.Editors.DateTimeAdv
{
        /// <summary>
        /// Represents the Day Of Year numeric input.
        /// </summary>
        public class NumericDayOfYearInput : VisualIntegerInput,
            IDateTimePartInput
        {
            public NumericDayOfYearInput()
            {
                MinValue = 1;
                // 366 admits the last day of a leap year.
                MaxValue = 366;
            }

            eDateTimePart IDateTimePartInput.Part
            {
                get { return eDateTimePart.DayOfYear; }
            }
        }
}
