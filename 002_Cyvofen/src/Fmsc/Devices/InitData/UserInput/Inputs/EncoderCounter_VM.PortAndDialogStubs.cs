/*
 * Supplies test doubles nested inside the private test class of EncoderCounter_VM.
 * EncPassivePortStubTemplate stands in for a passive port. It keeps its identity and scaling data
 * (Id, Name, Unit, Factor), plus Owner, Enable and Project, in plain auto-properties, answers
 * update-helper calls with new UpdateResult objects, and throws NotImplementedException from most
 * other members. dialogStub replaces the dialog service's message box: it shows nothing, stores
 * the text, caption, button and icon it receives, and returns a result the test set beforehand. A
 * test therefore sets Test_Result, runs the code under test, then reads the recorded fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.MVVM;
using Cyvofen.Core;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
	public partial class EncoderCounter_VM
        : iEncoderCounter, iDataItem, iBindItem
	{
        private delegate void voidSenderDelegate(object sender);

        #region unit tests
        private partial class Test_EncoderCounter
        {
	        #region Stubs
            /// <summary>
            /// Port double whose only working members are the auto-properties and the update
            /// helpers, so a test can drive it as a port without a project or status machinery
            /// behind it.
            /// </summary>
            public class EncPassivePortStubTemplate : iPassivePort, iBindItem, iStatusItem, iDataItem
            {
                /// <summary>
                /// Only Id is set here; Name, Unit, Owner and Project start as null, Factor as 0
                /// and Enable as false until the test assigns them.
                /// </summary>
                public EncPassivePortStubTemplate(string id)
                {
                    Id = id;
                }

                public iId_Item Owner { get; set; }

                #region iText
                /// <summary>
                /// Any read of Texts or call to FindText fails at once with NotImplementedException
                /// instead of returning an empty or default value.
                /// </summary>
                public List<iPassiveText> Texts { get { throw new NotImplementedException(); } }
                public iPassiveText FindText(string id)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iActivePort

                /// <summary>
                /// Returns null rather than an empty list, so code that iterates ActivePorts on
                /// this stub without a null check throws NullReferenceException.
                /// </summary>
                public List<iActivePort> ActivePorts { get { return null; } }

                #endregion
                public bool Enable { get; set; }
                #region iEnablePasstItem stubs
                public bool IsMultipleActiveAllowed { get { throw new NotImplementedException(); } }
                #endregion

                #region iId_unit stubs
                public string Name { get; set; }
                public string NameExtension { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public string Unit { get; set; }
                public double Factor { get; set; }
                public string BaseObjectId { get { throw new NotImplementedException(); } }
                public string Id { get; set; }
                #endregion

                #region iStatus_Item stubs
                public event Action<object> EventStatusChanged;
                public iStatus Status { get { throw new NotImplementedException(); } }
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }
                #endregion

                #region IUpdateHelper stubs
                /// <summary>
                /// Each pre and post stage gets its own new UpdateResult and leaves the stub
                /// unchanged, so an update pass over the stub completes with default results.
                /// </summary>
                public IUpdateResult UpdateHelperPre_All() { return new UpdateResult(); }
                public IUpdateResult UpdateHelperPre_This() { return new UpdateResult(); }
                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { return new UpdateResult(); }
                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { return new UpdateResult(); }
                public void GetHelper()
                {
                    throw new NotImplementedException();
                }
                public IProjectCore Project { get; set; }
                #endregion

                #region iDataItem stubs
                /// <summary>
                /// Every iDataItem member here throws, so the stub cannot take part in table
                /// binding or value-change handling.
                /// </summary>
                public bool AutoUpdate { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get { throw new NotImplementedException(); } }
                public string TableName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public int Index { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public bool ToDelete { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }
                #endregion

                #region iBindItem_Simpel
                public event Action<object> Event_BindTableNameChanged;
                public event Action<object> Event_BindIndexChanged;
                public int BindIndex { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                public string BindTableName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
                #endregion
                public bool ChangeOnlyOwnStatus { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
            }

            /// <summary>
            /// Inherits every dialog member from DialogServiceStubTemplateEmpty and changes only
            /// ShowMessageBox.
            /// </summary>
            public class dialogStub :
                DialogServiceStubTemplateEmpty
            {
                /// <summary>
                /// These four fields hold the arguments of the latest ShowMessageBox call; each
                /// call overwrites all of them, so earlier calls are not kept.
                /// </summary>
                public string Test_messageBoxText;
                public string Test_caption;
                public MessageBoxButton Test_button;
                public MessageBoxImage Test_icon;

                /// <summary>
                /// Answer given to every message box; if a test never sets it, it stays
                /// MessageBoxResult.None, the enum's default.
                /// </summary>
                public MessageBoxResult Test_Result;

                /// <summary>
                /// Records the arguments first and then returns Test_Result, so the code under test
                /// takes the branch the test chose, for example Yes or No.
                /// </summary>
                public override MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
                {
                    Test_messageBoxText = messageBoxText;
                    Test_caption = caption;
                    Test_button = button;
                    Test_icon = icon;

                    return Test_Result;
                }
            }
            #endregion
        }
	    #endregion
    }
}
