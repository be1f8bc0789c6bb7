using System;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public class BaseInitValueStubTemplate : iBaseInitValue
    {
        #region Abstract Members
        /// <summary>
        /// Auto-properties without checks. Id starts as null and the three ints as 0, and nothing
        /// enforces MinValue &lt;= Default &lt;= MaxValue. Only Id is virtual.
        /// </summary>
        public virtual string Id
        {
            get;
            set;
        }

        public int Default
        {
            get;
            set;
        }

        public int MaxValue
        {
            get;
            set;
        }

        public int MinValue
        {
            get;
            set;
        }
        #endregion
    }
}
