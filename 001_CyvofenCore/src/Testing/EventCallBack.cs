using System;

namespace Cyvofen.Core.Testing
{
    /// <summary>
    /// Description: 
    ///  This class is a helper class for the EventHandler-Unittests.
    /// It has an event-method for a raised event. All Public veriables are helper variables to test the return value.
    /// </summary>
    public class EventCallBack
    {
        /// <summary>
        /// Count increases on every call of either handler; Sender and DeleteStatus keep only the
        /// last call's values.
        /// </summary>
        public int Count;
        public bool IsEventraised;
        public object Sender;
        public bool DeleteStatus;

        public void EventHandler_OnlySender(object sender)
        {
            IsEventraised = true;
            Sender = sender;
            Count++;
        }

        /// <summary>
        /// DeleteStatus is changed only by this handler, never by EventHandler_OnlySender.
        /// </summary>
        public void EventHandler_Deletestatus(object sender,bool deletestatus)
        {
            IsEventraised = true;
            Sender = sender;
            DeleteStatus = deletestatus;
            Count++;
        }

    }
}
