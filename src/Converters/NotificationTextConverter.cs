/*
 * Renders a notification count as badge text, capping it so that large counts stay short.
 */
using System;

namespace Dratavo.Wpf.Controls.Converters
{
    public class NotificationTextConverter : ValueConverter<int, string, string>
    {
        protected override string Convert(int value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            // Example: 999 shows as "999" and 1000 as "999+".
            if (value <= 999)
            {
                return value.ToString();
            }
            return "999+";
        }

        protected override int ConvertBack(string value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
