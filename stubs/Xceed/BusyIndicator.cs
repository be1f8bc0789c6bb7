// Stand-in for the BusyIndicator of the Xceed Extended WPF Toolkit, which no package registry serves here.
// A plain WPF ContentControl with the members the project uses (IsBusy, BusyContent), under the toolkit's
// namespace and xmlns. While IsBusy is set, the content is disabled and BusyContent is shown above it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Imitates the toolkit's BusyIndicator as a plain ContentControl. While IsBusy is true, its
    /// template disables the content and lays a half-white overlay showing BusyContent over it.
    /// Unlike the toolkit, the overlay appears at once, with no DisplayAfter delay and no progress
    /// bar, and the toolkit's other members are absent.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty = DependencyProperty.Register(
            "BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata("Please wait..."));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        static BusyIndicator()
        {
            var template = new ControlTemplate(typeof(BusyIndicator));
            var grid = new FrameworkElementFactory(typeof(Grid));

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(UIElement.IsEnabledProperty, new System.Windows.Data.Binding("IsBusy")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new InvertBoolConverter()
            });
            grid.AppendChild(content);

            var overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            overlay.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding("IsBusy")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            });
            var busy = new FrameworkElementFactory(typeof(ContentPresenter));
            busy.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            busy.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            busy.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("BusyContent")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent
            });
            overlay.AppendChild(busy);
            grid.AppendChild(overlay);

            template.VisualTree = grid;
            TemplateProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(template));
        }

        private class InvertBoolConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }
        }
    }
}
