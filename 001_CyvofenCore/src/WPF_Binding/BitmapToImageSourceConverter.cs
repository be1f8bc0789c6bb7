namespace Cyvofen.Core.WPF_Binding
{
	using System;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Data;
	using System.Windows.Media.Imaging;
	
	public class BitmapToImageSourceConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// copy picture
		/// </summary>
		/// <param name="value">Bitmap</param>
		/// <param name="targetType">target type</param>
		/// <param name="parameter">not used</param>
		/// <param name="culture">not used</param>
		/// <returns>BitmapImage</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Erstellt neues Bild der Bitmap Datei
			MemoryStream ms = new MemoryStream();
			((System.Drawing.Bitmap)value).Save(ms, ImageFormat.Bmp);            
			// value must be a System.Drawing.Bitmap. The stream stays open because the image may
			// still read from it after EndInit.
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			// Save leaves the position at the end, so without this the image would read nothing.
			ms.Seek(0, SeekOrigin.Begin);
			image.StreamSource = ms;
			image.EndInit();

			// Bild wird zurückgegeben
            return image;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
