/*
 * Combines several bound booleans into one value for a multi-binding, using an All or an Any test,
 * and can negate the result; converting back is not supported.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dratavo.Wpf.Controls.Converters
{
    public class MultiBoolConverter : IMultiValueConverter
    {
        public bool IsReversed { get; set; }

        /// <summary>
        /// If true Any of the passed values must return true. Defaults to All.
        /// </summary>
        public bool Any { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue entries count as false under All and are dropped under Any. With no
            // values at all, All gives true and Any gives false. Any other non-bool entry makes
            // Cast throw, and nothing here catches it.
            var result = Any ? values.Where(v => v != DependencyProperty.UnsetValue).Cast<bool>().Any(val => val) : values.Select(v => v == DependencyProperty.UnsetValue ? false : v).Cast<bool>().All(val => val);

            if (IsReversed)
            {
                result = !result;
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
