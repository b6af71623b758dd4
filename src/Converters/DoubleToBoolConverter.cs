using System;
using System.Windows;
using System.Windows.Data;
using Dratavo.Logging;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>Implements an <see cref="IValueConverter"/> that converts from a <see cref="Double"/> to a <see cref="bool"/> telling whether the value lies between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
    /// <remarks>Use this converter for a {Binding} to a <see cref="bool"/> property or value holder.</remarks>
    [ValueConversion(typeof(double), typeof(bool))]
    public class DoubleToBoolConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Minimum keeps its default of 0 and Maximum starts at Double.MaxValue, so by default only
        /// values above 0 and below Double.MaxValue convert to true.
        /// </summary>
        public DoubleToBoolConverter()
        {
            Maximum = Double.MaxValue;
        }

        #region IsReversed Property
        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="Boolean"/> value to convert is to be reversed (<see langword="true"/> equals <see cref="bool">false</see>
        /// and vice-versa).
        /// </summary>
        public bool IsReversed { get; set; }
        #endregion IsReversed Property

        #region Minimum Property
        /// <summary>
        /// Exclusive lower bound: a value equal to Minimum converts to false before any reversal.
        /// </summary>
        public double Minimum { get; set; }
        #endregion Minimum Property

        #region Maximum Property
        /// <summary>
        /// Exclusive upper bound: a value equal to Maximum converts to false before any reversal.
        /// </summary>
        public double Maximum { get; set; }
        #endregion Maximum Property

        /// <summary>
        /// Implements the Convert method of the <see cref="IValueConverter"/> interface.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type of the proposed target of the binding. This parameter is ignored.</param>
        /// <param name="parameter">The parameter of the converter. This parameter is ignored.</param>
        /// <param name="culture">The <see cref="System.Globalization.CultureInfo">CultureInfo</see> information. This parameter is ignored.</param>
        /// <returns>
        /// If the value to convert is null, the return value is the value of IsReversed; else the return value is the result of IsVisible.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bounds and the reversal come only from the properties; targetType, parameter and
            // culture play no part.
            return IsVisible(value, IsReversed, Minimum, Maximum);
        }

        /// <summary>
        /// Shared by Convert so callers can run the same range test with their own bounds.
        /// </summary>
        public static bool IsVisible(object value, bool isReversed, double minimum, double maximum)
        {
            // A null value is treated like an out-of-range value: false normally, true when
            // reversed.
            if (value == null)
            {
                return isReversed;
            }

            // Unboxing needs a boxed double exactly; a boxed int or a string throws
            // InvalidCastException, and nothing here catches it.
            double realValue = (double)value;

            // Both bounds are exclusive, so with Minimum 0 and Maximum 10 the value 5 gives true
            // while 0 and 10 give false. NaN fails both comparisons and gives false.
            var isVisible = (realValue > minimum) && (realValue < maximum);

            if (isReversed)
            {
                isVisible = !isVisible;
            }

            return isVisible;
        }

        /// <summary>
        /// Implements the ConvertBack method of the <see cref="IValueConverter"/> interface.
        /// </summary>
        /// <param name="value">The value of the bound target.</param>
        /// <param name="targetType">The type of the property that is bound to.</param>
        /// <param name="parameter">A parameter used in the conversion.</param>
        /// <param name="culture">Cultural information about the conversion.</param>
        /// <returns>Always throws a NotSupportedException.</returns>
        /// <exception cref="NotSupportedException">A conversion-back is not supported by the DoubleToBoolConverter class.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This class does not derive from ValueConverter, so the exception reaches the binding
            // without being logged.
            throw new NotSupportedException();
        }
    }
}
