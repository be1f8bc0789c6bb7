/*
 * Declares the view model behind a text input window. It holds the edited text with wrapping and
 * multi-line options, and the minimum and maximum length as numbers and as display strings. It
 * also has title, header and label texts, an Enable flag and the OK click handler. Through
 * INotifyPropertyChanged and IDataErrorInfo, bindings learn of changes and can ask for a
 * validation message per property.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Cyvofen.FMSCStudio.ProjectSelectionViews;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    public interface ITextInputWindowViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        TextWrapping TextWrapMode
        {
            get;
            set;
        }

        Boolean MultiLine
        {
            get;
            set;
        }

        String TextInput
        {
            get;
            set;
        }

        int MinLength
        {
            get;
        }

        String MinLengthString
        {
            get;
        }

        int MaxLength
        {
            get;
        }

        String MaxLengthString
        {
            get;
        }

        /// <summary>
        /// Has the shape of a RoutedEventHandler, so it can be attached directly to a button's
        /// Click event.
        /// </summary>
        void Click_OK(object sender, RoutedEventArgs e);
        Boolean Enable
        {
            get;
        }

        String TextTitle
        {
            get;
        }

        String TextHeader
        {
            get;
        }

        String TextLabel
        {
            get;
        }
    }
}
