/*
 * Multiplies a bound double by a numeric factor so one size can follow a fraction of another: for
 * example, 200 * 0.5 gives 100.
 */
using System;
using System.Globalization;
using Dratavo.Wpf.Controls;

namespace Dratavo.Wpf.Controls.Converters
{
    public class HeightPercentageConverter : ValueConverter<double, double, double>
    {
        protected override double Convert(double value, Type targetType, double parameter, CultureInfo culture)
        {
            // If either the value or the factor is NaN, the result is 0 instead of NaN.
            if (double.IsNaN(value) || double.IsNaN(parameter))
            {
                return 0;
            }

            return value * parameter;
        }

        protected override double ConvertBack(double value, Type targetType, double parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
