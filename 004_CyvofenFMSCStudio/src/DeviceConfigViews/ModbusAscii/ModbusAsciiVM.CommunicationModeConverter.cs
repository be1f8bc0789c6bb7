/*
 * Turns Modbus communication-mode and profile enum values into localized display text for one-way
 * WPF bindings, using each enum member's name as the message key.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        private partial class Test_ModbusAsciiMV
        {
        }
    }

    public class CommunicationModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only these two enums are translated, and only when the binding asks for a string;
            // any other value or target type yields null.
            if (value is eModbus_CommunicationMode || value is eModbusProfiles)
            {
                if (targetType == typeof(string))
                    return Messages.Global.Get(value.ToString());
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
