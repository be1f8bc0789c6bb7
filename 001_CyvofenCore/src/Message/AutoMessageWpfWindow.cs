/*
 * Localizes a WPF element tree by recursion. Each element whose Name or Uid matches the id pattern
 * has its text, content or header replaced by msg.Get of that id. The walk first handles the
 * element's context menu and then branches: a Window sets its Title and descends into Content, and
 * an element with visual children visits each child. An element without visual children is treated
 * as an ItemsControl over its Items or as a ContentControl over its Content. Visual children are
 * counted only through VisualTreeHelper, so a tree whose templates are not yet applied is reached
 * only through those logical fallbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace Cyvofen.Core.Message
{
    /// <summary>
    /// Helper for all WPF windows
    /// 
    /// supports process of multiplelanguages
    /// Elements are automatically displayed in the correct language.
    /// </summary>

    public static class AutoMessageWpfWindow
    {
        /// <summary>
        /// Walks a WPF element tree and sets the texts of elements whose Name or Uid matches the id
        /// pattern, using msg.Get. This pattern allows -._+ after the prefix and an empty middle,
        /// so Cyvofen_Id_A matches. The WinForms pattern needs at least two characters there.
        /// </summary>
        public static void SetText(DependencyObject parent, iMessages msg)
        {
            //Textreplacements: All objects that have IDs beginning with "Cyvofen_Id_" followed by letters, numbers or "-._+".
            //These objects got automatically assigned the correct message.
            string re_idspezifische_zeichen = "^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)";

            //ContextMenu
            FrameworkElement fElement = parent as FrameworkElement;
            // Context menu items are matched by Uid only, and only MenuItem entries receive a
            // text. Other matching entries still trigger msg.Get but get nothing.
            if ((fElement != null) && (fElement.ContextMenu != null) && (fElement.ContextMenu.Items.Count != 0))
                foreach (var child in fElement.ContextMenu.Items)
                {
                    UIElement u = child as UIElement;
                    if ((u != null) && (!String.IsNullOrEmpty(u.Uid))
                        && Regex.IsMatch(u.Uid, re_idspezifische_zeichen))
                    {
                        string para = msg.Get(u.Uid);

                        MenuItem m = child as MenuItem;
                        if (m != null)
                        {
                            // An unnamed MenuItem is given a fixed Name before its Header is set.
                            if (String.IsNullOrEmpty(m.Name))
                                m.Name = "SetByAutoMessage";
                            m.Header = para;
                        }
                    }
                }

            //Die Child-Elemente im Visual Tree holen
            if (parent is Window)
            {
                // Name is tried first, and Uid only when Name does not match. A Window named
                // Cyvofen_Id_MainWindow gets the Title msg.Get("Cyvofen_Id_MainWindow").
                if (Regex.IsMatch(((Window)parent).Name, re_idspezifische_zeichen))
                {
                    ((Window)parent).Title = msg.Get(((Window)parent).Name);
                }
                else
                {
                    if (Regex.IsMatch(((Window)parent).Uid, re_idspezifische_zeichen))
                    {
                        ((Window)parent).Title = msg.Get(((Window)parent).Uid);
                    }
                }
                // For a Window only Content is walked, not its visual children, so elements
                // outside Content are not localized.
                if (((Window)parent).Content is DependencyObject)
                    SetText((DependencyObject)((Window)parent).Content, msg);
            }
            else
                if (parent != null)
                {
                    // Objects that are not Visuals keep a count of zero and go to the logical
                    // checks below.
                    int childCount = 0;
                    if (parent is System.Windows.Media.Visual)
                        childCount = VisualTreeHelper.GetChildrenCount(parent);
                    // A Visual with zero children, such as a control whose template has not been
                    // applied yet, falls through to the ItemsControl and ContentControl branches.
                    if (childCount != 0)
                    {
                        // Every visual child is visited and recursed into whether or not it
                        // matched, so ids deep inside panels and templates are reached.
                        for (int i = 0; i < childCount; i++)
                        {
                            //hier drin landet man mit jedem Control
                            DependencyObject c = (VisualTreeHelper.GetChild(parent, i));

                            if (c is FrameworkElement)
                            {
                                FrameworkElement frameworkChild = c as FrameworkElement;
                                string idName = string.Empty;
                                //any XAML Control (predefined and costum) can be givien a "Name"=> this will be shown in font panel
                                //alternativly the property "uid" can be given a text in Designer.
                                //=> that will be then used as a reference code (only given the folling indicator "Cyvofen_Id"  forehand)
                                if ((frameworkChild.Name != null)
                                    && Regex.IsMatch(frameworkChild.Name, re_idspezifische_zeichen))
                                {
                                    // Name wins over Uid, and Uid is consulted only when Name does
                                    // not match.
                                    idName = msg.Get(frameworkChild.Name);
                                }
                                else if ((frameworkChild.Uid != null)
                                    && Regex.IsMatch(frameworkChild.Uid, re_idspezifische_zeichen))
                                {
                                    idName = msg.Get(frameworkChild.Uid);
                                }
                                // If msg.Get returns an empty string, the element keeps its
                                // current text. Only the six listed types are changed, so a
                                // matching element of another type, such as a TextBox, gets no
                                // text, although its children are still walked.
                                if (idName != string.Empty)
                                {
                                    if (frameworkChild is TextBlock)
                                    {
                                        ((TextBlock)frameworkChild).Text = idName;
                                    }
                                    else
                                        if (frameworkChild is Button)
                                        {
                                            ((Button)frameworkChild).Content = idName;
                                        }
                                        else
                                            if (frameworkChild is CheckBox)
                                            {
                                                ((CheckBox)frameworkChild).Content = idName;
                                            }
                                            else
                                                if (frameworkChild is Label)
                                                {
                                                    ((Label)frameworkChild).Content = idName;
                                                }
                                                else
                                                    if (frameworkChild is RadioButton)
                                                    {
                                                        ((RadioButton)frameworkChild).Content = idName;
                                                    }
                                                    else
                                                        if (frameworkChild is GroupBox)
                                                        {
                                                            ((GroupBox)frameworkChild).Header = idName;
                                                        }
                                }// if (idName...)
                            }//if c is FrameworkElement
                            SetText(c, msg); //add recursion
                        }//for i.. childcount
                    }//if childCount != 0
                    else
                        if (parent is ItemsControl)
                    {
                        // This branch is reached only when the element reports no visual children,
                        // so it walks the logical Items. Items that are neither ItemsControl nor
                        // ContentControl, such as plain data objects or strings, are skipped.
                        foreach (var child in ((ItemsControl)parent).Items)
                        {
                            //Name
                            if (child is ItemsControl)
                            {
                                // Name and Uid are both checked here, and when both match, the Uid
                                // text is set second and stays as the Header. ItemsControls that
                                // have no header get no text even if they match.
                                if ((((ItemsControl)child).Name != null)
                                    && Regex.IsMatch(((ItemsControl)child).Name, re_idspezifische_zeichen))
                                {
                                    string msgname = msg.Get(((ItemsControl)child).Name);
                                    if (child is HeaderedItemsControl)
                                    {
                                        ((HeaderedItemsControl)child).Header = msgname;
                                    }
                                }
                                //UID
                                if ((((ItemsControl)child).Uid != null)
                                    && Regex.IsMatch(((ItemsControl)child).Uid, re_idspezifische_zeichen))
                                {
                                    string msgname = msg.Get(((ItemsControl)child).Uid);
                                    if (child is HeaderedItemsControl)
                                    {
                                        ((HeaderedItemsControl)child).Header = msgname;
                                    }
                                }
                                //rekursiv behandeln
                                if (((ItemsControl)child).HasItems)
                                    SetText((ItemsControl)child, msg);
                            }
                            else if (child is ContentControl)
                            {
                                //item
                                if ((((ContentControl)child).Uid != null) && Regex.IsMatch(((ContentControl)child).Uid,re_idspezifische_zeichen))
                                {
                                    // A HeaderedContentControl gets the text as Header and a
                                    // ComboBoxItem gets it as Content. Other content controls are
                                    // left unchanged.
                                    string msgname = msg.Get(((ContentControl)child).Uid);
                                    if (child is HeaderedContentControl)
                                    {
                                        ((HeaderedContentControl)child).Header = msgname;
                                    }
                                    else
                                        if (child is ComboBoxItem)
                                        {
                                            ((ComboBoxItem)child).Content = msgname;
                                        }
                                }
                                //rekursiv behandeln
                                if (((ContentControl)child).Content!=null
                                    && ((ContentControl)child).Content is DependencyObject)
                                    SetText((ContentControl)child, msg);
                            }
                        }
                    }
                    else if (parent is ContentControl)
                    {
                        // Only the content's Uid is checked here, unlike the visual branch, which
                        // also accepts Name.
                        if (((ContentControl)parent).Content is FrameworkElement)
                        {
                            FrameworkElement element = ((ContentControl)parent).Content as FrameworkElement;
                            if ((element.Uid != null) && Regex.IsMatch(element.Uid, re_idspezifische_zeichen))
                            {
                                string msgname = msg.Get(element.Uid);
                                if (element is TextBlock)
                                {
                                    ((TextBlock)element).Text = msgname;
                                }
                                else
                                    if (element is Button)
                                    {
                                        ((Button)element).Content = msgname;
                                    }
                                    else
                                        if (element is CheckBox)
                                        {
                                            ((CheckBox)element).Content = msgname;
                                        }
                                        else
                                            if (element is Label)
                                            {
                                                ((Label)element).Content = msgname;
                                            }
                                            else
                                                if (element is RadioButton)
                                                {
                                                    ((RadioButton)element).Content = msgname;
                                                }
                                                else
                                                    if (element is GroupBox)
                                                    {
                                                        ((GroupBox)element).Header = msgname;
                                                    }
                            }
                        }//if
                        // The content is walked whether or not it matched, so elements nested
                        // inside it are still reached.
                        if (((ContentControl)parent).Content is DependencyObject)
                            SetText((DependencyObject)((ContentControl)parent).Content, msg);
                    }// if Contentcontrol
                }//parent !=null
        }
    }
}
