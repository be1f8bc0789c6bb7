/*
 * Defines a named list type for build errors, the column name for a data item's index, and an
 * abstract base that gives the iDataItem members harmless defaults. StatusItemStubTemplate derives
 * from that base, and Id_ItemStubTemplate derives from StatusItemStubTemplate, so these defaults
 * carry down the chain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Adds no members; it only gives List&lt;IBuildError&gt; its own type name.
    /// </summary>
    public class BuildErrorList : List<IBuildError>
    {

    }


    public class iDataItem_statics
    {
        public static string ColumnName_Index = "INDEX";
    }



    public abstract class DataItemStubTemplate : iDataItem
    {


        #region IDataItem Members

        #region UpdateHelperPre_All()
        /// <summary>
        /// Each of the four update helpers returns null rather than a result, so a caller that uses
        /// the result must allow for null, or a subclass must override the helper.
        /// </summary>
        public virtual IUpdateResult UpdateHelperPre_All()
        {
            return null;
        }
        #endregion

        #region UpdateHelperPre_This()
        public virtual IUpdateResult UpdateHelperPre_This()
        {
            return null;
        }
        #endregion

        #region UpdateHelperPost_This()
        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            return null;
        }
        #endregion

        #region UpdateHelperPost_All()
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            return null;
        }
        #endregion


        public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }

        public virtual bool AutoUpdate { get; set; }

        /// <summary>
        /// Returns null on every read, because there is no backing collection.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items
        {
            get
            { return null; }
        }

        public string TableName { get; set; }

        public int Index { get; set; }

        public bool ToDelete { get; set; }

        public virtual void GetHelper()
        {
        }

        /// <summary>
        /// Returns false for every argument, including this same instance.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            return false;
        }


        #endregion

        #region handler_ProjectDataItem_ValueChanged
        /// <summary>
        /// Method for handling "iProjectCore_DataItem_ValueChanged"-Events 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tablename"></param>
        /// <param name="index"></param>
        /// <param name="columname"></param>
        /// <param name="value"></param>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {

        }
        #endregion


    }
}
