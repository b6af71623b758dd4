/*
 * Maps a bound Boolean to one of two doubles set in XAML, such as an opacity or a width; the
 * generic base unwraps the bound object into a bool before calling Convert.
 */
using System;
using System.Windows;

namespace Dratavo.Wpf.Controls.Converters
{
    public class BoolToDoubleConverter : ValueConverter<bool, double>
    {
        public double TrueValue { get; set; }

        public double FalseValue { get; set; }

        protected override double Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!value)
            {
                return FalseValue;
            }
            else
            {
                return TrueValue;
            }
        }

        protected override bool ConvertBack(double value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a double cannot be mapped back to a Boolean.
            throw new NotSupportedException();
        }
    }
}
