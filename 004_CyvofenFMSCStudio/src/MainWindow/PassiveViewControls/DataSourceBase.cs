/*
 * Base for view items whose bindable state each lives in a TwoWayBindingValue wrapper. Each
 * wrapper is created once in the constructor and exposed through a getter, so callers change its
 * Value rather than the property. The icon constructor adds an image decoded from a PNG stream.
 */
using System;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;
using System.Windows;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls
{
    public abstract class DataSourceBase : IDataSourceBase
    {
        public TwoWayBindingValue<System.Windows.Media.SolidColorBrush> _BackGroundColorBrush;
        public TwoWayBindingValue<bool> _ExpandedStatus;
        TwoWayBindingValue<bool> _IsVisible;
        TwoWayBindingValue<bool> _ItemEnabled;
        public TwoWayBindingValue<string> _ItemName;
        public TwoWayBindingValue<bool> _SelectedStatus;

        public TwoWayBindingValue<System.Windows.Media.SolidColorBrush> BackGroundColorBrush { get { return _BackGroundColorBrush; } }

        public TwoWayBindingValue<bool> ExpandedStatus{ get{ return _ExpandedStatus; } }

        public Size ImageSize { get; protected set; }

        public BitmapFrame ImageSource { get; protected set; }

        public TwoWayBindingValue<bool> IsVisible { get { return _IsVisible; } }

        public bool IsSelectable { get; protected set; }

        public TwoWayBindingValue<bool> ItemEnabled{ get { return _ItemEnabled; } }

        public TwoWayBindingValue<string> ItemName { get { return _ItemName; } }

        public TwoWayBindingValue<bool> SelectedStatus{ get{ return _SelectedStatus; } }

        public DataSourceBase()
        {
            _BackGroundColorBrush = new TwoWayBindingValue<System.Windows.Media.SolidColorBrush>();
            _ExpandedStatus = new TwoWayBindingValue<bool>();
            _ItemEnabled = new TwoWayBindingValue<bool>();
            _ItemName = new TwoWayBindingValue<string>();
            _SelectedStatus = new TwoWayBindingValue<bool>();

            // Visibility is the only flag given a start value here; the other wrappers keep
            // whatever value a new wrapper starts with.
            _IsVisible = new TwoWayBindingValue<bool>() { Value = true };
        }
        /// <summary>
        /// Chained to the parameterless constructor so the wrappers exist before the icon is read;
        /// a null icon is rejected up front.
        /// </summary>
        public DataSourceBase(iBaseIcon baseIcon)
            : this()
        {
            if (baseIcon == null)
                throw new NullReferenceException("baseIcon is null");

            // Only the first decoded frame is used, and the size comes from the icon object rather
            // than from the bitmap.
            PngBitmapDecoder imgTemp = new PngBitmapDecoder(baseIcon.Icon.ImageStream, BitmapCreateOptions.None, BitmapCacheOption.Default);
            ImageSource = imgTemp.Frames[0];
            ImageSize = baseIcon.Icon.Size;
        }
    }
}
