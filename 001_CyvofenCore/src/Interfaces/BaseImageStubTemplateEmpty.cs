using System;
using System.Windows;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public class BaseImageStubTemplateEmpty : iBaseImage
    {
        #region Abstract Members
        /// <summary>
        /// Every member is virtual and throws NotImplementedException. A derived stub overrides
        /// only what a test needs, and any other access fails at once.
        /// </summary>
        public virtual Cyvofen.Core.Graphic.GridSize GridSize
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string Id
        {
            get { throw new NotImplementedException(); }
        }

        public virtual System.IO.Stream ImageStream
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Interfaces.IBaseIdObject Owner
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Size Size
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string SourceFileName
        {
            get { throw new NotImplementedException(); }
        }

        public virtual Interfaces.IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws for every size, including an empty Size.
        /// </summary>
        public virtual System.Windows.Media.Imaging.WriteableBitmap Image(Size size)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
