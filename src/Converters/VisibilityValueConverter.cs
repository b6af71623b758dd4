using System;
using System.Windows;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>Implements a <see cref="ValueConverter{TSourceValue,TTargetValue}"/> that converts from a <see cref="Boolean"/> to a <see cref="Visibility"/> and back.</summary>
    /// <remarks>Use this converter for a {Binding} to a <see cref="Visibility"/> property or value holder.</remarks>
    public abstract class VisibilityValueConverter<TSourceValue> : VisibilityValueConverter<TSourceValue, object>
    {
        /// <summary>Initializes a new instance of the <see cref="VisibilityValueConverter{TSourceValue}"/> class.</summary>
        /// <param name="isVisible">A function to invoke that determines whether the <see cref="Visibility"/> is <see cref="Visibility.Visible"/>.</param>
        protected VisibilityValueConverter(Func<TSourceValue, bool> isVisible)
            : base((o, p) => isVisible(o))
        {
        }
    }

    /// <summary>Implements a <see cref="ValueConverter{TSourceValue,TTargetValue}"/> that converts from a <see cref="Boolean"/> to a <see cref="Visibility"/> and back.</summary>
    /// <typeparam name="TSourceValue">The proposed type of the input or output values, respectively, to the conversion.</typeparam>
    /// <typeparam name="TParam">The type of the parameter(s) used in the evaluation of the conversion.</typeparam>
    /// <remarks>Use this converter for a {Binding} to a <see cref="Visibility"/> property or value holder.</remarks>
    public abstract class VisibilityValueConverter<TSourceValue, TParam> : ValueConverter<TSourceValue, Visibility, TParam>
    {
        /// <summary>The function to determine whether the <see cref="Visibility"/> is visible.</summary>
        private readonly Func<TSourceValue, TParam, bool> _isVisible;

        #region IsReversed Property
        /// <summary>Gets or sets a value that indicates whether the <see cref="Boolean"/> value to convert is to be reversed (<see langword="true"/> equals <see cref="Visibility.Collapsed"/>
        /// and <see langword="false"/> equals <see cref="Visibility.Visible"/>).</summary>
        public bool IsReversed { get; set; }
        #endregion IsReversed Property

        #region UseHidden Property
        /// <summary>
        /// Gets or sets a <see cref="Boolean"/> value that specifies whether the use of <see cref="Visibility.Hidden"/> is permitted for an invisible state in addition to the
        /// caret component default of <see cref="Visibility.Collapsed"/>. e.g -> Visible or Hidden instead of Visible or Collapsed.
        /// </summary>
        public bool UseHidden { get; set; }
        #endregion UseHidden Property

        /// <summary>Initializes a new instance of the <see cref="VisibilityValueConverter{TSourceValue,TParam}"/> class.</summary>
        /// <param name="isVisible">The function to determine whether the <see cref="Visibility"/> is visible.</param>
        protected VisibilityValueConverter(Func<TSourceValue, TParam, bool> isVisible)
        {
            this._isVisible = isVisible;
        }

        /// <summary>Implements the Convert method of the VisibilityValueConverter class.</summary>
        /// <param name="value">The Boolean value to be converted.</param>
        /// <param name="targetType">The type of the property that is is bound to.</param>
        /// <param name="parameter">A parameter used in the conversion.</param>
        /// <param name="culture">Cultural information about the conversion.</param>
        /// <returns>The <see cref="Visibility"/> of the Boolean.</returns>
        protected sealed override Visibility Convert(TSourceValue value, Type targetType, TParam parameter, System.Globalization.CultureInfo culture)
        {
            // The single-parameter base class wraps its predicate so that the parameter is
            // ignored.
            var isVisible = this._isVisible(value, parameter);

            // The reversal is applied before UseHidden, so a reversed true becomes Hidden or
            // Collapsed, never Visible.
            if (this.IsReversed)
            {
                isVisible = !isVisible;
            }

            if (isVisible)
            {
                return Visibility.Visible;
            }
            else if (this.UseHidden)
            {
                return Visibility.Hidden;
            }

            return Visibility.Collapsed;
        }

        /// <summary>Implements the BackConvert method of the VisibilityValueConverter class.</summary>
        /// <param name="value">The value of the bound target.</param>
        /// <param name="targetType">The type of the property that is bound to.</param>
        /// <param name="parameter">A parameter used in the conversion.</param>
        /// <param name="culture">Cultural information about the conversion.</param>
        /// <returns>This method always throws a NotSupportedException.</returns>
        /// <exception cref="NotSupportedException">A conversion-back is not supported by the VisibilityValueConverter class.</exception>
        protected sealed override TSourceValue ConvertBack(Visibility value, Type targetType, TParam parameter, System.Globalization.CultureInfo culture)
        {
            // Caught by the base ConvertBack, logged, and returned to the binding as null.
            throw new NotSupportedException();
        }
    }
}
