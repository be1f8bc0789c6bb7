/*
 * Contract of a project item that maps to a table by TableName and Index and takes part in project
 * updates. Two Pre hooks return update results, and two Post hooks receive a merged result, one
 * for this item and one for all items. GetHelper, AutoUpdate and the ToDelete flag round out the
 * update cycle, and handler_ProjectDataItem_ValueChanged receives value changes addressed by
 * table, index and column.
 */
using System;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.Core.Interfaces
{
    public interface iDataItem
    {
        IUpdateResult UpdateHelperPre_All();
        IUpdateResult UpdateHelperPre_This();
        IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult);
        IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult);
        void GetHelper();
        IProjectCore Project { get; set; }
        Boolean AutoUpdate { get; set; }
        ObservableCollection<IDataItemElement> Items { get; }
        String TableName { get; set; }
        int Index { get; set; }
        bool ToDelete { get; set; }
        bool Equals(iDataItem Item);
        void handler_ProjectDataItem_ValueChanged(
            object sender,
            string tablename,
            int index,
            string columname,
            object value);
    }
}
