/*
 * Declares the bindable state of a displayed item: enabled, expanded and selected flags, whether
 * it can be selected, its image and image size, its name and its background brush.
 */
using System;
using Cyvofen.Core.WPF_Binding;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls
{
    public interface IDataSourceBase
    {
        TwoWayBindingValue<bool> ItemEnabled { get; }
        bool IsSelectable { get; }
        TwoWayBindingValue<bool> ExpandedStatus { get; }
        TwoWayBindingValue<bool> SelectedStatus { get; }
        BitmapFrame ImageSource { get; }
        Size ImageSize { get; }
        TwoWayBindingValue<String> ItemName { get; }
        TwoWayBindingValue<SolidColorBrush> BackGroundColorBrush { get; }
    }
}
