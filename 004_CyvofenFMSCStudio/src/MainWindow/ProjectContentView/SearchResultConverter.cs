/*
 * Value converters for highlighting search results: when a bound flag is true they pass a brush
 * through, and otherwise they yield a transparent brush. Only one-way conversion is supported, and
 * both ConvertBack methods throw.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class SearchResultConverter : IMultiValueConverter, IValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// values[0] must be the bool flag and values[1] the brush used when the flag is true; a
        /// non-bool first value makes the cast throw.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)values[0])
            {
                return values[1];
            }
            else
            {
                return Brushes.Transparent;
            }
        }

        #endregion

        #region IValueConverter Members

        /// <summary>
        /// Single-value form: here the brush comes from the converter parameter instead of a second
        /// binding.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {                
                return parameter;
            }
            else
            {
                return Brushes.Transparent;
            }
        }

        #endregion

        #region IMultiValueConverter Members


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
