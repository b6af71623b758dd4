/*
 * Picks one of two texts packed into the converter parameter and separated by a pipe, according to
 * a bound Boolean that can optionally be reversed.
 */
using System;

namespace Dratavo.Wpf.Controls.Converters
{
    public class BoolToEitherStringConverter : ValueConverter<bool, string, string>
    {
        public BoolToEitherStringConverter()
        {
        }

        public BoolToEitherStringConverter(bool isReversed)
        {
            IsReversed = isReversed;
        }

        #region IsReversed Property
        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="Boolean"/> value to convert is to be reversed (<see langword="true"/> equals <see cref="bool">false</see>
        /// and vice-versa).
        /// </summary>
        public bool IsReversed { get; set; }
        #endregion IsReversed Property

        protected override string Convert(bool value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            // A missing or blank parameter yields null before any reversal is applied.
            if (string.IsNullOrWhiteSpace(parameter))
            {
                return null;
            }

            if (IsReversed)
            {
                value = !value;
            }

            // Example: parameter "On|Off" with IsReversed set and value true gives "Off"; any
            // segments after the second are ignored.
            var results = parameter.Split('|');

            if (value)
            {
                return results[0];
            }

            // With only one segment, such as "On", a false value has no text and yields null.
            if (results.Length >= 2)
            {
                return results[1];
            }

            return null;
        }


        protected override bool ConvertBack(string value, Type targetType, string parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
