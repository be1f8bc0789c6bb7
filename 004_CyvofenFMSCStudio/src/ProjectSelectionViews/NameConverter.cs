/*
 * One-way WPF converter: a non-blank string passes through unchanged, and an empty or
 * whitespace-only string is shown as "Project".
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Cyvofen.FMSCStudio.ProjectSelectionViews
{
    class NameConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string name = value as string;

            if (name != null)
            {
                if (!string.IsNullOrWhiteSpace(name))
                    return name;
                else return "Project";
            }
            // Any value that is not a string, null included, ends in NotSupportedException rather
            // than the fallback text.
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
