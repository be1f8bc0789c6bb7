using System;

using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public abstract class BasePositionStubTemplate : iBasePosition
    {
        #region Abstract Members
        /// <summary>
        /// Abstract. The auto-properties keep their defaults until set.
        /// </summary>
        public virtual GridPoint Value
        {
            get;
            set;
        }

        #region IBaseIdObject Members

        public virtual string Id
        {
            get;
            set;
        }

        public virtual IBaseIdObject Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null even when Id matches this object's own Id.
        /// </summary>
        public virtual IBaseIdObject Find(string Id)
        {
            return null;
        }

        #endregion
        #endregion
    }
}
