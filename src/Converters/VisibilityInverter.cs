/*
 * Flips a bound Visibility so that one element can show while another is hidden; the string
 * parameter is accepted but not used.
 */
using System;
using System.Windows;

namespace Dratavo.Wpf.Controls.Converters
{
    public class VisibilityInverter : ValueConverter<Visibility, Visibility, string>
    {
        protected override Visibility Convert(Visibility value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both become Visible, and Visible becomes Collapsed, so Hidden
            // is never produced.
            if(value == Visibility.Collapsed || value == Visibility.Hidden)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        protected override Visibility ConvertBack(Visibility value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
