/*
 * Implements IBaseCombination without any data: every member throws NotImplementedException, so
 * the type can fill the interface while any real access fails at the call.
 */
namespace Cyvofen.Fmsc.BaseObjects
{
    using System;
    using System.Data;
    using System.IO;
    using Core.Errorhandling;
    using Core.FileContainer;
    using Core.Interfaces;
    
    /// <summary>
    /// Darstellung der im Tabelle-Combination der Definitions-DataSet enthaltenen Objekte in Objektform.
    /// </summary>
    public class BaseCombinationStubTemplate : IBaseCombination
    {
        /// <summary>
        /// Unlike BaseCombination, which picks its icon from the IMAGE table in its constructor,
        /// this getter never returns an image.
        /// </summary>
        public iBaseImage Icon
        {
            get { throw new NotImplementedException(); }
        }

        public string Category { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Id is the only virtual member, so a derived class can override it while every other
        /// member still throws.
        /// </summary>
        public virtual string Id { get { throw new NotImplementedException(); } }

        public iBasePort[] Ports { get { throw new NotImplementedException(); } }
        public iBaseText[] Texts { get { throw new NotImplementedException(); } }

        public string Typ { get { throw new NotImplementedException(); } }

        public Stream MessagesStream { get { throw new NotImplementedException(); } }

        public iBasePort GetPort( string id ) { throw new NotImplementedException(); }

        public IBaseIdObject Owner { get { throw new NotImplementedException(); } }

        public IBaseIdObject Find( string Id ) { throw new NotImplementedException(); }


        /// <summary>
        /// Explicit implementation: calls made through iBaseObject reach this getter instead of the
        /// public MessagesStream above; both throw.
        /// </summary>
        Stream iBaseObject.MessagesStream { get { throw new NotImplementedException(); } }

        public Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }
    }
}
