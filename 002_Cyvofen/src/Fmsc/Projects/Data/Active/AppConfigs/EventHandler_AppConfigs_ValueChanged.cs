/*
 * Declares a change notification that carries an int address with a uint value, and the members
 * every app-config view element must provide.
 */
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    public delegate void EventHandler_AppConfigs_ValueChanged(object sender, int Address, uint value);


    public interface IAppConfigViewElement
    {
        string DescriptionText { get; }
        void RestoreDefault();
        void AllowUserInput(bool isAllowed);
        /// <summary>
        /// Reports whether the element's current configuration counts as valid.
        /// </summary>
        bool IsConfigValid { get; }
    }
}
