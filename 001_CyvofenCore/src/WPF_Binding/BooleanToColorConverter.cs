namespace Cyvofen.Core.WPF_Binding
{
	using System;
	using System.Windows.Data;
	using System.Windows.Media;

	/// <summary>
	/// This Converted can be used to show if an Item should be edited
	/// returns a Blackcolor for Editable
	/// and return Gray if not Editable
	/// </summary>
	public class BooleanToColorConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// value must be a boxed bool. Null throws NullReferenceException, and any other type
			// throws InvalidCastException.
			if((Boolean)value)
			{
				return Brushes.Black;		// just return black
			}
			else if(!(Boolean)value)
			{
				return Brushes.Gray;        // just return gray
			}

			throw new NotImplementedException();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// One-way only.
			throw new NotImplementedException();
		}
		#endregion
	}

}
