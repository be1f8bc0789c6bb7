/*
 * Turns a sort-mode enum value into display text by using the enum member's name as the key into
 * the global message table.
 */
using System;
using System.Windows.Data;
using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio.MainWindow.ProjectContentView;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class SortModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value or target type yields null, and conversion back is not supported.
            if (value is ePrjFolderViewControl_SortMode && targetType == typeof(string))
            {
                return Messages.Global.Get(value.ToString());
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
