/*
 * Declares private delegate types inside Generate_AppModuleCalls whose signatures describe
 * per-module and per-port checks, data determination, processing and generation steps over a
 * project, a port, a shared byte list and a BuildErrorList. It also declares minimal test stubs
 * for connector and port checks. In ActiveConnectorStub only TableName and Index store values, and
 * every other property and method throws NotImplementedException. A test using it can therefore
 * only rely on those two members, or on Id, Index and TableName of ActivePortStub.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Cyvofen.Core.Interfaces;
using System.Collections.ObjectModel;
using System.Xml.Schema;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core;

namespace Cyvofen.CyraBex.Builder
{
    /// <summary>
    /// Determines the occupation of up to 28 double byte tables  for incoming
    /// and outgoing appliction calls 
    /// and verifies the actual settings
    /// </summary>
    public partial class Generate_AppModuleCalls  
    {

        /// <summary>
        /// Returns void, so an implementation can report findings only by adding to the passed
        /// BuildErrorList or by throwing.
        /// </summary>
        private delegate void CheckData(IProjectCore project,IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe);
        /// <summary>
        /// Same contract as CheckData but without a base app module, for checks that depend only on
        /// the port.
        /// </summary>
        private delegate void CheckDataPort(IProjectCore project,  iActivePort port, BuildErrorList buildErrorListe);
        /// <summary>
        /// Unlike the check delegates, this one yields a result: an IHandoverData array for the
        /// given module and port, with problems still going into the error list.
        /// </summary>
        private delegate IHandoverData[] DetermineData(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe);
        /// <summary>
        /// The byte list is a reference type, so whatever an implementation adds to bindata is
        /// visible to the caller and to later steps sharing the same list.
        /// </summary>
        private delegate void Process_AppModuleDelegate(IProjectCore project,iActivePort activePort, AppModuleCallList appModuleCallList, List<byte> bindata, BuildErrorList buildErrorList);
        /// <summary>
        /// Takes the same kinds of arguments as Process_AppModuleDelegate but in a different order
        /// and without a port, so a method must match this exact parameter order to be assigned.
        /// </summary>
        private delegate void generateDelegate(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModuleCallList);
        /// <summary>
        /// Has no BuildErrorList parameter, so a mapping method of this shape cannot report build
        /// errors through its arguments.
        /// </summary>
        private delegate void setCombinationMappingDelegate(
                IMainCore MainProject,
                ICombinationCore CombinationProject,
                iActivePort combinationPort);











        //----------------------------------------------------
        #region interne UnitTests Test_fillbinData
        private partial class Test_checkConnectors
        {


            /// <summary>
            /// minimale Test-Class implementiert iActiveConnector, iHasActiveTexts
            /// und hasConnector 
            /// </summary>
            private partial class ActiveConnectorStub : iActiveConnector, iHasActiveTexts
            {
                /// <summary>
                /// These events exist only to satisfy the implemented interfaces, and nothing in
                /// the stub raises them.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// Both accessors throw, so any test passing this stub must not read or assign the
                /// binding members.
                /// </summary>
                public int BindIndex
                {
                    get{throw new NotImplementedException ();}
                    set{throw new NotImplementedException ();}
                }    

                public string BindTableName
                {
                    get{throw new NotImplementedException ();}
                    set{throw new NotImplementedException ();}
                }    

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get {throw new NotImplementedException ();}
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                   throw new NotImplementedException ();
                }

                public IUpdateResult UpdateHelperPre_All()
                {
                   throw new NotImplementedException ();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                   throw new NotImplementedException ();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                   throw new NotImplementedException ();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                   throw new NotImplementedException ();
                }

                public void GetHelper()
                {
                   throw new NotImplementedException ();
                }

                public IProjectCore Project
                {
                    get{throw new NotImplementedException ();}
                    set{throw new NotImplementedException ();}
                }

                public bool AutoUpdate
                {
                    get{throw new NotImplementedException ();}
                    set{throw new NotImplementedException ();}
                }

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// One of the two members of the stub that hold data, with the defaults null and 0
                /// until a test assigns them.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

                public bool ToDelete
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public bool Equals(iDataItem Item)
                {
                   throw new NotImplementedException ();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                   throw new NotImplementedException ();
                }

                public bool ReRouteAtMove
                {
                   get{throw new NotImplementedException ();}
                   set{throw new NotImplementedException ();}
                }

                /// <summary>
                /// Virtual, so a derived stub can return a real value instead of the throwing
                /// getter.
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    get{throw new NotImplementedException ();}
                }

                public bool IsFlag
                {
                   get{throw new NotImplementedException ();}
                }
            }

            /// <summary>
            /// minimale Testclass für checkConnectors (Generate_AppModulCall) 
            /// </summary>
            class ActivePortStub : ActivePortStubTemplate
            {
                /// <summary>
                /// These overrides turn the template's members into plain auto-properties, so a
                /// test sets Id, Index and TableName directly.
                /// </summary>
                public override string Id { get; set; }

                public override int Index { get; set; }

                public override string TableName { get; set; }
            }
        }
        #endregion
    }


}
