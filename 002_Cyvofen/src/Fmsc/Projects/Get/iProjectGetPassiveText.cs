using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für Passiv-Texte.
    /// </summary>
    public interface iProjectGetPassiveText
    {
        /// <summary>
        /// Liefert ein bestimmtes Text-Item by Index..
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Aktiv-Text</returns>
        iPassiveText ByIndex(int index);

        /// <summary>
        /// Liefert alle Passiv-Texte.
        /// </summary>
        /// <returns></returns>
        List<iPassiveText> All();

        /// <summary>
        /// Liefert Passiv-Texte by Binding.
        /// </summary>
        /// <param name="bindTableName">Tabelle</param>
        /// <param name="bindIndex">Index</param>
        /// <returns></returns>
        List<iPassiveText> ByBinding(string bindTableName, int bindIndex);

        /// <summary>
        /// Liefert spezifische Passiv-Texte by Binding und MessageId.
        /// </summary>
        /// <param name="bindTableName">Tabelle</param>
        /// <param name="bindIndex">Index</param>
        /// <param name="messageId">MessageId</param>
        /// <returns></returns>
        iPassiveText ByBindingAndMessageId(string bindTableName, int bindIndex, string messageId);
    }
}
