/*
 * Negates a bound double and, if the converter parameter holds a number, adds that number as an
 * offset.
 */
using System;
using System.Globalization;
using Dratavo.Wpf.Controls;


namespace Dratavo.Wpf.Controls.Converters
{
    public class ValueInverter : ValueConverter<double, double, string>
    {
        protected override double Convert(double value, Type targetType, string parameter, CultureInfo culture)
        {
            double val = 0;
            // The parameter is parsed with the invariant culture, so "1,000.5" reads as 1000.5.
            // Example: value 30 with parameter "100" gives 70, while a null or unparsable
            // parameter gives -30.
            if (Double.TryParse(parameter, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
            {
                return -value + val;
            }
            return -value;
        }

        protected override double ConvertBack(double value, Type targetType, string parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
