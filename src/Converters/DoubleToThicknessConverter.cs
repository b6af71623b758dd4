/*
 * Scales a template Thickness by a bound number, so one value can drive margins or padding on
 * chosen sides.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Dratavo.Wpf.Controls.Converters
{
    [ValueConversion(sourceType: typeof(double), targetType: typeof(Thickness))]
    public class DoubleToThicknessConverter : ValueConverter<double, Thickness>
    {
        public Thickness ThicknessUnit { get; set; }

        protected override Thickness Convert(double value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each side is multiplied on its own: ThicknessUnit (1,0,1,0) with value 8 gives
            // (8,0,8,0).
            return new Thickness(ThicknessUnit.Left * value, ThicknessUnit.Top * value, ThicknessUnit.Right * value, ThicknessUnit.Bottom * value);
        }

        protected override double ConvertBack(Thickness value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a Thickness is not mapped back to a number.
            throw new NotSupportedException();
        }
    }
}
