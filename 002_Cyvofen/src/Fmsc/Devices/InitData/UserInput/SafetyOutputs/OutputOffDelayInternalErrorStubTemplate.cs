/*
 * Implements IOutputOffDelayInternalError as a plain data holder: four ITwoWayBindingMinMaxItem
 * slots for safety outputs, an Id, and project and binding settings kept in auto-properties, plus
 * an Event_HasChanges event whose handlers are kept in a private delegate field. The
 * auto-properties hold whatever a caller assigns, with no checks, and start out null, 0 or false
 * until set.
 */
using System;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using System.Collections.ObjectModel;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
    public class OutputOffDelayInternalErrorStubTemplate : IOutputOffDelayInternalError
    {
        /// <summary>
        /// Backing list for Event_HasChanges; the explicit add and remove accessors combine and
        /// detach handlers with delegate + and -, and nothing in this class invokes the list.
        /// </summary>
        private EventHandler_OutputOffDelayInternalError_HasChanges _event_HasChanges_eventlist;
        public event EventHandler_OutputOffDelayInternalError_HasChanges Event_HasChanges {
			add { _event_HasChanges_eventlist += value; }
			remove { _event_HasChanges_eventlist -= value; }
		}


		/// <summary>
		/// Liefer eine eindeutige ID für dieses Stub
		/// </summary>
		public string Id{ get; set; }



		/// <summary>
		/// The four output slots are independent auto-properties; each stays null until a caller
		/// assigns it.
		/// </summary>
		public ITwoWayBindingMinMaxItem SafetyOutput1 {
            get;
            set;
        }

        public ITwoWayBindingMinMaxItem SafetyOutput2 {
            get;
            set;
        }

        public ITwoWayBindingMinMaxItem SafetyOutput3 {
            get;
            set;
        }

        public ITwoWayBindingMinMaxItem SafetyOutput4 {
            get;
            set;
        }



        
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

        public IProjectCore Project
        {
            get;
            set;
        }

        public bool AutoUpdate
        {
            get;
            set;
        }

        public ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        public string TableName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Index is a plain stored value, kept apart from BindIndex below.
        /// </summary>
        public int Index
        {
            get;
            set;
        }
        public bool ToDelete
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }


        public bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }


        public event Action<object> Event_BindTableNameChanged;

        public event Action<object> Event_BindIndexChanged;

        /// <summary>
        /// Assigning BindIndex or BindTableName only stores the value; these setters do not raise
        /// Event_BindIndexChanged or Event_BindTableNameChanged declared above.
        /// </summary>
        public int BindIndex
        {
            get;
            set;
        }

        public string BindTableName
        {
            get;
            set;
        }


        public TwoWayBindingValue<bool> IsEditAllowed
        {
            get { throw new NotImplementedException(); }
        }


        public ITwoWayBindingMinMaxItem this[int input]
        {
            get { throw new NotImplementedException(); }
        }
    }
}
