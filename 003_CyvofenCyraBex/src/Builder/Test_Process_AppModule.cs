/*
 * Supplies fake objects for the Test_Process_AppModule tests of Generate_AppModuleCalls: an app
 * module whose CRC comes from Test_Crc, a port type with nothing of its own, an active port, a
 * call-record class and three handover-data value holders. SortPosition and nearly every active
 * port member throw NotImplementedException, so a test whose code path reaches one of them ends in
 * that exception rather than seeing a default value. The members that do hold data (Crc, Id,
 * TableName, Index and the handover values) have no logic, so what a test writes in is exactly
 * what the code under test reads back. The handover classes take their values through
 * constructors; the memory and timer variants keep private setters, so their contents stay as
 * constructed.
 */
using System;
using System.Collections.Generic;
using Cyvofen.CyraBex.Builder;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_Process_AppModule
        {
            partial class BaseAppModuleStub : IBaseAppModule
            {
                #region IBaseAppModule Members

                /// <summary>
                /// Reading SortPosition throws NotImplementedException, so a test whose code path
                /// asks this module for its position ends in that exception.
                /// </summary>
                public int SortPosition
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iBaseIcon Members

                public byte[] Crc
                {
                    // Crc yields whatever Test_Crc holds at the moment of each read, so a test
                    // decides the CRC the code under test sees by setting Test_Crc before the
                    // call.
                    get { return Test_Crc; }
                }

                #endregion
            }
            /// <summary>
            /// Inherits every member from BasePortStubTemplate unchanged and adds none of its own.
            /// </summary>
            class BasePortStub : BasePortStubTemplate
            {

            }
            /// <summary>
            /// Only Id, TableName and Index store values and the events accept handlers; every
            /// other property and method of this port throws NotImplementedException.
            /// </summary>
            class ActivePortStub : iActivePort
            {
                #region iActivePort Members

                /// <summary>
                /// Owner throws, so this port can't be used where the code under test walks from an
                /// active port to its passive owner; the combination tests use their own active
                /// port with a stored owner for that.
                /// </summary>
                public iPassivePort Owner
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iActivePortShared Members

                /// <summary>
                /// Both accessors throw, so ReRouteAtMove can be neither read nor assigned on this
                /// port.
                /// </summary>
                public bool ReRouteAtMove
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

                #endregion

                #region iHasImage Members

                /// <summary>
                /// NeedsImageRebuild throws on read and write alike, as does Image further down.
                /// </summary>
                public bool NeedsImageRebuild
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

                #endregion

                #region iBaseSize Members

                /// <summary>
                /// The four Bounds_ properties and their four handler_ methods all throw on any
                /// read, write or call.
                /// </summary>
                public int Bounds_Height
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

                #endregion

                #region iHasActiveConnectors Members

                /// <summary>
                /// ActiveConnectors throws instead of returning an empty list, so even a loop over
                /// the connectors fails on this port.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iHasImage Members

                public void handler_ActivePort_BoundsHeightChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iBaseSize Members

                public int Bounds_Width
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

                public void handler_ActivePort_BoundsWidthChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iBasePosition Members

                public int Bounds_X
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

                public void handler_ActivePort_BoundsXChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Y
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

                public void handler_ActivePort_BoundsYChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iHasStartCondition Members

                /// <summary>
                /// RequirementsCompleted and its changed handler both throw.
                /// </summary>
                public bool RequirementsCompleted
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

                #endregion

                #region iBaseIdObject Members

                /// <summary>
                /// Id is a plain auto-property: it starts as null and keeps whatever string a test
                /// assigns, one of the few members here usable without an exception.
                /// </summary>
                public string Id { get; set; }

                #endregion

                #region iHasStartCondition Members

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iHasActiveTexts Members

                /// <summary>
                /// ActiveTexts throws the same way as ActiveConnectors, so code that enumerates
                /// texts can't run on this port.
                /// </summary>
                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iImageItem Members

                public System.Windows.Media.Imaging.WriteableBitmap Image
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

                #endregion

                #region iSizeItem Members

                /// <summary>
                /// Height, Width, X, Y and Position all throw on read and write.
                /// </summary>
                public int Height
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

                public int Width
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

                #endregion

                #region iPositionItem Members

                public int X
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

                public int Y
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

                public Core.Graphic.GridPoint Position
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

                #endregion

                #region iBindItem Members

                /// <summary>
                /// Adding or removing handlers on these events works, unlike the properties around
                /// them, which throw.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// BindIndex and BindTableName throw on both accessors.
                /// </summary>
                public int BindIndex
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

                public string BindTableName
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

                #endregion

                #region iStatusItem Members

                public event Action<object> EventStatusChanged;

                /// <summary>
                /// Status throws on read and has no setter.
                /// </summary>
                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iUpdateable Members

                /// <summary>
                /// The four update helpers and GetHelper all throw, so code that calls any of them
                /// on this port ends in NotImplementedException.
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

                #endregion

                #region iUpdateable Members

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iDataItem Members

                /// <summary>
                /// Project, AutoUpdate, Items and ToDelete throw on every access.
                /// </summary>
                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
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
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// TableName and Index are auto-properties starting at null and 0; together with Id
                /// they are the only properties on this port with working setters.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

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

                /// <summary>
                /// Equals throws instead of comparing, so any comparison of data items through this
                /// overload fails for this port.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iHasAppConfig Members

                /// <summary>
                /// IsCombination and every other app-config member below throw on every read and
                /// write.
                /// </summary>
                public bool IsCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ChangeOnlyOwnStatus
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

                public bool DebugActive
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

                public bool AppConfigCompleted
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

                public iBaseImage OverlayAppConfig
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

                #endregion
            }
            /// <summary>
            /// Bundles a counter with a project, an app module and an active port in one mutable
            /// object; nothing in the class checks or links the four values.
            /// </summary>
            class determineCall
            {
                /// <summary>
                /// count is a public field starting at 0, so it can be incremented in place with
                /// count++.
                /// </summary>
                public int count;
                public Core.Interfaces.ProjectInterfaces.IProjectCore project { get; set; }
                public IBaseAppModule baseAppModule { get; set; }
                public iActivePort port { get; set; }
            }
            /// <summary>
            /// Holds a constant handover value; the constructor takes no direction, and Direction
            /// always reports DataDirection.Read.
            /// </summary>
            class HandoverDataConstantStub : IHandoverDataConstant
            {
                /// <summary>
                /// Stores both arguments without checks: a negative Address or any uint value is
                /// kept as given, and both keep public setters so a test can change them
                /// afterwards.
                /// </summary>
                public HandoverDataConstantStub(int Address, uint ValueRaw)
                {
                    this.Address = Address;
                    this.ValueRaw = ValueRaw;
                }
                #region IHandoverDataConstant Members

                public int Address { get; set; }

                #endregion

                #region IHandoverData Members

                public DataDirection Direction
                {
                    // Computed on each read and without a setter, so a constant can't be made to
                    // report any direction but Read.
                    get { return DataDirection.Read; }
                }

                public uint ValueRaw { get; set; }

                #endregion
            }
            /// <summary>
            /// Holds a memory handover entry: an address, a memory value and a direction chosen by
            /// the caller.
            /// </summary>
            class HandoverDataMemoryStub : IHandoverDataMemory
            {
                /// <summary>
                /// Stores the three arguments without checks; the private setters leave the values
                /// fixed, since no other code in the class assigns them.
                /// </summary>
                public HandoverDataMemoryStub(int Address, uint Memory, DataDirection Direction)
                {
                    this.Address = Address;
                    this.Memory = Memory;
                    this.Direction = Direction;
                }

                #region IHandoverDataMemory Members

                public uint Memory { get; private set; }

                #endregion

                #region IHandoverData Members

                public int Address { get; private set; }

                #endregion

                #region IHandoverData Members

                /// <summary>
                /// Unlike the constant variant, Direction comes from the constructor, so this class
                /// can carry any DataDirection value, Read included.
                /// </summary>
                public DataDirection Direction { get; private set; }

                #endregion
            }
            /// <summary>
            /// Mirrors the memory variant with Timer in place of Memory: same argument order of
            /// address, value and direction, and the same set-once properties.
            /// </summary>
            class HandoverDataTimerStub : IHandoverDataTimer
            {
                public HandoverDataTimerStub(int Address, uint Timer, DataDirection Direction)
                {
                    this.Address = Address;
                    this.Timer = Timer;
                    this.Direction = Direction;
                }

                public uint Timer { get; private set; }

                public int Address { get; private set; }

                public DataDirection Direction { get; private set; }
            }
        }
    }
}
