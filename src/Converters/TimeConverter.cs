/*
 * Renders a bound TimeSpan as compact clock-style text, falling back to DefaultEmptyText for null,
 * non-TimeSpan input or TimeSpan.MinValue.
 */
using System;
using System.Windows.Data;

namespace Dratavo.Wpf.Controls.Converters
{
    [ValueConversion(typeof(TimeSpan), typeof(string))]
    public class TimeConverter : System.Windows.Data.IValueConverter
    {
        public enum TimeFormats
        {
            ShortTime
        }

        public TimeFormats TimeFormat { get; set; }

        public string DefaultEmptyText { get; set; }

        public TimeConverter()
        {
            TimeFormat = TimeFormats.ShortTime;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || !(value is TimeSpan))
            {
                return DefaultEmptyText;
            }

            var timeNow = (TimeSpan)value;

            // TimeSpan.MinValue is treated as an unset value.
            if (timeNow == TimeSpan.MinValue) { return DefaultEmptyText; }

            switch (TimeFormat)
            {
                // Leading fields are dropped when zero: 1 day 2:03:04 gives "1:02:03:04", 2 h 5
                // min gives "2:05:00", and 90 s gives "01:30".
                case TimeFormats.ShortTime: return timeNow.TotalDays >= 1 ? timeNow.ToString(@"%d\:hh\:mm\:ss") : (timeNow.TotalHours >= 1 ? timeNow.ToString(@"%h\:mm\:ss") : timeNow.ToString(@"mm\:ss"));
            }

            // Reached only for a TimeFormat value outside the enum, which falls back to the
            // default TimeSpan text.
            return timeNow.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
