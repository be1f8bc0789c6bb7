/*
 * A hand-written test double for IPassiveCombination, used by the combination app module tests.
 * Ports, TableName, Index and the status-changed event carry real behaviour: Ports hands out the
 * shared _Ports list, and the two properties store whatever a test assigns. Every other member
 * throws NotImplementedException. A test that reaches any of those members through the code under
 * test therefore fails at once, which shows the stub lacks what that code needs.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Build;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_Process_CombinationAppModules
        {
            private partial class PassiveCombinationStub : IPassiveCombination
            {
                /// <summary>
                /// Returns the _Ports list object itself, not a copy, so ports a test adds to it
                /// are exactly what the code under test enumerates. It is the only collection
                /// member here that does not throw.
                /// </summary>
                public List<Core.Interfaces.iPassivePort> Ports
                {
                    get { return _Ports; }
                }
                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }
                public string Id
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                /// <summary>
                /// Plain auto-properties with no checks. They read null and 0 until a test assigns
                /// them.
                /// </summary>
                public string TableName { get; set; }
                public int Index { get; set; }
                /// <summary>
                /// Backing delegate for EventStatusChanged. It is null while no handler is
                /// attached.
                /// </summary>
                private Action<object> uj;
                public event Action<object> EventStatusChanged
                {
                    add
                    {
                        Action<object> initial;
                        Action<object> computed;
                        // Lock-free subscribe. The loop reads uj, combines the new handler into a
                        // fresh delegate and stores it only if uj still holds the value it read.
                        // If another thread swapped uj in between, CompareExchange returns that
                        // other value and the loop retries, so no concurrent subscription is lost.
                        // Combining into a null uj yields just the new handler.
                        do
                        {
                            initial = uj;
                            computed = (Action<object>)System.Delegate.Combine(initial, value);
                        } while (System.Threading.Interlocked.CompareExchange<Action<object>>(ref uj, computed, initial) != initial);
                    }
                    remove
                    {
                        Action<object> initial;
                        Action<object> computed;
                        // Unsubscribe uses the same retry loop. Delegate.Remove leaves the
                        // invocation list unchanged when the handler is not in it, so removing an
                        // unknown handler does nothing.
                        do
                        {
                            initial = uj;
                            computed = (Action<object>)System.Delegate.Remove(initial, value);
                        } while (System.Threading.Interlocked.CompareExchange<Action<object>>(ref uj, computed, initial) != initial);
                    }
                }
                /// <summary>
                /// From here to the end of the class, every member throws NotImplementedException,
                /// as do Texts and Id above.
                /// </summary>
                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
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
                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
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
                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }
            }
        }
    }
}
