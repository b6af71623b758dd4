/*
 * Formats a memory size given in a chosen unit as text, rescaling it to the largest unit that
 * keeps the number below 1024.
 */
using System;
using System.Windows.Data;
using Dratavo.Logging;

namespace Dratavo.Wpf.Controls.Converters
{
    public enum MemorySizeUnit
    {
        B = 1,
        kB = 2,
        MB = 3,
        GB = 4,
        TB = 5
    }

    [ValueConversion(typeof(long), typeof(string))]
    public class MemorySizeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Without a MemorySizeUnit parameter the input is taken as megabytes.
                int inputUnit = (parameter is MemorySizeUnit) ? (int)(MemorySizeUnit)parameter : (int)MemorySizeUnit.MB;
                long size = System.Convert.ToInt64(value);
                int unit = inputUnit - 1;
                double result = size * Math.Pow(1024, unit);
                int counter = 0;

                // Example: 1536 in MB becomes 1610612736 bytes and is divided three times down to
                // 1.5, so counter ends at 3 and the text is "1.5 GB".
                for(counter = 0; result >= 1024; counter+=1) 
                {
                    result = result / 1024;
                }

                return String.Format("{0:0.##} {1}", result, (MemorySizeUnit)(counter+1));
            }
            catch(Exception ex)
            {
                // Failures are logged and shown as the text NaN rather than thrown.
                Logger.Error(ex, "Error in memory size conversion");
            }

            return "NaN";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
