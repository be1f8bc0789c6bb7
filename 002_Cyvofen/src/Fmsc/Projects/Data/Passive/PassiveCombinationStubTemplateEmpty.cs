/*
 * Gives an IPassiveCombination base for test doubles in which nearly every member is virtual and
 * throws NotImplementedException. A subclass overrides only the members its test needs, and any
 * member it leaves alone fails loudly when called. The event accessors are the only members that
 * work, storing handlers in a private delegate that this class never invokes. RefreshPorts is the
 * only member that is not virtual, so subclasses cannot override it and it always throws.
 */
using System;
using System.Collections.Generic;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data;

using System.Collections.ObjectModel;


namespace Cyvofen.Fmsc.Projects.Data.Passive
{
   public class PassiveCombinationStubTemplateEmpty : IPassiveCombination
   {
      #region event
      private Action<object> evntStatusChanged;

      /// <summary>
      /// The only working members here: they add and remove handlers on evntStatusChanged. Because
      /// the event is virtual, a subclass can replace this storage.
      /// </summary>
      public virtual event Action<object> EventStatusChanged
      {
         add
         {
            evntStatusChanged += value;
         }

         remove
         {
            evntStatusChanged -= value;
         }
      }
      #endregion



      /// <summary>
      /// Must be overridden before any test reads or writes the name, since both accessors throw.
      /// </summary>
      public virtual string Name
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual int CallPosition
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual List<iPassivePort> Ports
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      public virtual List<Cyvofen.Core.Interfaces.iPassiveText> Texts
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      public virtual string Id
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Declares only a getter, so a subclass can override reading Status but cannot add a setter
      /// through this override.
      /// </summary>
      public virtual Core.Interfaces.iStatus Status
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Each of the update hooks below throws until a subclass overrides it.
      /// </summary>
      public virtual IUpdateResult UpdateHelperPre_All()
      {
         throw new NotImplementedException();
      }

      public virtual IUpdateResult UpdateHelperPre_This()
      {
         throw new NotImplementedException();
      }

      public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
      {
         throw new NotImplementedException();
      }

      public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
      {
         throw new NotImplementedException();
      }

      public virtual void GetHelper()
      {
         throw new NotImplementedException();
      }

      public virtual Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual bool AutoUpdate
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> Items
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      /// <summary>
      /// Both accessors throw, so a subclass used in binding lookups must override TableName and
      /// Index together.
      /// </summary>
      public virtual string TableName
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual int Index
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual bool ToDelete
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      public virtual bool Equals(iDataItem Item)
      {
         throw new NotImplementedException();
      }

      public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
      {
         throw new NotImplementedException();
      }

      public virtual IBaseIdObject GetBase()
      {
         throw new NotImplementedException();
      }

      /// <summary>
      /// Not virtual, so derived stubs cannot override it; it can only be hidden with new.
      /// </summary>
      public void RefreshPorts()
      {
         throw new NotImplementedException();
      }
   }
}
