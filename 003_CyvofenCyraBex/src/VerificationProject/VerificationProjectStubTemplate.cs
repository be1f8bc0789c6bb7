/*
 * A partial, minimal implementation of IVerificationProject in which each member here is virtual
 * and throws NotImplementedException, so a test stub can derive from it and override only the
 * members its test actually calls.
 */
using System;
using System.Data;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.CyraBex.VerificationProject
{
   /// <summary>
   /// Stellt eine Minimale Stub Implementation von der Klasse VerificationProject dar
   /// </summary>
   public partial class VerificationProjectStubTemplate : IVerificationProject
   {
        public virtual DataSet GetDataAsDataSet()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A subclass that overrides this supplies the bytes and sees withCRC; a caller that
        /// reaches this base version gets NotImplementedException instead of data.
        /// </summary>
        public virtual byte[] GetDataSetAsByteArray(bool withCRC)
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
        /// Both accessors throw, so even reading this property fails unless a subclass overrides
        /// it.
        /// </summary>
        public virtual iBaseObjectProvider BaseObjectProviderCombination
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual void EnableUndo(IUndoAddData undo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// There is no setter here, so a stub that needs a query object has to override the getter.
        /// </summary>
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

        /// <summary>
        /// Neither accessor stores a value, so a stub used where BaseObjectProvider is read back
        /// must override both getter and setter.
        /// </summary>
        public virtual iBaseObjectProvider BaseObjectProvider
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual void SetResourceMapping(int Index, int Mapping)
        {
            throw new NotImplementedException();
        }
   }
}
