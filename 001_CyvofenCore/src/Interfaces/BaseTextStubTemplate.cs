using System;
using System.Windows;
using Cyvofen.Core.Graphic;
using System.ComponentModel;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public abstract class BaseTextStubTemplate : iBaseText
    {
        #region Abstract Members
        /// <summary>
        /// Abstract, with fixed return values. Only Id and IsActive can be set.
        /// </summary>
        public virtual IBaseIdObject Owner
        {
            get { return null; }
        }

        public virtual IBaseIdObject Find(string Id)
        {
            return null;
        }

        /// <summary>
        /// Always Justify. Override this to test other alignments.
        /// </summary>
        public virtual TextAlignment Alignment
        {
            get { return TextAlignment.Justify; }
        }

        public virtual string Id
        {
            get;
            set;
        }

        public virtual bool IsActive
        {
            get;
            set;
        }

        public virtual bool FixPosition
        {
            get { return false; }
        }

        public virtual string Layout
        {
            get { return ""; }
        }

        /// <summary>
        /// A new BasePositionStub is returned on each read, so changes to its Value are lost on the
        /// next read.
        /// </summary>
        public virtual iBasePosition Position
        {
            get { return new BasePositionStub(); }
        }

        public virtual bool ReadOnly
        {
            get { return false; }
        }

        public virtual string ShowTrigger
        {
            get { return ""; }
        }

        public virtual string Text
        {
            get { return ""; }
        }
        /// <summary>
        /// ColorId, RatioId and StyleId always return string.Empty.
        /// </summary>
        public virtual string ColorId
        {
            get { return string.Empty; }
        }

        public virtual string RatioId
        {
            get { return string.Empty; }
        }

        public virtual string StyleId
        {
            get { return string.Empty; }
        }
        #endregion
    }
}
