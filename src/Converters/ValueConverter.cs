using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Dratavo.Logging;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>Implements the default behavior of a data-binding value converter that supports conversion between a specified source an a target typed value.</summary>
    /// <remarks>This converter converts modeling and view-layer data between one and another, such as <see cref="bool"/> to <see cref="Visibility"/> and back.</remarks>
    public abstract class ValueConverter<TSourceValue, TTargetValue> : ValueConverter<TSourceValue, TTargetValue, object>
    {
    }

    /// <summary>Implements the default behavior of a data-binding value converter that supports conversion between a specified source an a target typed value.</summary>
    /// <typeparam name="TSourceValue">The proposed type of the input or output values, respectively, to the conversion.</typeparam>
    /// <typeparam name="TTargetValue">The proposed type of the input or output values, respectively, to the conversion.</typeparam>
    /// <typeparam name="TParam">The type of the parameter(s) used in the evaluation of the conversion.</typeparam>
    /// <remarks>This converter converts modeling and view-layer data between one and another, such as <see cref="bool"/> to <see cref="Visibility"/> and back.</remarks>
    public abstract class ValueConverter<TSourceValue, TTargetValue, TParam> : IValueConverter
    {
        #region AllowNull Property
        /// <summary>Gets or sets a value that determines whether conversions involving nulls are allowed.</summary>
        /// <value><see langword="true"/> if conversions are permitted; otherwise, <see langword="false"/>.</value>
        /// <remarks>This property determines how the <see cref="Convert(object,Type,object,CultureInfo)"/> and <see cref="IValueConverter.ConvertBack"/> methods handle <see langword="null"/>
        /// values. When <see langword="true"/>, the methods will invoke the protected <see cref="Convert(TSourceValue,Type,TParam,CultureInfo)"/> and
        /// <see cref="ConvertBack(TTargetValue,Type,TParam,CultureInfo)"/> methods, respectively. When <see langword="false"/> (which is the default), the methods will return <see langword="null"/>.
        /// </remarks>
        public bool AllowNull { get; set; }
        #endregion AllowNull Property

        /// <summary>Implements the Convert method of the <see cref="IValueConverter"/> interface.</summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type of the proposed target of the binding.</param>
        /// <param name="parameter">The parameter of the converter.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> information.</param>
        /// <returns>If the value to convert is null, the return value is null; else the return value is the result of the abstract Convert method.</returns>
        /// <exception cref="InvalidCastException">Cast from <see cref="object">null</see> type to <param name="value">value (the parameter)</param> type is invalid.</exception>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Every failure is logged and turned into null, so a bad binding never throws from
            // here.
            try
            {
                // Only with AllowNull does the typed Convert override see null. It must then
                // handle null or default input itself.
                if (value == null)
                {
                    if (this.AllowNull)
                    {
                        return this.Convert((TSourceValue)value, targetType, (TParam)(parameter ?? default(TParam)), culture);
                    }

                    // With the default AllowNull of false, every null source value logs a warning.
                    Logger.Warn("Tried to convert a null object.", this);

                    // Value-type targets get their default, such as false for bool or
                    // Visibility.Visible for Visibility, because that enum's zero value is
                    // Visible.
                    if (targetType.IsValueType)
                    {
                        return default(TTargetValue);
                    }
                    return null;
                }

                // Checked first so a wrong bound type produces a message with both type names
                // instead of a bare cast failure.
                if (!(value is TSourceValue))
                {
                    throw new InvalidCastException(string.Format("The type of the bound value is {0}, but the expected type is {1}", value.GetType(), typeof(TSourceValue)));
                }

                // A null parameter skips this check and reaches the override as default(TParam).
                if (parameter != null && !(parameter is TParam))
                {
                    throw new InvalidCastException(string.Format("The type of the parameter is {0}, but the expected type is {1}", parameter.GetType(), typeof(TParam)));
                }

                return Convert((TSourceValue)value, targetType, (TParam)(parameter ?? default(TParam)), culture);
            }
            catch (Exception ex)
            {
                // This also catches the NotSupportedException of overrides without a Convert,
                // logging it and returning null.
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>Provides an abstract declaration identical to the Convert method of the IValueConverter interface.</summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type of the proposed target of the binding.</param>
        /// <param name="parameter">The parameter of the converter.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> information.</param>
        /// <returns>Implementers should return the converted value of <param name="value"></param>.</returns>
        protected abstract TTargetValue Convert(TSourceValue value, Type targetType, TParam parameter, CultureInfo culture);

        /// <summary>Implements the ConvertBack method of the <see cref="IValueConverter"/> interface.</summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>If the value to convert is null, the return value is null; else the return value is the result of the abstract ConvertBack method.</returns>
        /// <exception cref="InvalidCastException">Cast from <see cref="object">null</see> type to <param name="value">value (the parameter)</param> type is invalid.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The same null rules as Convert apply, with the types swapped.
                if (value == null)
                {
                    if (this.AllowNull)
                    {
                        return this.ConvertBack((TTargetValue)value, targetType, (TParam)(parameter ?? default(TParam)), culture);
                    }

                    Logger.Warn("Tried to convert a null object.", this);

                    // Value-type source types receive default(TSourceValue) rather than null.
                    if (targetType.IsValueType)
                    {
                        return default(TSourceValue);
                    }

                    return null;
                }

                if (!(value is TTargetValue))
                {
                    throw new InvalidCastException(string.Format("The type of the target value is {0}, but the expected type is {1}", value.GetType(), typeof(TTargetValue)));
                }

                if (parameter != null && !(parameter is TParam))
                {
                    throw new InvalidCastException(string.Format("The type of the parameter is {0}, but the expected type is {1}", parameter.GetType(), typeof(TParam)));
                }

                // Overrides in this library throw NotSupportedException here, so two-way bindings
                // end up with null plus a logged error.
                return this.ConvertBack((TTargetValue)value, targetType, (TParam)(parameter ?? default(TParam)), culture);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>Provides an abstract declaration identical to the ConvertBack method of the <see cref="IValueConverter"/> interface.</summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Implementers should return the converted back value of <param name="value"></param>.</returns>
        protected abstract TSourceValue ConvertBack(TTargetValue value, Type targetType, TParam parameter, CultureInfo culture);
    }
}
