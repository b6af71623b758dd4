/*
 * Looks up a string key in the running application's resource dictionary and returns the stored
 * object, or null when there is no key to look up or the lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Dratavo.Logging;

namespace Dratavo.Wpf.Controls.Converters
{
    /// <summary>
    /// Returns a resource from the Application Resources Dictionary
    /// </summary>
    public class ResourceConverter : ValueConverter<string, object, string>
    {
        protected override object Convert(string value, Type targetType, string parameter, CultureInfo culture)
        {
            try
            {
                // A null or empty key returns null without touching the dictionary.
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                return Application.Current.Resources[value];
            }
            catch (Exception ex)
            {
                // Errors, such as Application.Current being null, are logged, and execution falls
                // through to return null.
                Logger.Error(ex);
            }
            return null;
        }

        protected override string ConvertBack(object value, Type targetType, string parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
