using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    /// <summary>
    /// UserControl welches einen dezimalen AppConfig Wert (IConfigDezimal) darstellt; der Wert wird
    /// als Text eingegeben und nur innerhalb von Min und Max ins Projekt geschrieben.
    /// </summary>
    public partial class ConfigControlDecimal : UserControl, IAppConfigViewElement, INotifyPropertyChanged
    {
        /// <summary>
        /// Die Texte im Messages-File haben die Id des Config-Elements + diese Endungen
        /// </summary>
        public static readonly string IdExtension_header = "-Header";
        public static readonly string IdExtension_description = "-Description";

        private string _HeaderText;
        private string _DescriptionText;
        private string _TextValue;
        private IProjectCore _Project;
        private iActivePort _OwnerPort;
        private IConfigDezimal _BaseConfigDezimal;
        private IAppConfigItem _AppConfigItem;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// UserControl für einen dezimalen AppConfig Port
        /// </summary>
        /// <param name="project"> FMSC Core</param>
        /// <param name="ownerPort">zugehöriger ActivePort für den AppConfig Port</param>
        /// <param name="baseConfigDezimal"> AppConfig Port, dessen Wert dargestellt wird</param>
        /// <param name="messages">Texte für Header und Beschreibung</param>
        public ConfigControlDecimal(IProjectCore project, iActivePort ownerPort, IConfigDezimal baseConfigDezimal, iMessages messages)
        {
            // As for the binary control, a stored value is kept; only a missing one is created
            // with the default.
            IAppConfigItem appConfigItem = project.GetCore.AppConfigItem.OfActivePortWithAddress(ownerPort, baseConfigDezimal.Address);
            if (appConfigItem == null)
            {
                appConfigItem = new Items.AppConfigItem() { Address = baseConfigDezimal.Address, Value = baseConfigDezimal.Default, VerificationValue = baseConfigDezimal.Default, BindIndex = ownerPort.Index, BindTableName = ownerPort.TableName };
                project.Update(appConfigItem);
            }
            _Project = project;
            _OwnerPort = ownerPort;
            _BaseConfigDezimal = baseConfigDezimal;
            _AppConfigItem = appConfigItem;
            _TextValue = appConfigItem.Value.ToString();

            _HeaderText = messages.Get(baseConfigDezimal.Id + IdExtension_header);
            _DescriptionText = messages.Get(baseConfigDezimal.Id + IdExtension_description);

            InitializeComponent();
        }

        /// <summary>
        /// Setzt den Wert auf den Standardwert zurück
        /// </summary>
        public void RestoreDefault()
        {
            ValueToDatabase = _BaseConfigDezimal.Default.ToString();
        }

        /// <summary>
        /// ConfigItem aktiv/inaktiv schalten
        /// </summary>
        public void AllowUserInput(bool isAllowed)
        {
            this.IsEnabled = isAllowed;
        }

        /// <summary>
        /// True while the entered text is a number between Min and Max.
        /// </summary>
        public bool IsConfigValid
        {
            get
            {
                uint value;
                return parse(_TextValue, out value);
            }
        }

        public string HeaderText
        {
            get { return _HeaderText; }
            set { _HeaderText = value; }
        }

        public string DescriptionText
        {
            get { return _DescriptionText; }
            set { _DescriptionText = value; }
        }

        /// <summary>
        /// Der eingegebene Wert als Text. Ein gültiger Wert, der vom gespeicherten abweicht, wird
        /// sofort ins Projekt geschrieben; ein ungültiger bleibt nur im Eingabefeld stehen.
        /// </summary>
        public string ValueToDatabase
        {
            get { return _TextValue; }
            set
            {
                _TextValue = value;
                uint newValue;
                if (parse(value, out newValue) && newValue != _AppConfigItem.Value)
                {
                    _AppConfigItem.Value = newValue;
                    _AppConfigItem.VerificationValue = newValue;
                    _Project.Update(_AppConfigItem);
                    OnPropertyChanged("ValueFromDatabase");
                }
                OnPropertyChanged("ValueToDatabase");
                OnPropertyChanged("IsConfigValid");
            }
        }

        /// <summary>
        /// Der im Projekt gespeicherte Wert als Text; wird bei jedem Lesen neu aus dem Projekt
        /// geholt.
        /// </summary>
        public string ValueFromDatabase
        {
            get
            {
                IAppConfigItem aci = _Project.GetCore.AppConfigItem.OfActivePortWithAddress(_OwnerPort, _BaseConfigDezimal.Address);
                if (aci != null)
                {
                    _AppConfigItem = aci;
                }
                return _AppConfigItem.Value.ToString();
            }
        }

        private bool parse(string text, out uint value)
        {
            return uint.TryParse(text, out value) && value >= _BaseConfigDezimal.Min && value <= _BaseConfigDezimal.Max;
        }

        #region Testing
        public class Test_ConfigControlDecimal
        {
            /// <summary>
            /// IConfigDezimal with the given id, range and linked connector; the default starts at
            /// the maximum and can be changed through MockDefaultValue.
            /// </summary>
            public class ConfigDecimalStub : IConfigDezimal
            {
                public int _Address;
                public string _Id;
                public uint _Min;
                public uint _Max;
                public string _LinkedConnector;
                public uint MockDefaultValue;
                public bool IsSwitch { get; set; }
                public Dictionary<string, iBaseImage> Test_SwitchStates;

                public ConfigDecimalStub(string id, uint min, uint max, string linkedConnector)
                {
                    _Id = id;
                    _Min = min;
                    _Max = max;
                    _LinkedConnector = linkedConnector;
                    MockDefaultValue = max;
                }

                public int Address
                {
                    get { return _Address; }
                }

                public int Position
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { return _Id; }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public uint Default
                {
                    get { return MockDefaultValue; }
                }

                public uint Max
                {
                    get { return _Max; }
                }

                public uint Min
                {
                    get { return _Min; }
                }

                public Dictionary<string, iBaseImage> SwitchStates
                {
                    get { return Test_SwitchStates; }
                }

                public string LinkedConnector
                {
                    get { return _LinkedConnector; }
                }
            }
        }
        #endregion
    }
}
