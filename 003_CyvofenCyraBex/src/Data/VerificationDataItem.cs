using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// The iDataItem members that every verification item shares. The verification items are read
    /// from the database and never written back through the update passes, so the update hooks have
    /// nothing to do. A derived item implements iDataItem and holds its own Project, TableName and
    /// Index.
    /// </summary>
    public abstract class VerificationDataItem
    {
        public IUpdateResult UpdateHelperPre_All()
        {
            return null;
        }

        public IUpdateResult UpdateHelperPre_This()
        {
            return null;
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            return null;
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            return null;
        }

        public void GetHelper()
        {
        }

        public bool AutoUpdate { get; set; }

        public ObservableCollection<IDataItemElement> Items { get; } = new ObservableCollection<IDataItemElement>();

        public bool ToDelete { get; set; }

        /// <summary>
        /// Two items are the same when they stand for the same row of the same table.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            iDataItem self = (iDataItem)this;
            return Item != null && Item.TableName == self.TableName && Item.Index == self.Index;
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
        }
    }
}
