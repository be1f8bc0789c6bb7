/*
 * Test-double base for IVerificationMain. It joins project-core members such as Load,
 * CombinationProjects and GetMainCore with the verification data members, and each member throws
 * NotImplementedException until overridden.
 */
namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Cyvofen.Core.Interfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
	using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
	using System.Data;
	
	public class VerificationMainStubTemplateEmpty : IVerificationMain
	{
		public virtual DataSet GetDataAsDataSet()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void ResetData()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void InsertToDataBase(iDataItem[] toInsert)
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// BaseObjectProviderCombination and BaseObjectProvider are separate properties; overriding
		/// one leaves the other throwing.
		/// </summary>
		public virtual iBaseObjectProvider BaseObjectProviderCombination
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetCore GetCore
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual string Name
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual IUpdateResult Update(iDataItem itemToUpdate)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual iBaseObjectProvider BaseObjectProvider
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual void SetResourceMapping(int Index, int Mapping)
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// Throws for any module list, null or empty included, until a subclass supplies loading.
		/// </summary>
		public virtual void Load(List<IModul> load)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual ObservableCollection<ICombinationCore> CombinationProjects
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetMainCore GetMainCore
		{
			get { throw new NotImplementedException(); } 
		}
		
		/// <summary>
		/// Not virtual, unlike the rest of the class. A subclass can only hide it, and callers
		/// holding IVerificationMain still get this throwing body unless the subclass re-implements
		/// the interface.
		/// </summary>
		public byte[] GetDataSetAsByteArray(bool withCRC)
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// Hands out the IVerificationProjectDataModul, whose own test-double base is
		/// VerificationProjectDataModulStubTemplateEmpty.
		/// </summary>
		public virtual IVerificationProjectDataModul GetDataSetModul()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void EnableUndo(IUndoAddData undo)
		{
			throw new NotImplementedException(); 
		}
	}

}
