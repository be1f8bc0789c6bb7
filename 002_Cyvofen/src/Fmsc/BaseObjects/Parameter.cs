/*
 * Defines Parameter as a BaseObject subtype that adds no members of its own.
 */
using System.Windows.Forms;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Stellt den Parameter bereit.
    /// </summary>
    public class Parameter : BaseObject
    {
        #region Konstruktoren

        /// <summary>
        /// Hands the file container and country code unchanged to the BaseObject constructor; this
        /// body adds no further setup.
        /// </summary>
        public Parameter(iFileContainer filecontainer, string countryCode)
            : base(filecontainer, countryCode)
        {
        }

        #endregion Konstruktoren

    }
}
