using System;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>Implements a <see cref="ValueConverter{TSourceValue,TTargetValue}"/> that converts a value to a <see cref="bool"/>.</summary>
    /// <remarks>Use this converter for a {Binding} to a <see cref="bool"/> property or value holder.</remarks>
    public abstract class BoolValueConverter<TSourceValue> : BoolValueConverter<TSourceValue, object>
    {
        /// <summary>Initializes a new instance of the <see cref="BoolValueConverter{TSourceValue}"/> class.</summary>
        /// <param name="isVisible">A function to invoke that determines whether the <see cref="bool"/> is visible.</param>
        protected BoolValueConverter(Func<TSourceValue, bool> isVisible)
            : base((o, p) => isVisible(o))
        {
        }
    }

    /// <summary>Implements a <see cref="ValueConverter{TSourceValue,TTargetValue}"/> that converts a value to a <see cref="bool"/>.</summary>
    /// <typeparam name="TSourceValue">The proposed type of the input or output values, respectively, to the conversion.</typeparam>
    /// <typeparam name="TParam">The type of the parameter(s) used in the evaluation of the conversion.</typeparam>
    /// <remarks>Use this converter for a {Binding} to a <see cref="bool"/> property or value holder.</remarks>
    public abstract class BoolValueConverter<TSourceValue, TParam> : ValueConverter<TSourceValue, bool, TParam>
    {
        /// <summary>The function to determine whether the <see cref="bool">Boolean</see> is visible.</summary>
        private readonly Func<TSourceValue, TParam, bool> _isVisible;

        #region IsReversed Property
        /// <summary>
        /// Gets or sets a value that indicates whether the <see cref="Boolean"/> value to convert is to be reversed (<see langword="true"/> equals <see cref="bool">false</see>
        /// and vice-versa).
        /// </summary>
        public bool IsReversed { get; set; }
        #endregion IsReversed Property

        

        /// <summary>Initializes a new instance of the <see cref="BoolValueConverter{TSourceValue,TParam}"/> class.</summary>
        /// <param name="isVisible">The function to determine whether the <see cref="bool">Boolean</see> is visible.</param>
        protected BoolValueConverter(Func<TSourceValue, TParam, bool> isVisible)
        {
            this._isVisible = isVisible;
        }

        /// <summary>Implements the Convert method of the BoolValueConverter class.</summary>
        /// <param name="value">The value to be converted.</param>
        /// <param name="targetType">The type of the property that is is bound to.</param>
        /// <param name="parameter">A parameter used in the conversion.</param>
        /// <param name="culture">Cultural information about the conversion.</param>
        /// <returns>The resulting <see cref="bool">Boolean</see>.</returns>
        protected sealed override bool Convert(TSourceValue value, Type targetType, TParam parameter, System.Globalization.CultureInfo culture)
        {
            // The single-parameter base class wraps its predicate so that the parameter is dropped
            // here.
            var isVisible = this._isVisible(value, parameter);

            if (this.IsReversed)
            {
                return !isVisible;
            }

            return isVisible;
        }

        /// <summary>Implements the BackConvert method of the BoolValueConverter class.</summary>
        /// <param name="value">The value of the bound target.</param>
        /// <param name="targetType">The type of the property that is bound to.</param>
        /// <param name="parameter">A parameter used in the conversion.</param>
        /// <param name="culture">Cultural information about the conversion.</param>
        /// <returns>Always throws a NotSupportedException.</returns>
        /// <exception cref="NotSupportedException">A conversion-back is not supported by the BoolValueConverter class.</exception>
        protected sealed override TSourceValue ConvertBack(bool value, Type targetType, TParam parameter, System.Globalization.CultureInfo culture)
        {
            // The base ConvertBack catches this, logs it and returns null, so two-way bindings
            // receive null.
            throw new NotSupportedException();
        }
    }
}
