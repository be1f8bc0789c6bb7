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
    public class BasePortStubTemplateEmpty : iBasePort
    {
        #region Abstract Members
        /// <summary>
        /// Every member is virtual and throws NotImplementedException. Derived test stubs override
        /// only the members a test reads, and any other access fails at once.
        /// </summary>
        public virtual string Category
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool Enable
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool Multiple_Active
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Cyvofen.Core.Interfaces.iBaseConnector[] Connectors
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Cyvofen.Core.Interfaces.iBaseText[] Texts
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Bounds and Size both throw here. A stub used for layout tests has to override both.
        /// </summary>
        public virtual GridRect Bounds
        {
            get { throw new NotImplementedException(); }
        }

        public virtual GridSize Size
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Images and Icon are separate members, so overriding one leaves the other throwing.
        /// </summary>
        public virtual Cyvofen.Core.Interfaces.Enums.BasePortImages Images
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBaseImage Icon
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool Visible
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string Id
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Interfaces.IBaseIdObject Owner
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Find throws as well, so a stub used by code that searches by Id must override it.
        /// </summary>
        public virtual Interfaces.IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
