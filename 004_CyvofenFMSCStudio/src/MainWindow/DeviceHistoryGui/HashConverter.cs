/*
 * Formats a 20-byte array as uppercase two-digit hex pairs joined by colons, for display through
 * WPF binding; any other input gives a fixed placeholder.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui
{
    public class HashConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;

            if (value is byte[])
            {
                var textinput = (byte[]) value;
                if (textinput.Length == 20)
                {
                    for (var i = 0; i < 20; i++)
                    {
                        result += textinput[i].ToString("X2");
                        // The colon goes only between bytes, so 20 bytes make 59 characters; bytes
                        // 0A and FF start the text as "0A:FF:".
                        if (i < 19)
                        {
                            result += ":";
                        }
                    }
                    return result;
                }
            }
            // Returned for null, for any value that is not a byte array, and for arrays of any
            // other length.
            return "--:--:--";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotImplementedException();
        }
    }
}
