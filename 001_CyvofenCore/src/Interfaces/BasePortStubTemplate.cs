using System;
using Cyvofen.Core.Graphic;
using System.ComponentModel;
using System.Windows;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public class BasePortStubTemplate : iBasePort
    {
        #region Abstract Members

        /// <summary>
        /// Auto-properties that start as null, false or the type default until set. Category,
        /// Images and Visible are not virtual.
        /// </summary>
        public virtual IBaseIdObject Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null even when Id matches this port's own Id.
        /// </summary>
        public virtual IBaseIdObject Find(string Id)
        {
            return null;
        }

        public virtual string Id
        {
            get;
            set;
        }
        
        public virtual GridRect Bounds
        {
            get;
            set;
        }

        public virtual GridSize Size
        {
            get;
            set;
        }
        public virtual iBaseText[] Texts
        {
            get;
            set;
        }
        public virtual iBaseConnector[] Connectors
        {
            get;
            set;
        }

        public virtual bool Multiple_Active
        {
            get;
            set;
        }

        public string Category
        {
            get;
            set;
        }

        public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
        {
            get;
            set;
        }

        public virtual iBaseImage Icon
        {
            get;
            set;
        }


        public virtual bool Enable
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }
        #endregion
    }
}
