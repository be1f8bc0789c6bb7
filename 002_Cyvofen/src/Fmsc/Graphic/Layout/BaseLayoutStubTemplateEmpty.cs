/*
 * Gives a base class that satisfies iBaseLayout without doing anything usable. A stub derives from
 * it and overrides the few members its test needs, and any other call or property read throws
 * NotImplementedException, so an unexpected dependency shows up at once.
 */
using System;
using NUnit.Framework;


using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Errorhandling;

using Cyvofen.Fmsc.BaseObjects;

namespace Cyvofen.Fmsc.Graphic.Layout
{
	/// <summary>
	/// An empty template class: every member of iBaseLayout is virtual and throws, so a test stub overrides only what it needs.
	/// </summary>
	public class BaseLayoutStubTemplateEmpty : iBaseLayout
    {
    

        #region Members of the interfaces not declared above: each throws, like the other Empty templates
        /// <summary>
        /// The pen members take status enums nested in BaseLayout, and PenWithRatio adds a base
        /// size as a double.
        /// </summary>
        public virtual global::System.Windows.Media.Pen Pen(global::Cyvofen.Fmsc.BaseObjects.BaseLayout.PenNoRatioStatus status) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.Pen PenWithRatio(global::Cyvofen.Fmsc.BaseObjects.BaseLayout.PenWithRatioStatus status, double baseSize) { throw new NotImplementedException(); }
        /// <summary>
        /// Lookup members come in pairs, with and without a status string, so a stub must override
        /// whichever overload the code under test calls.
        /// </summary>
        public virtual global::System.Windows.Media.Color GetColor(string layoutId, string colorId) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.Color GetColor(string layoutId, string colorId, string status) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.iBaseImage GetImage(string layoutId, string imageId) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Graphic.GridSize GetGridSize(string layoutId, string gridSizeId) { throw new NotImplementedException(); }
        public virtual double GetRatio(string layoutId, string ratioId) { throw new NotImplementedException(); }
        public virtual double GetRatio(string layoutId, string ratioId, string status) { throw new NotImplementedException(); }
        public virtual string GetStyle(string layoutId, string styleId) { throw new NotImplementedException(); }
        public virtual string GetStyle(string layoutId, string styleId, string status) { throw new NotImplementedException(); }
        /// <summary>
        /// Property getters throw as well, so merely reading Category, Ports, Texts or Typ on a
        /// stub that does not override them fails.
        /// </summary>
        public virtual string Category { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iBasePort[] Ports { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iBaseText[] Texts { get { throw new NotImplementedException(); } }
        public virtual string Typ { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iBasePort GetPort(string id) { throw new NotImplementedException(); }
        /// <summary>
        /// Both message streams throw, so a stub that needs either must override it.
        /// </summary>
        public virtual global::System.IO.Stream MessagesStream { get { throw new NotImplementedException(); } }
        public virtual global::System.IO.Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The identity members Id, Owner and Find also throw, so a stub used where objects are
        /// looked up by ID needs these overridden.
        /// </summary>
        public virtual string Id { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IBaseIdObject Owner { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IBaseIdObject Find(string Id) { throw new NotImplementedException(); }
        #endregion
    }
}
