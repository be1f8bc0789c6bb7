/*
 * Provides a hand-written IPassiveCombination test double that supports only a handful of members.
 * Name, CallPosition, TableName and Index are plain auto-properties. Ports returns the public
 * _Ports list, which a test can fill directly. Every other member throws NotImplementedException,
 * so any test using this stub must stay within those members.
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
   public class PassiveCombinationStubTemplate : IPassiveCombination
   {
      #region event
      /// <summary>
      /// Handlers are only added and removed; nothing in this class raises the event.
      /// </summary>
      private Action<object> evntStatusChanged;

      public event Action<object> EventStatusChanged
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



      public string Name
      {
         get;
         set;
      }
      public int CallPosition
      {
         get;
         set;
      }

      /// <summary>
      /// Returns the live _Ports list instead of a copy, so additions made by a caller are visible
      /// to the next reader.
      /// </summary>
      public List<iPassivePort> Ports
      {
         get
         {
            return _Ports;
         }
      }

      /// <summary>
      /// Unlike Ports, reading Texts throws, so code that walks texts cannot run against this stub.
      /// </summary>
      public List<Cyvofen.Core.Interfaces.iPassiveText> Texts
      {
         get { throw new NotImplementedException(); }
      }

      public string Id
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

      public Core.Interfaces.iStatus Status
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

      public void handler_StatusItem_StatusChanged(object sender)
      {
         throw new NotImplementedException();
      }

      /// <summary>
      /// All four update hooks throw, so this stub cannot take part in a project update cycle.
      /// </summary>
      public IUpdateResult UpdateHelperPre_All()
      {
         throw new NotImplementedException();
      }

      public IUpdateResult UpdateHelperPre_This()
      {
         throw new NotImplementedException();
      }

      public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
      {
         throw new NotImplementedException();
      }

      public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
      {
         throw new NotImplementedException();
      }

      public void GetHelper()
      {
         throw new NotImplementedException();
      }

      public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

      public bool AutoUpdate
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

      public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> Items
      {
         get { throw new NotImplementedException(); }
      }
      
      /// <summary>
      /// Stored without checks, so a test can set any table name and index that binding lookups
      /// compare against.
      /// </summary>
      public string TableName
      {
         get;
         set;
      }
      public int Index
      {
         get;
         set;
      }
      public bool ToDelete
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
   

      public bool Equals(iDataItem Item)
      {
         throw new NotImplementedException();
      }

      public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
      {
         throw new NotImplementedException();
      }

      public IBaseIdObject GetBase()
      {
         throw new NotImplementedException();
      }

      #region member
      /// <summary>
      /// Public and pre-created empty, so Ports never returns null and tests can add ports without
      /// any setup.
      /// </summary>
      public List<Cyvofen.Core.Interfaces.iPassivePort> _Ports = new List<iPassivePort>();
      #endregion

      public void RefreshPorts()
      {
         throw new NotImplementedException();
      }
   }
}
