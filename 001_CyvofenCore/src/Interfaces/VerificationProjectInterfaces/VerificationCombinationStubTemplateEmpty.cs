/*
 * Test-double base for IVerificationCombination; every member is virtual and throws
 * NotImplementedException, so a test overrides only the members it needs.
 */
namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
	using System;
	using Cyvofen.Core.Interfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
	using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
	using System.Data;
	
	/// <summary>
	/// Unlike VerificationMainStubTemplateEmpty it has no Load, CombinationProjects, GetMainCore or
	/// GetDataSetModul.
	/// </summary>
	public class VerificationCombinationStubTemplateEmpty : IVerificationCombination
	{
		public virtual DataSet GetDataAsDataSet()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void ResetData()
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// The stub throws for every array, including null or empty ones, so an override decides
		/// how those cases behave.
		/// </summary>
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
		/// The withCRC flag only reaches an override; the stub throws whatever its value.
		/// </summary>
		public virtual byte[] GetDataSetAsByteArray(bool withCRC)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void EnableUndo(IUndoAddData undo)
		{
			throw new NotImplementedException(); 
		}
	}

}
