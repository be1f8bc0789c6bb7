/*
 * Two test-double bases. The first is for a device configuration data item that is both
 * IDeviceConfigData and iDataItem; the second is for the project lookup that returns such items by
 * binding. Every member throws NotImplementedException and is virtual, so a test subclass
 * overrides only what its scenario touches, and any other call fails at once.
 */
namespace Cyvofen.Core.Interfaces
{
	using System;
	using System.Collections.ObjectModel;
	using Cyvofen.Core.Interfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
	/// <summary>
	/// Implements both interfaces in one class, so a single override serves code that sees the
	/// object either as device config data or as a generic data item.
	/// </summary>
	public class DeviceConfigDataStubTemplateEmpty : IDeviceConfigData, iDataItem
	{
		public virtual bool AutoUpdate
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		/// <summary>
		/// Get-only here; an override cannot add a setter, so a test supplies the value through the
		/// getter.
		/// </summary>
		public virtual uint DataIndex
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual uint DataValue
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual int Index
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual ObservableCollection<IDataItemElement> Items
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectCore Project
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual string TableName
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual bool ToDelete
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual uint VerificationDataValue
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		/// <summary>
		/// This Equals takes an iDataItem and is an overload, not an override of object.Equals, so
		/// collections that use object equality are unaffected by overriding it.
		/// </summary>
		public virtual bool Equals(iDataItem Item)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void GetHelper()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IUpdateResult UpdateHelperPre_All()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IUpdateResult UpdateHelperPre_This()
		{
			throw new NotImplementedException(); 
		}
	}

	public class ProjectGetDeviceConfigDataStubTemplateEmpty : IProjectGetDeviceConfigData
	{
		/// <summary>
		/// Returns every item bound to one table and index, while ByBindingAndDataIndex narrows the
		/// same binding to a single item by its data index.
		/// </summary>
		public virtual IDeviceConfigData[] ByBinding(string table, int index)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IDeviceConfigData ByBindingAndDataIndex(string bindTable, int bindIndex, uint dataIndex)
		{
			throw new NotImplementedException(); 
		}
	}
}
