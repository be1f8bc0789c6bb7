/*
 * Assembles a fake iProjectGet whose get-only accessors read public backing fields filled by the
 * constructors, so a test can swap any part by assigning the field. The parameterless constructor
 * fills eight of those fields with template objects. The string constructor fills only four: the
 * passive device built from the given id, plus the input, encoder and fast switch off templates,
 * leaving the others null. The remaining accessors are auto-properties that start null until a
 * test sets them.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGet_StubTemplate : iProjectGet
    {
        #region PassiveDevice

        /// <summary>
        /// Code behind für PassiveDevice
        /// </summary>
        public iProjectGetPassiveDevice _ProjectDevice;
    
        /// <summary>
        /// Code behind für Input-Config
        /// </summary>
        public iProjectGetDeviceInitDataInput _DeviceInitDataInput;

        /// <summary>
        /// Code behind für Fast_Switch_Off-Element
        /// </summary>
        public iProjectGetDeviceInitDataFastSwitchOffElement _DeviceInitDataFastSwitchOffElement;

        /// <summary>
        /// Code behind für Encodercounter
        /// </summary>
        public iProjectGetDeviceInitDataEncoderCounter _DeviceInitDataEncoderCounter;

        /// <summary>
        /// Code behind für Ausgangskopplung
        /// </summary>
        public IProjectGetDeviceInitDataOutputCouplingElement _DeviceInitDataOutputCouplingElement;

        /// <summary>
        /// Code behind für Sicherheitsausgangsverzögerung
        /// </summary>
        public IProjectGetDeviceInitDataSafetyOutputDelay _DeviceInitDataSafetyOutputDelay;

        #endregion

        /// <summary>
        /// Anwendungsmodule
        /// </summary>
        public iProjectGetPassiveAppModule _PassiveAppModul;

        /// <summary>
        /// Kombinationsschaltungen
        /// </summary>
        public iProjectGetPassiveCombinations _PassiveCombination;


        #region Ressourcen

        /// <summary>
        /// Neither constructor assigns this field, so Resources returns null until a test stores a
        /// value here.
        /// </summary>
        public IProjectGetResources _Resources;

        #endregion

        /// <summary>
        /// Each template is created with no arguments and without reference to this object, so the
        /// order of these assignments has no effect.
        /// </summary>
        public ProjectGet_StubTemplate()
        {
            // Uses the parameterless device template, so PassiveDevice.Count is 1 and its only
            // device is a PassiveDeviceStubTemplate.
            _ProjectDevice = new ProjectGetPassiveDeviceStubTemplate();
            _DeviceInitDataInput = new ProjectGetDeviceInitDataInputStubTemplate();
            _DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderCounterStubTemplate();
            _DeviceInitDataFastSwitchOffElement = new ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate();
            _DeviceInitDataOutputCouplingElement = new ProjectGetDeviceInitDataOutputCouplingElementStubTemplate();
            _DeviceInitDataSafetyOutputDelay = new ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate();
            _PassiveCombination = new ProjectGetPassiveCombinationStubTemplate();
            _PassiveAppModul = new ProjectGetPassiveAppModuleStubTemplate();
        }

        /// <summary>
        /// Leaves _DeviceInitDataOutputCouplingElement, _DeviceInitDataSafetyOutputDelay,
        /// _PassiveCombination and _PassiveAppModul null. For objects made this way, the matching
        /// accessors therefore return null.
        /// </summary>
        public ProjectGet_StubTemplate(String passiveDeviceId)
        {
            // The id flows into the single device, its twenty port ids and its init value ids,
            // e.g. "PD1" yields a port "PD1-BI3".
            _ProjectDevice = new ProjectGetPassiveDeviceStubTemplate(passiveDeviceId);
            _DeviceInitDataInput = new ProjectGetDeviceInitDataInputStubTemplate();
            _DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderCounterStubTemplate();
            _DeviceInitDataFastSwitchOffElement = new ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate();
        }

        /// <summary>
        /// Settable accessors like this one start null under both constructors. A test assigns
        /// whichever it needs.
        /// </summary>
        public virtual iProjectGetProjectDataItem ProjectDataItem
        {
            get;
            set;
        }

        public virtual iProjectGetActiveConnector ActiveConnector
        {
            get;
            set;
        }

        public virtual iProjectGetActivePort ActivePort
        {
            get;
            set;
        }

        public virtual iProjectGetPassiveCombinationInput PassiveCombinationInput
        {
            get;
            set;
        }

        public virtual iProjectGetPassiveCombinationOutput PassiveCombinationOutput
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only accessors return the backing field as it is at call time, so replacing
        /// _PassiveCombination after construction changes what this returns.
        /// </summary>
        public virtual iProjectGetPassiveCombinations PassiveCombination
        {
            get { return _PassiveCombination; }
        }

        public virtual iProjectGetCombinationProject CombinationProject
        {
            get;
            set;
        }

        public virtual iProjectGetActiveText ActiveText
        {
            get;
            set;
        }

        public virtual iProjectGetPassiveText PassiveText
        {
            get;
            set;
        }

        public virtual iProjectGetPassivePort PassivePort
        {
            get;
            set;
        }

        public virtual iProjectGetProjectObject ProjectObjectItem
        {
            get;
            set;
        }

        public virtual iProjectGetBaseObject BaseObject
        {
            get;
            set;
        }

        public virtual iProjectGetPassiveAppModule PassiveAppModul
        {
            get { return _PassiveAppModul; }
        }

        public virtual iProjectGetPassiveDevice PassiveDevice
        {
            get { return _ProjectDevice; }
        }

        public virtual iProjectGetPassiveFlag PassiveFlag
        {
            get;
            set;
        }

        public virtual iProjectGetDeviceInitDataInput DeviceInitDataInput
        {
            get { return _DeviceInitDataInput; }
        }

        public virtual iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
        {
            get { return _DeviceInitDataFastSwitchOffElement; }
        }

        public virtual iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
        {
            get { return _DeviceInitDataEncoderCounter; }
        }

        /// <summary>
        /// Unlike its neighbours, this accessor and the next are not virtual. A subclass cannot
        /// override them and can change their result only through the public fields.
        /// </summary>
        public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
        {
            get { return _DeviceInitDataOutputCouplingElement; }
        }

        public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
        {
            get { return _DeviceInitDataSafetyOutputDelay; }
        }

        public virtual IProjectGetAppConfigItem AppConfigItem
        {
            get { throw new NotImplementedException(); }
        }

        public IProjectGetActiveNetSegment ActiveNetSegment
        {
            get { throw new NotImplementedException(); }
        }

        public virtual IProjectGetResources Resources
        {
            get { return _Resources;}
        }

        public virtual IProjectGetDeviceConfigData DeviceConfigData
        {
            get { throw new NotImplementedException(); }
        }
    }
}
