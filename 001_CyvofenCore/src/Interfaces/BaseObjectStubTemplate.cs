using System;
using System.IO;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public class BaseObjectStubTemplate : iBaseObject
    {
        #region iBaseIdObject Members

        /// <summary>
        /// This stub returns null or default values instead of throwing. Only MessagesStream,
        /// HelpFileName and MessagesStreamCSV throw.
        /// </summary>
        public virtual IBaseIdObject Owner
        {
            get { return null; }
        }

        #endregion

        #region iBaseObject Members


        public virtual IBaseIdObject Find(string Id)
        {
            return null;
        }

        /// <summary>
        /// A new default GridRect is returned on each read, so changes to it are not kept.
        /// </summary>
        public virtual GridRect Bounds
        {
            get { return new GridRect(); }
        }

        public virtual string Category
        {
            get;
            set;
        }

        public virtual string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Ports and Texts start as null, not as empty arrays, until they are set.
        /// </summary>
        public virtual iBasePort[] Ports
        {
            get;
            set;
        }

        public virtual iBaseText[] Texts
        {
            get;
            set;
        }

        /// <summary>
        /// Not virtual, unlike the other settable members.
        /// </summary>
        public string Typ
        {
            get;
            set;
        }

        public virtual System.IO.Stream MessagesStream
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public string HelpFileName
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Not virtual, and it returns false for every file name.
        /// </summary>
        public bool IsFileExisting(string fileName)
        {
            return false;
        }

        public virtual iBasePort GetPort(string id)
        {
            return null;
        }

        /// <summary>
        /// Both overloads return a default GridPoint whatever id or port_Id is passed.
        /// </summary>
        public virtual GridPoint Get_Position(string id)
        {
            return new GridPoint();
        }

        public virtual GridPoint Get_Position(string id, int port_Id)
        {
            return new GridPoint();
        }

        #endregion
        #region iBaseObject Members


        public System.IO.Stream MessagesStreamCSV
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion
    }
}
