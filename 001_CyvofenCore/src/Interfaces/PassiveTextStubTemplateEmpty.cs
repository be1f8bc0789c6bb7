/*
 * Implements iPassiveText as a concrete class in which every member is virtual and every property
 * accessor and method throws NotImplementedException. The class holds no state and declares no
 * event. An instance is usable only through a subclass that overrides the members a caller
 * reaches, and a direct instance fails on its first property read. Items is getter-only, while the
 * text, binding and data-item properties have setters that throw too, so writes fail the same way
 * as reads.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class PassiveTextStubTemplateEmpty : iPassiveText {
        
        #region iPassiveText Members

        /// <summary>
        /// Named ID in capitals, unlike the Id of the other item types, so an override must use
        /// this exact name to take effect.
        /// </summary>
        public virtual string ID {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string Text {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Text_Original and Text are separate properties with separate throwing accessors;
        /// overriding Text does not make Text_Original readable.
        /// </summary>
        public virtual string Text_Original {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
        #endregion

        #region iDataItem Members

        public virtual IProjectCore Project {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual bool AutoUpdate {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Getter only, so a subclass that exposes data-item elements must override this getter and
        /// keep the collection itself.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string TableName {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual int Index {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual bool ToDelete {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// An overload taking iDataItem rather than an override of object.Equals, so reference
        /// equality and GetHashCode are unaffected while this throws.
        /// </summary>
        public virtual bool Equals(iDataItem Item) {
            throw new System.NotImplementedException();
        }

        public virtual void GetHelper() {
            throw new System.NotImplementedException();
        }

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The update helpers come in two pairs: Pre_All and Pre_This take no arguments, Post_This
        /// gets this item's result and the merged one, and Post_All gets only the merged one. Each
        /// throws until it is overridden on its own.
        /// </summary>
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_All() {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This() {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iBindItem Members


        /// <summary>
        /// Both binding properties throw on get and set, so a subclass that stores a binding
        /// overrides all four accessors.
        /// </summary>
        public virtual int BindIndex {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string BindTableName {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        #endregion
    }
}
