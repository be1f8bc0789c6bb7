/*
 * Builds an encoder/counter settings object from one SQLite row and works out the allowed ranges
 * for its resolution and speed values from the owning device's initial values. The constructor
 * reads the row's columns and turns the port id into a device id. It looks that device up in the
 * project, scans its init values for four port-specific entries, and then sets Min and Max by mode
 * and movement type. Enum columns are wrapped in VerifyEnumItem, which converts the raw value each
 * time it is read, and all values are exposed through read-only properties.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Windows.Controls;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Each instance holds one row of the DeviceInitDataEncoderCounter table, and its range limits
    /// are computed once, in the constructor; no other member of this class sets them.
    /// </summary>
    public class VerificationEncoderCounter : iEncoderCounter
    {
        /// <summary>
        /// Column values are fetched from the reader by these names, so each name must match a
        /// column in the query result or the reader's indexer throws.
        /// </summary>
        public static readonly string Table_Name = "DeviceInitDataEncoderCounter";

        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";
        public static readonly string Col_Name_Id = "ID";
        public static readonly string Col_Name_Mode = "MODE";
        public static readonly string Col_Name_COUNTING_DIRECTION = "COUNTING_DIRECTION";
        public static readonly string Col_Name_MOVEMENT_TYPE = "MOVEMENT_TYPE";
        public static readonly string Col_Name_RESOLUTION = "RESOLUTION";
        public static readonly string Col_Name_STANDSTILL_SPEED = "STANDSTILL_SPEED";
        public static readonly string Col_Name_MAXIMUM_SPEED = "MAXIMUM_SPEED";

        private string _Id;
        private eEC_Mode _Mode;
        private ITwoWayBindingEnumItem<eEC_CountingDirection> _CountingDirection;
        private ITwoWayBindingEnumItem<eEC_MovementType> _MovementType;
        private ITwoWayBindingMinMaxItem _Resolution;
        private ITwoWayBindingMinMaxItem _StandStillSpeed;
        private ITwoWayBindingMinMaxItem _MaximumSpeed;

        /// <summary>
        /// The reader must already be positioned on a row, for example after Read() returned true;
        /// the constructor only reads from it and never advances it.
        /// </summary>
        public VerificationEncoderCounter(SQLiteDataReader reader, IProjectCore prj)
        {
            _Id = Convert.ToString(reader[Col_Name_Id]);
            // Enum.ToObject needs a boxed integral value, such as the Int64 that SQLite returns
            // for an INTEGER column. _Mode is set here because the range logic below reads it
            // through CurrentMode.
            _Mode = (eEC_Mode)Enum.ToObject(typeof(eEC_Mode), reader[Col_Name_Mode]);
            // The raw column values are stored unconverted, so a value that cannot become the enum
            // fails only when Value is read, as MovementType's is below.
            _CountingDirection = new VerifyEnumItem<eEC_CountingDirection>(reader[Col_Name_COUNTING_DIRECTION]);
            _MovementType = new VerifyEnumItem<eEC_MovementType>(reader[Col_Name_MOVEMENT_TYPE]);

            // Min and Max start at 1 and keep that value while the counter is off, or for whatever
            // the branch below leaves unchanged.
            _Resolution = new VerificationMinMax(Convert.ToInt32(reader[Col_Name_RESOLUTION]));
            _Resolution.Min = 1;
            _Resolution.Max = 1;

            _StandStillSpeed = new VerificationMinMax(Convert.ToInt32(reader[Col_Name_STANDSTILL_SPEED]));
            _StandStillSpeed.Min = 1;
            _StandStillSpeed.Max = 1;

            _MaximumSpeed = new VerificationMinMax(Convert.ToInt32(reader[Col_Name_MAXIMUM_SPEED]));
            _MaximumSpeed.Min = 1;
            _MaximumSpeed.Max = 1;

            // The port id is derived from the row id. Its text before the first '-' is taken as
            // the device id, or the whole string if it contains no '-'.
            string basePortId = Tools.CreateBasePortId(_Id);
            string[] s = basePortId.Split("-".ToCharArray());
            // The loop below reads InitValues straight from this result, so the id must name an
            // object that is an IBaseDevice.
            IBaseDevice device = prj.GetCore.BaseObject.ById(s[0]) as IBaseDevice;

            // Each limit stays 0 when the device has no matching init value. The resolution pairs
            // set Resolution's range, and the speed-calculation bases set the MaximumSpeed limit.
            int linResMin = 0;
            int linResMax = 0;
            int linSpeedCounterInit = 0;

            int rotResMin = 0;
            int rotResMax = 0;
            int rotSpeedCounterInit = 0;

            // Entries are matched by the port id plus a fixed suffix; if several entries share an
            // id, the last one in InitValues wins.
            foreach (iBaseInitValue item in device.InitValues)
            {
                if (item.Id == basePortId + "+LinResolution")
                {
                    linResMin = item.MinValue;
                    linResMax = item.MaxValue;
                }

                if (item.Id == basePortId + "+LinSpeedCalcBase")
                {
                    linSpeedCounterInit = item.Default;
                }

                if (item.Id == basePortId + "+RotResolution")
                {
                    rotResMin = item.MinValue;
                    rotResMax = item.MaxValue;
                }

                if (item.Id == basePortId + "+RotSpeedCalcBase")
                {
                    rotSpeedCounterInit = item.Default;
                }
            }

            // Limits are derived for the counter and encoder modes, as the device configuration
            // works them out. While the counter is off all three ranges keep the 1..1 set above.
            if (CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                // A_B mode and the counter divide by 1; the other encoder mode divides by 4. For
                // example, a speed base of 8000 gives a limit four times lower in A_B_0.
                int usage = CurrentMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3 ? 4 : 1;

                // MovementType.Value converts the stored column value at this point. Only Linear
                // and Rotary are handled, and any other value stops construction with
                // NotSupportedException.
                if (_MovementType.Value == eEC_MovementType.Linear)
                {
                    _Resolution.Min = linResMin;
                    _Resolution.Max = linResMax;

                    // For example, a resolution of 10 gives 1000 / 10 = 100, and a speed base of
                    // 5000 then gives 5000 * 100 = 500000, or 125000 in A_B_0. A resolution of 0
                    // makes the quotient infinite, and Convert.ToInt32 then throws
                    // OverflowException.
                    double res_one_rad_sec = (1000d / _Resolution.Value);

                    // Math.Abs keeps the limit non-negative even when the speed base is negative.
                    // Convert.ToInt32 rounds the double to the nearest integer rather than
                    // truncating it.
                    _MaximumSpeed.Max = Convert.ToInt32(Math.Abs(linSpeedCounterInit * res_one_rad_sec/usage));
                }
                else if (_MovementType.Value == eEC_MovementType.Rotary)
                {
                    _Resolution.Min = rotResMin;
                    _Resolution.Max = rotResMax;

                    // This is integer division, truncating at each step: a speed base of 36000
                    // with a resolution of 360 gives 100, or 25 in A_B_0. A resolution of 0 throws
                    // DivideByZeroException.
                    _MaximumSpeed.Max = rotSpeedCounterInit / _Resolution.Value / usage;
                }
                else
                {
                    throw new NotSupportedException(_MovementType.Value.ToString());
                }

                // The standstill limit is the maximum speed value stored in the row, not the
                // MaximumSpeed.Max just computed, and its Min stays 1.
                _StandStillSpeed.Max = _MaximumSpeed.Value;
            }
        }

        #region iEncoderCounter Member

        public string Id
        {
            get { return _Id; }
        }

        public eEC_Mode CurrentMode
        {
            get { return _Mode; }
        }

        public ITwoWayBindingEnumItem<eEC_CountingDirection> CountingDirection
        {
            get { return _CountingDirection; }
        }

        public ITwoWayBindingEnumItem<eEC_MovementType> MovementType
        {
            get { return _MovementType; }
        }

        /// <summary>
        /// Resolution, StandstillSpeed and MaximumSpeed return the same objects the constructor
        /// filled, so their Min and Max show the ranges derived there.
        /// </summary>
        public ITwoWayBindingMinMaxItem Resolution
        {
            get { return _Resolution; }
        }

        public ITwoWayBindingMinMaxItem StandstillSpeed
        {
            get { return _StandStillSpeed; }
        }

        public ITwoWayBindingMinMaxItem MaximumSpeed
        {
            get { return _MaximumSpeed; }
        }


        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            throw new NotImplementedException();
        }

        public void Restore()
        {
            throw new NotImplementedException();
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> TextUidHeader
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> TextUidHeaderExtension
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingString TextName
        {
            get { throw new NotImplementedException(); }
        }

        public bool CounterModeAvailable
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

        public bool Encoder_A_B_ModeAvailable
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

        public bool Encoder_A_B_0_ModeAvailable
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

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<bool> ConfigCounterLinearVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<bool> ConfigCounterRotaryVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<bool> ConfigEncoderLinearVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<bool> ConfigEncoderRotaryVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public event EventHandler_iEncoderCounter_ModeChanged Event_ModeChanged;

        public event EventHandler_iEncoderCounter_HasChanges Event_HasChanges;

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

        #endregion

        #region iDataItem Member

        public IProjectCore Project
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

        public ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        public string TableName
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

        public int Index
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

        #endregion

        #region iBindItem Member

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

        public bool DeleteActivePort
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<eEC_Mode> ModeFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<eEC_MovementType> MovementTypeFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<eEC_CountingDirection> CountingDirectionFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> ResolutionFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> StandstillSpeedFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> MaximumSpeedFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<ComboBoxItem> SelectedMode
        {
            get { throw new NotImplementedException(); }
        }

        public ObservableCollection<ComboBoxItem> AllModes
        {
            get { throw new NotImplementedException(); }
        }

        public IsModeChangeAllowedDependency SetModeChangeDependency
        {
            set { throw new NotImplementedException(); }
        }

        public bool IsAvailable
        {
            get { throw new NotImplementedException(); }
        }
        #endregion
    }
}
