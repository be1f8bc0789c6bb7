/*
 * Test-double base for IUndo; every method throws NotImplementedException and all but none are
 * non-virtual, so a test overrides exactly the calls it expects.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Undo
{
	using System;
	public class UndoStubTemplateEmpty : IUndo
	{
		public virtual void ElementAdded(IUndoData newData)
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// Takes the data both before and after the change, whereas ElementAdded and ElementDeleted
		/// each take a single snapshot.
		/// </summary>
		public virtual void ElementChanged(IUndoData originalData, IUndoData changedData)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void ElementDeleted(IUndoData deletedData)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void MakeRedo()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void MakeUndo()
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void NextUndoIndex()
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// The data set arrives as plain object, so an override has to cast it itself.
		/// </summary>
		public virtual void SetDataSetConnection(object dataSet)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual void ClearUndo()
		{
			throw new NotImplementedException(); 
		}
	}
}
