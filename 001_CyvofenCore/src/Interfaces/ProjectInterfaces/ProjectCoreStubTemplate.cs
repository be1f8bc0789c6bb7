/*
 * Two families of IProjectCore test-double bases. In ProjectCoreStubTemplate, BaseObjectProvider
 * is a working auto-property; it is subclassed by MainCoreStubTemplate and
 * CombinationCoreStubTemplate. In ProjectCoreStubTemplateEmpty every member throws; it is
 * subclassed by MainCoreStubTemplateEmpty. Every other member in both families throws
 * NotImplementedException until overridden.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
	using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
	
	public abstract class ProjectCoreStubTemplate : IProjectCore
	{
		/// <summary>
		/// The only member here that keeps state: it returns whatever was last set, and null before
		/// any set.
		/// </summary>
		public virtual iBaseObjectProvider BaseObjectProvider
		{
			get; set;
		}
		
		public virtual void SetResourceMapping(int Index, int Mapping)
		{
			throw new NotImplementedException(); 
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
		
		public virtual void Load(List<IModul> load)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex)
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// EnableUndo is not virtual in either family. A subclass cannot override it, and calls
		/// through IProjectCore reach this throwing body unless the subclass re-implements the
		/// interface.
		/// </summary>
		public void EnableUndo(IUndoAddData undo)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IProjectGetCore GetCore
		{
			get { throw new NotImplementedException(); } 
		}
	}

	
	/// <summary>
	/// Adds the IMainCore getters on top of the abstract base, while still inheriting its working
	/// BaseObjectProvider.
	/// </summary>
	public class MainCoreStubTemplate : ProjectCoreStubTemplate, IMainCore
	{
		public virtual IProjectGetMainCore GetMainCore
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual ObservableCollection<ICombinationCore> CombinationProjects
		{
			get { throw new NotImplementedException(); } 
		}
		
		public MainCoreStubTemplate() : base() {}
	}
	
	public class CombinationCoreStubTemplate : ProjectCoreStubTemplate, ICombinationCore
	{
		public CombinationCoreStubTemplate() : base() { }
	}
	
	/// <summary>
	/// Concrete and without Load, unlike ProjectCoreStubTemplate, and even BaseObjectProvider
	/// throws here, so a test must override it before storing a provider.
	/// </summary>
	public class ProjectCoreStubTemplateEmpty : IProjectCore
	{
		public virtual string Name
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}
		
		public virtual IUpdateResult Update(iDataItem itemToUpdate)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual IProjectGetCore GetCore
		{
			get { throw new NotImplementedException(); } 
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
		
		public void EnableUndo(IUndoAddData undo)
		{
			throw new NotImplementedException(); 
		}
	}
	
	/// <summary>
	/// Adds the IMainCore getters on top of the fully throwing base.
	/// </summary>
	public class MainCoreStubTemplateEmpty : ProjectCoreStubTemplateEmpty, IMainCore
	{
		public virtual IProjectGetMainCore GetMainCore
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual ObservableCollection<ICombinationCore> CombinationProjects
		{
			get { throw new NotImplementedException(); } 
		}
	}
}
