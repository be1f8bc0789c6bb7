/*
 * Collects the flags and change lists that an update of a model object produces, and lets several
 * such results be folded into one. A new instance starts with every flag false, every list and the
 * net dictionary null, and both device numbers at -1. The setters, DeviceNrChanged and Merge fill
 * it in. Merge ORs the flags, takes over the device numbers and unions the collections, keyed by
 * Index and TableName or by plain value. Equality compares the flags, the OldPosition coordinates
 * and the NewStatusString of StatusBeforeUpdate, and the == and != operators route through Equals.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects

{
    /// <summary>
    /// Classes representing update results.
    /// classes that are part of a fmsc models are able to generate an updateResult object.
    /// This update result object represents all changes that have been made in the objects model - one annotation is a graphical\
    /// descriptive representation - that will be used by the fmsc program pane.
    /// </summary>
    public class UpdateResult : IUpdateResult
    {
        /// <summary>
        /// Position and cell flags; Merge ORs each one, so once true it stays true in a merged
        /// result.
        /// </summary>
        private bool _CallPositionChanged = false;
        private bool _CellChanged = false;
        private bool _PositionChanged = false;
        /// <summary>
        /// Recorded by the caller and never merged; Equals compares only its X and Y.
        /// </summary>
        private GridPoint _OldPosition;

        /// <summary>
        /// Event flags, merged by OR like the other booleans.
        /// </summary>
        private bool _FireEvent_CombinationsChanged = false;
        private bool _FireEvent_CombinationInputListChanged = false;
        private bool _FireEvent_CombinationOutputListChanged = false;

        /// <summary>
        /// Null until assigned or adopted by Merge; Merge then appends entries whose Index and
        /// TableName it has not seen yet.
        /// </summary>
        private List<iDataItem> _NewDataItems = null;
        private bool _NewItemAdded = false;
        private bool _RowDeleted = false;
        private bool _TexRenderingRequired = false;
        private bool _ConnectedChanged = false;
        private bool _InvertChanged = false;
        private bool _StatusChanged = false;
        /// <summary>
        /// Never merged; Equals looks at it only through NewStatusString.
        /// </summary>
        private iStatus _StatusBeforeUpdate;
        private bool _RepaintNeeded = false;
        private bool _SizeChanged = false;
        private bool _NameChanged = false;
        private bool _EnabledChanged = false;
        private bool _DeviceNumberChanged = false;
        /// <summary>
        /// Both stay -1 until DeviceNrChanged or Merge records a change, so -1 means "no change
        /// recorded".
        /// </summary>
        private int _OldDeviceNr = -1;
        private int _NewDeviceNr = -1;
        /// <summary>
        /// These collections stay null until set or taken over in Merge, and Merge treats null as
        /// "nothing to add".
        /// </summary>
        private List<IPassiveCombinationInput> _AddedOrRemovedPassiveCombinationInputs = null;
        private List<IPassiveCombinationOutput> _AddedOrRemovedPassiveCombinationOutputs = null;
        private List<int> _NewRouteRequests = null;
        /// <summary>
        /// Keyed by net id; when two values for one key are merged, false wins over true.
        /// </summary>
        private Dictionary<int, bool> _NetsToValidate = null;


        /// <summary>
        /// Backs the ProjektDataItemsToUpdate property.
        /// </summary>
        private List<iDataItem> _ProjektDataItemToUpdate = null;


        public UpdateResult()
        {

        }

        /// <summary>
        /// Records one device-number change and sets the flag that Merge checks before it accepts
        /// another one.
        /// </summary>
        public void DeviceNrChanged(int oldNr, int newNr)
        {
            _OldDeviceNr = oldNr;
            _NewDeviceNr = newNr;
            _DeviceNumberChanged = true;
        }

        /// <summary>
        /// Folds another result into this one in place. Flags are ORed, device numbers are taken
        /// over, and each collection is either adopted when this side has none or extended with the
        /// entries it lacks. OldPosition and StatusBeforeUpdate keep this instance's values.
        /// </summary>
        public void Merge(IUpdateResult result)
        {
            //was DeviceNumberchanged??? this is really chained to a specific modul - althought in a different way
            //as ProjektDataItemsToUpdate
            if (DeviceNumberChanged && result.DeviceNumberChanged)
            {
                // Only one device-number change can be carried; if both sides have one, merging
                // throws rather than picking either pair.
                throw new NotImplementedException("More than one deviceNr change");
            }
            // The numbers are taken over only when the incoming result has a change, so merging an
            // unchanged result keeps this side's numbers or the -1 defaults.
            if (result.DeviceNumberChanged)
            {
                _DeviceNumberChanged = true;
                _OldDeviceNr = result.OldDeviceNr;
                _NewDeviceNr = result.NewDeviceNr;
            }

            // OR keeps any flag that either side set: false |= true gives true, and true |= false
            // stays true.
            _TexRenderingRequired |= result.TexRenderingRequired;
            _ConnectedChanged |= result.ConnectedChanged;
            _InvertChanged |= result.InvertChanged;
            _SizeChanged |= result.SizeChanged;
            _PositionChanged |= result.PositionChanged;
            _RowDeleted |= result.RowDeleted;
            _StatusChanged |= result.StatusChanged;
            _RepaintNeeded |= result.RepaintNeeded;
            _CallPositionChanged |= result.CallPositionChanged;
            _CellChanged |= result.CellChanged;

            FireEvent_CombinationsChanged |= result.FireEvent_CombinationsChanged;
            _FireEvent_CombinationInputListChanged |= result.FireEvent_CombinationInputListChanged;
            _FireEvent_CombinationOutputListChanged |= result.FireEvent_CombinationOutputListChanged;
            _NewItemAdded |= result.NewItemAdded;
            _NameChanged |= result.NameChanged;
            _EnabledChanged |= result.EnabledChanged;
            // If only the incoming side has a list, that list becomes this side's list. If both
            // have one, incoming entries are appended unless an entry with the same Index and
            // TableName is already present, so the first entry seen for a key is the one that
            // remains.
            if (result.AddedOrRemovedDeletedPassiveCombinationInputs != null && AddedOrRemovedDeletedPassiveCombinationInputs == null)
            {
                AddedOrRemovedDeletedPassiveCombinationInputs = result.AddedOrRemovedDeletedPassiveCombinationInputs;
            }
            else if (result.AddedOrRemovedDeletedPassiveCombinationInputs != null)
            {
                foreach (IPassiveCombinationInput deletedProjectCombinationInput in result.AddedOrRemovedDeletedPassiveCombinationInputs)
                {
                    // Linear search per incoming entry, so merging n entries into m costs up to
                    // n·m comparisons.
                    IPassiveCombinationInput combinationInput = AddedOrRemovedDeletedPassiveCombinationInputs.Find(combinationInput1 => combinationInput1.Index == deletedProjectCombinationInput.Index && combinationInput1.TableName == deletedProjectCombinationInput.TableName);
                    if (combinationInput == null)
                    {
                        AddedOrRemovedDeletedPassiveCombinationInputs.Add(deletedProjectCombinationInput);
                    }
                }
            }

            // Same adopt-or-append rule as for the inputs, matched on Index and TableName.
            if (result.AddedOrRemovedPassiveCombinationOutputs != null && AddedOrRemovedPassiveCombinationOutputs == null)
            {
                AddedOrRemovedPassiveCombinationOutputs = result.AddedOrRemovedPassiveCombinationOutputs;
            }
            else if (result.AddedOrRemovedPassiveCombinationOutputs != null)
            {
                foreach (IPassiveCombinationOutput deletedProjectCombinationOutput in result.AddedOrRemovedPassiveCombinationOutputs)
                {
                    IPassiveCombinationOutput deletedCombinationOutput = AddedOrRemovedPassiveCombinationOutputs.Find(combinationOutput1 => combinationOutput1.Index == deletedProjectCombinationOutput.Index && combinationOutput1.TableName == deletedProjectCombinationOutput.TableName);
                    if (deletedCombinationOutput == null)
                    {
                        AddedOrRemovedPassiveCombinationOutputs.Add(deletedProjectCombinationOutput);
                    }
                }
            }

            // Missing keys are added with their value, and an existing key changes only when the
            // incoming value is false. For example, this {7:true} merged with {7:false, 9:true}
            // gives {7:false, 9:true}, while an incoming {7:true} leaves an existing 7:false as it
            // is.
            if (result.NetsToValidate != null && NetsToValidate == null)
            {
                NetsToValidate = result.NetsToValidate;
            }
            else if (result.NetsToValidate != null)
            {
                foreach (KeyValuePair<int, bool> pair in result.NetsToValidate)
                {
                    if (!NetsToValidate.ContainsKey(pair.Key))
                    {
                        NetsToValidate.Add(pair.Key, pair.Value);
                    }
                    else if (!pair.Value)
                    {
                        NetsToValidate[pair.Key] = false;
                    }
                }
            }

            // Route requests are plain ids, deduplicated by value, so the order of first
            // appearance is kept.
            if (result.NewRouteRequests != null && NewRouteRequests == null)
            {
                NewRouteRequests = result.NewRouteRequests;
            }
            else if (result.NewRouteRequests != null)
            {
                foreach (int uid in result.NewRouteRequests)
                {
                    if (!NewRouteRequests.Contains(uid))
                    {
                        NewRouteRequests.Add(uid);
                    }
                }
            }

            // Same adopt-or-append rule, matched on Index and TableName.
            if (result.NewDataItems != null && NewDataItems == null)
            {
                NewDataItems = result.NewDataItems;
            }
            else if (result.NewDataItems != null)
            {
                foreach (iDataItem item in result.NewDataItems)
                {
                    iDataItem dataItem = NewDataItems.Find(dataItem1 => dataItem1.Index == item.Index && dataItem1.TableName == item.TableName);
                    if (dataItem == null)
                    {
                        NewDataItems.Add(item);
                    }
                }
            }


            // Unlike the other lists, a matching item is not skipped here; its attributes are
            // patched instead.
            if (result.ProjektDataItemsToUpdate != null && ProjektDataItemsToUpdate == null)
            {
                ProjektDataItemsToUpdate = result.ProjektDataItemsToUpdate;
            }
            else if (result.ProjektDataItemsToUpdate != null)
            {
                foreach (iDataItem projektDataItem in result.ProjektDataItemsToUpdate)
                {
                    iDataItem dataItem = ProjektDataItemsToUpdate.Find(dataItem1 => dataItem1.Index == projektDataItem.Index && dataItem1.TableName == projektDataItem.TableName);
                    if (dataItem != null)
                    {
                        // Copies each changed attribute by position into the existing item, so
                        // that item needs at least as many Items as the incoming one. For example,
                        // if the incoming Items[1] is changed and Items[0] is not, only Items[1]
                        // is replaced and Items[0] keeps this side's value.
                        for (int attr = 0; attr < projektDataItem.Items.Count; attr++)
                        {
                            if (projektDataItem.Items[attr].IsChanged)
                            {
                                dataItem.Items[attr] = projektDataItem.Items[attr];
                            }
                        }

                    }
                    else
                    {
                        // No item with this Index and TableName yet, so the incoming item is added
                        // as a whole.
                        ProjektDataItemsToUpdate.Add(projektDataItem);
                    }

                }
            }

        }


        public bool CallPositionChanged
        {
            set
            {
                _CallPositionChanged = value;
            }
            get
            {
                return _CallPositionChanged;
            }
        }


        public bool CellChanged
        {
            set
            {
                _CellChanged = value;
            }
            get
            {
                return _CellChanged;
            }
        }

        public bool PositionChanged
        {
            set
            {
                _PositionChanged = value;
            }
            get
            {
                return _PositionChanged;
            }
        }
        

        /// <summary>
        /// Set by the caller before merging; Merge leaves it untouched.
        /// </summary>
        public GridPoint OldPosition
        {
            set
            {
                _OldPosition = value;
            }
            get
            {
                return _OldPosition;
            }
        }




        public bool FireEvent_CombinationsChanged
        {

            set
            {
                _FireEvent_CombinationsChanged = value;
            }
            get
            {
                return _FireEvent_CombinationsChanged;
            }
        }




        public bool FireEvent_CombinationInputListChanged
        {

            set
            {
                _FireEvent_CombinationInputListChanged = value;
            }
            get
            {
                return _FireEvent_CombinationInputListChanged;
            }
        }


        public bool FireEvent_CombinationOutputListChanged
        {
            set
            {
                _FireEvent_CombinationOutputListChanged = value;
            }
            get
            {
                return _FireEvent_CombinationOutputListChanged;
            }
        }

        public List<iDataItem> NewDataItems
        {
            get
            {
                return _NewDataItems;
            }
            set
            {
                _NewDataItems = value;
            }
        }

        public bool NewItemAdded
        {
            get
            {
                return _NewItemAdded;
            }
            set
            {
                _NewItemAdded = value;
            }
        }

        public bool RowDeleted
        {
            get
            {
                return _RowDeleted;
            }
            set
            {
                _RowDeleted = value;
            }
        }

        public bool TexRenderingRequired
        {
            get
            {
                return _TexRenderingRequired;
            }
            set
            {
                _TexRenderingRequired = value;
            }
        }

        public bool ConnectedChanged
        {
            get
            {
                return _ConnectedChanged;
            }
            set
            {
                _ConnectedChanged = value;
            }
        }

        public bool InvertChanged
        {
            get
            {
                return _InvertChanged;
            }
            set
            {
                _InvertChanged = value;
            }
        }

        public bool StatusChanged
        {
            get
            {
                return _StatusChanged;
            }
            set
            {
                _StatusChanged = value;
            }
        }

        /// <summary>
        /// Set by the caller; Merge leaves it untouched, and Equals compares it only through
        /// NewStatusString.
        /// </summary>
        public iStatus StatusBeforeUpdate
        {
            get
            {
                return _StatusBeforeUpdate;
            }
            set
            {
                _StatusBeforeUpdate = value;
            }
        }

        public bool RepaintNeeded
        {
            get
            {
                return _RepaintNeeded;
            }
            set
            {
                _RepaintNeeded = value;
            }
        }

        public bool SizeChanged
        {
            get
            {
                return _SizeChanged;
            }
            set
            {
                _SizeChanged = value;
            }
        }

        public bool NameChanged
        {
            get
            {
                return _NameChanged;
            }
            set
            {
                _NameChanged = value;
            }
        }

        public bool EnabledChanged
        {
            get
            {
                return _EnabledChanged;
            }
            set
            {
                _EnabledChanged = value;
            }
        }


        /// <summary>
        /// Read-only; only DeviceNrChanged and Merge set the backing field.
        /// </summary>
        public bool DeviceNumberChanged
        {
            get
            {
                return _DeviceNumberChanged;
            }
        }

        /// <summary>
        /// -1 until a device-number change is recorded.
        /// </summary>
        public int OldDeviceNr
        {
            get
            {
                return _OldDeviceNr;
            }
        }

        public int NewDeviceNr
        {
            get
            {
                return _NewDeviceNr;
            }
        }

 
        /// <summary>
        /// Backs _AddedOrRemovedPassiveCombinationInputs; Merge both reads and replaces the list
        /// through this property.
        /// </summary>
        public List<IPassiveCombinationInput> AddedOrRemovedDeletedPassiveCombinationInputs
        {
            get
            {
                return _AddedOrRemovedPassiveCombinationInputs;
            }
            set
            {
                _AddedOrRemovedPassiveCombinationInputs = value;
            }
        }

        public List<IPassiveCombinationOutput> AddedOrRemovedPassiveCombinationOutputs
        {
            get
            {
                return _AddedOrRemovedPassiveCombinationOutputs;
            }
            set
            {
                _AddedOrRemovedPassiveCombinationOutputs = value;
            }
        }

        public List<int> NewRouteRequests
        {
            get
            {
                return _NewRouteRequests;
            }
            set
            {
                _NewRouteRequests = value;
            }
        }


        public Dictionary<int, bool> NetsToValidate
        {
            get
            {
                return _NetsToValidate;
            }
            set
            {
                _NetsToValidate = value;
            }
        }

        public List<iDataItem> ProjektDataItemsToUpdate
        {
            get
            {
                return _ProjektDataItemToUpdate;
            }
            set
            {
                _ProjektDataItemToUpdate = value;
            }
        }





#region " operator == und != und Zugehörige Testfälle für operator == "

        /// <summary>
        /// Returns false for null or for any object that is not an UpdateResult. Otherwise it
        /// compares the flag fields, the OldPosition coordinates and StatusBeforeUpdate.
        /// </summary>
        public override bool Equals(object obj)
        {
            UpdateResult tempUpdateResult = null;
            if (obj != null && obj is UpdateResult)
            {
                tempUpdateResult = (UpdateResult)obj;
            }
            else
            {
                return false;
            }

            bool isEqual = true;

            // Each differing flag returns at once, so later checks run only while everything so
            // far matches.
            if (this._CallPositionChanged != tempUpdateResult._CallPositionChanged) return false;
            if (this._CellChanged != tempUpdateResult._CellChanged) return false;
            if (this._ConnectedChanged != tempUpdateResult._ConnectedChanged) return false;
            if (this._EnabledChanged != tempUpdateResult._EnabledChanged) return false;
            if (this._FireEvent_CombinationInputListChanged != tempUpdateResult._FireEvent_CombinationInputListChanged) return false;
            if (this._FireEvent_CombinationOutputListChanged != tempUpdateResult._FireEvent_CombinationOutputListChanged) return false;
            if (this._FireEvent_CombinationsChanged != tempUpdateResult._FireEvent_CombinationsChanged) return false;
            if (this._InvertChanged != tempUpdateResult._InvertChanged) return false;
            if (this._NameChanged != tempUpdateResult._NameChanged) return false;
            if (this._NewItemAdded != tempUpdateResult._NewItemAdded) return false;
            if (this._OldPosition.X != tempUpdateResult._OldPosition.X) return false;
            if (this._OldPosition.Y != tempUpdateResult._OldPosition.Y) return false;
            if (this._PositionChanged != tempUpdateResult._PositionChanged) return false;
            if (this._RepaintNeeded != tempUpdateResult._RepaintNeeded) return false;
            if (this._RowDeleted != tempUpdateResult._RowDeleted) return false;
            if (this._SizeChanged != tempUpdateResult._SizeChanged) return false;
            if (this._StatusChanged != tempUpdateResult._StatusChanged) return false;
            // Two null statuses count as equal and exactly one null counts as unequal; when both
            // exist, only their NewStatusString values are compared.
            if (this._StatusBeforeUpdate == null && tempUpdateResult._StatusBeforeUpdate == null)
            {
                isEqual = true;
            }
            else if ((this._StatusBeforeUpdate == null && tempUpdateResult._StatusBeforeUpdate != null) ||
                     (this._StatusBeforeUpdate != null && tempUpdateResult._StatusBeforeUpdate == null))
            {
                isEqual = false;
            }
            if (this._StatusBeforeUpdate != null && tempUpdateResult._StatusBeforeUpdate != null && this._StatusBeforeUpdate.NewStatusString != tempUpdateResult._StatusBeforeUpdate.NewStatusString) isEqual = false;

            return isEqual;
        }

        /// <summary>
        /// A null left operand equals only a null right operand; otherwise Equals decides, and it
        /// yields false for a null right operand.
        /// </summary>
        public static bool operator ==(UpdateResult result1, UpdateResult result2)
        {
            if (ReferenceEquals(result1, null)) return ReferenceEquals(result2, null);
            return result1.Equals(result2);
        }

        public static bool operator !=(UpdateResult result1, UpdateResult result2)
        {
            return !(result1 == result2);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        /// <summary>
        /// Nested NUnit fixture. Two fresh instances must compare equal, and each later case
        /// changes one property on one side and expects Equals to see the difference.
        /// </summary>
        [TestFixture]
        class Test_UpdateResult
        {
            [Test]
            public void Test_UpdateResult_Vergleichsoperator()
            {
                UpdateResult result1 = new UpdateResult();
                UpdateResult result2 = new UpdateResult();
                Assert.AreEqual(result1, result2, "Es wurde keine Gleichheit festgestellt obwohl die OBjekte gleiche Inhalte haben");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.CellChanged = !result2.CellChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property CellChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.ConnectedChanged = !result2.ConnectedChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property ConnectedChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.FireEvent_CombinationInputListChanged = !result2.FireEvent_CombinationInputListChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property FireEvent_CombinationInputListChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.FireEvent_CombinationOutputListChanged = !result2.FireEvent_CombinationOutputListChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property FireEvent_CombinationOutputListChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.FireEvent_CombinationsChanged = !result2.FireEvent_CombinationsChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property FireEvent_CombinationsChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.InvertChanged = !result2.InvertChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property InvertChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.EnabledChanged = !result2.EnabledChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property ModeChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.NameChanged = !result2.NameChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property NameChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.NewItemAdded = !result2.NewItemAdded;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property NewItemAdded verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                // Both sides get different coordinates so that the X and Y comparison in Equals is
                // exercised.
                result1.OldPosition = new GridPoint(10, 20);
                result2.OldPosition = new GridPoint(30, 40);
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property OldPosition verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.RepaintNeeded = !result2.RepaintNeeded;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property RepaintNeeded verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.RowDeleted = !result2.RowDeleted;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property RowDeleted verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.SizeChanged = !result2.SizeChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property SizeChanged verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                // Both sides get a status, so Equals reaches the NewStatusString comparison. The
                // case passes only if setting Status_Select changes that string.
                result1.StatusBeforeUpdate = new Status();
                result2.StatusBeforeUpdate = new Status();
                result2.StatusBeforeUpdate.Status_Select = true;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property StatusBeforeUpdate verschieden ist. ");

                result1 = new UpdateResult();
                result2 = new UpdateResult();
                result1.StatusChanged = !result2.StatusChanged;
                Assert.AreNotEqual(result1, result2, "Es wurde  Gleichheit festgestellt obwohl die Property StatusChanged verschieden ist. ");
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

        } //class

        #endregion /region " operator == und != und Zugehörige Testfälle für operator == "


    }

}
