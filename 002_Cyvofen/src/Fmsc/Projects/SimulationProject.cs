using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Simulator;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Graphic;
using System.Diagnostics;
using Cyvofen.Core.Logging;
using System.Collections.Generic;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc.Modules.ProjectData;
using System.IO;
using SevenZip;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core.Errorhandling;
#if DEBUG
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc.BaseObjects;
using System.Reflection;
using Cyvofen.Core.Message;
using NUnit.Framework;
using System.Windows.Media.Imaging;
#endif

namespace Cyvofen.Fmsc.Projects
{
    #region Simulation Project
    /// <summary>projects to simulate an system</summary>
    [Serializable]
    public class SimulationProject : Project, ISimulatorProject
    {
        #region INTERNAL VARIABLES
        private iProject _MainProject;
        private ISimulatorController _SimuController;
        private ISimulationProjectGet _GetFunctions;
        private FormattedText _OverlayText;
        private Action<string, BuildErrorList, BuildErrorList> _OnSimulatorStopped;
        /// <summary>ocurrs when simulator stopped with an error</summary>
        public event Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError
        {
            add   { _OnSimulatorStopped += value; }
            remove{ _OnSimulatorStopped -= value; }
        }
        private void OnSimulatorStopped(string msg, BuildErrorList mainErr, BuildErrorList simuErr)
        {
            if (_OnSimulatorStopped != null)
                if (mainErr != null || simuErr != null)
                    _OnSimulatorStopped(msg, mainErr, simuErr);
        }
        #endregion



        #region CONSTRUCTORS
        private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"),
            "CyvofenOblatraPS", 195);
        private bool _EventsRegistered = false;

        public SimulationProject(iBaseObjectProvider baseObjectProvider, BaseObjects.iBaseLayout layout, Size fieldSize, ILog log, IMainProject mainProject, SimulatorDataModul simu, int projectVersion, out List<String> missingData)
            :base(baseObjectProvider, layout, fieldSize, log)
	    {
            if (baseObjectProvider == null)
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            if (layout == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            if (log == null)
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            if (mainProject == null)
                throw new FE_NullPointerException(new Error(_EC, 4, 1));

            _SimuController = new SimulatorController(mainProject, this);
            _MainProject = mainProject;
            
            Data.Tables.SimulationProjectMappingTable SimulationProjectMappingTable = new Data.Tables.SimulationProjectMappingTable();
            _pProjectDataSet.Tables.Add(SimulationProjectMappingTable);

            _GetFunctions = new SimulationProjectGet(_pProjectDataSet, this);

            // Daten einlesen
            MemoryStream stream = simu.Decompress();
            _pProjectDataSet.Settings.Rows.Clear();

            Modul_DataSet_Converter converter = new Modul_DataSet_Converter(log, projectVersion);
            converter.ConfigureDataset(_pProjectDataSet);
            converter.SetProjectData(this, stream);

            registerToEvents();

            RecoverData(out missingData);

            // overay text
            _OverlayText = new FormattedText("Simulator", System.Globalization.CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily(), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 75, System.Windows.Media.Brushes.YellowGreen);
        }
        #endregion
        //--------------------------------------------------------------------------------------------------
        /// <summary>Konstruktor zum Erstellen der Simulation aus dem aktuellen Projekt.
        /// Legt auch einen neuen Simulation-Controller mit dem aktueller MasterDevice des Projekts an.
        /// Übernimmt alle Passiven Port in die Simulation und stellt eine Mapping auf.</summary>
        public SimulationProject (iBaseObjectProvider baseObjectProvider, BaseObjects.iBaseLayout layout, Size fieldSize, ILog log, IMainProject mainProject)
            : base(baseObjectProvider, layout, fieldSize, log)
	    {

            if (baseObjectProvider == null)
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            if (layout == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            if (log == null)
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            if (mainProject == null)
                throw new FE_NullPointerException(new Error(_EC, 4, 1));

            _SimuController = new SimulatorController(mainProject, this);
            _MainProject = mainProject;

            Data.Tables.SimulationProjectMappingTable SimulationProjectMappingTable = new Data.Tables.SimulationProjectMappingTable();
            _pProjectDataSet.Tables.Add(SimulationProjectMappingTable);

            _GetFunctions = new SimulationProjectGet(_pProjectDataSet, this);

            registerToEvents();
            initialize();
            // overay text
            _OverlayText = new FormattedText("Simulator", System.Globalization.CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily(), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 75, System.Windows.Media.Brushes.YellowGreen);
        }
        #region PUBLIC PROPERTIES & METHODS - getters
        /// <summary>This Property controls the access to the Project items</summary>
        public ISimulationProjectGet Get { get { return _GetFunctions; } }
        /// <summary>Simulatorsteuerung</summary>
        public ISimulatorController SimuController { get { return _SimuController; } }
        #endregion

        #region EVENT HANDLER - Main Projekt
        private void handler_MainProject_EventNewItemAdded(object sender, iDataItem newItem)
        {
            if (newItem.TableName == Data.Active.ActivePort.Table_Name)
            {
                // Behandeln eines physikalischen Port der neu eingefügt wurde
                iActivePort ap = ((iProject)sender).Get.ActivePort.ByIndex(newItem.Index);
                if (ap != null && ap.Owner.BindTableName == Data.Passive.PassiveDevice.Table_Name)
                {
                    iPassiveDevice mainPasDev = (iPassiveDevice)ap.Owner.Owner;
                    iPassivePort mainPasPort = ap.Owner;
                    ISimulationMappingItem mapping = Get.Mapping.ByTableAndMainIndex(Data.Passive.PassiveDevice.Table_Name, mainPasDev.Index).FirstOrDefault();
                    if (mapping == null)
                        return;
                    iPassiveDevice pasDev = Get.PassiveDevice.ByIndex(mapping.SimulationIndex);
                    string pPortId = mainPasPort.Id;
                    iPassivePort pasPort = pasDev.Ports.FirstOrDefault(pP => pP.Id == pPortId);
                    if (pasPort != null)
                    {
                        pasPort.Enable = true;
                        Update(pasPort);

                        SimulationMappingItem pPmapping = new SimulationMappingItem(Data.Passive.PassivePort.Table_Name, mainPasPort.Index, pasPort.Index);
                        Update(pPmapping);

                        pasPort.Name = mainPasPort.Name;
                        pasPort.NameExtension = mainPasPort.NameExtension;
                        Update(pasPort);
                    }
                }
            }
            else if (newItem.TableName == Data.Passive.PassiveDevice.Table_Name)
            {
                // Behandeln eines Geräts welches neu eingefügt wurde
                iPassiveDevice dev = ((iProject)sender).Get.PassiveDevice.ByIndex(newItem.Index);
                if (dev != null)
                {
                    IBaseDevice gen = BaseObjectProvider.Find(dev.Id) as IBaseDevice;
                    if (gen != null)
                    {
                        iPassiveDevice simuDev = new Data.Passive.PassiveDevice(gen);
                        simuDev.DeviceNr = dev.DeviceNr;
                        Update(simuDev);

                        SimulationMappingItem mapping = new SimulationMappingItem(Data.Passive.PassiveDevice.Table_Name, dev.Index, simuDev.Index);
                        Update(mapping);
                    }
                }
            }
        }
        //----------------------------------------------------------------------
        private void handler_MainProject_EventItemDeleted (object sender, iDataItem deletedItem)
        {
            iDataItem zuLoeschendesHauptitem = null;

            // ALLES Simu-Mapping löschen das mit Hautitem verbunden war
            List<ISimulationMappingItem> toDeleteMapping = new List<ISimulationMappingItem>();

            // löschen der Simulationsitem die mit dem HauptItem verbunden waren   
            if (deletedItem.TableName == Data.Passive.PassiveDevice.Table_Name)
            {
                List<ISimulationMappingItem> list = Get.Mapping.ByTableAndMainIndex(deletedItem.TableName, deletedItem.Index);

                foreach (ISimulationMappingItem mappingitem in list)
                {
                    // Für "PassivePort" die den PassiveDevice mit Port verbindet 
                    toDeleteMapping.Add(mappingitem);

                    if (mappingitem.MappedTableName == Data.Passive.PassiveDevice.Table_Name) // ist PasDev der übergeben wurde. Ziehe Simulatrion-GerätIndex ab für diese Mapping
                    {
                        zuLoeschendesHauptitem = Get.PassiveDevice.ByIndex(mappingitem.SimulationIndex);

                        // PassivePorts löschen
                        foreach (iPassivePort pasPort in ((iPassiveDevice)zuLoeschendesHauptitem).Ports)
                        {
                            if (pasPort.Enable)
                            {
                                ISimulationMappingItem pPHaItem = Get.Mapping.ByTableAndSimuIndex(Data.Passive.PassivePort.Table_Name, pasPort.Index).First(); 
                                toDeleteMapping.Add(pPHaItem);
                            }
                        }
                    }
                    if (mappingitem.MappedTableName == Data.Passive.PassivePort.Table_Name) // ist PasPort der bereits gelöscht wurde. Ziehe PasDevs Simu-Port Index ab 
                        zuLoeschendesHauptitem = Get.PassivePort.ByIndex(mappingitem.SimulationIndex);
                }
            }
            else if (deletedItem.TableName == Data.Active.ActivePort.Table_Name)
            {
                // finde mapping für PassiverPort der zum gelöschten ActivePort gehört
                iActivePort ap = deletedItem as iActivePort;
                if (ap.Owner != null && ap.Owner.BindTableName == Data.Passive.PassiveDevice.Table_Name)
                {
                    List<ISimulationMappingItem> passPortList = Get.Mapping.ByTableAndMainIndex(Data.Passive.PassivePort.Table_Name, ap.Owner.Index);
                    foreach (ISimulationMappingItem passMapp in passPortList)
                    {
                        // Port im SimulationsDevice Disablen
                        iPassivePort simP = Get.PassivePort.ByIndex(passMapp.SimulationIndex);
                        simP.Enable = false;
                        toDeleteMapping.Add(passMapp);

                        // Updaten des Ports in Datenbank, 
                        Update(simP);

                    }
                }
            }

            // IsDelete:true und in Datenbank Updaten
            foreach (ISimulationMappingItem mapping in toDeleteMapping)
            {
                mapping.ToDelete = true;
                Update(mapping);
            }
            // IsDelete:true und in Datenbank Updaten
            if (zuLoeschendesHauptitem != null)
            {
                zuLoeschendesHauptitem.ToDelete = true;
                Update(zuLoeschendesHauptitem);
            }
        }
        //----------------------------------------------------------------------
        private void handler_MainProject_EventDeviceNumberChanged(object sender, int oldNr, int newNr)
        {
            iPassiveDevice pd = Get.PassiveDevice.All().FirstOrDefault(dev => dev.DeviceNr == oldNr);
            if (pd == null)
                return;
            pd.DeviceNr = newNr;
            Update(pd);
        }
        //----------------------------------------------------------------------
        private void handler_MainProject_EventValueChanged(object sender,string tableName, int index, string columnName, object value)
        {
            // für den fall der name des passivePorts geändert wird 
            // dann muss im der Simulalationport angepasst werden
            string str = value as string;
            if (tableName == Data.Passive.PassivePort.Table_Name && columnName == Data.Passive.PassivePort.ColumnName_Name && str != null)
            {
                List<ISimulationMappingItem> pPHauptItem = Get.Mapping.ByTableAndMainIndex(tableName, index); // gibt entweder 0 oder 1 Mapping zurück (PassiverPort)
                foreach (ISimulationMappingItem mapping in pPHauptItem)
                {
                    iPassivePort ppS = Get.PassivePort.ByIndex(mapping.SimulationIndex);
                    ppS.Name = str;
                    Update(ppS);
                }
            }
        }
        #endregion

        #region EVENT HANDLER - Project
        /// <summary>Routing event handler: Router fertig</summary>
        protected override void handler_Router_Finished(object sender, string name, List<GridPoint> result, GridPoint startPoint, int startNet, GridPoint endPoint, int targetNet)
        {
            Router Stats = sender as Router;
            if (Stats != null)
            {
                if (result.Count != 0)
                {
                    bool anyConnectorHasSource = false;
                    bool startsAtConnector = false;
                    bool endsAtConnector = false;
                    int resultNet = -1;    // Muss gefunden werden oder neu erstellt werden

                    List<IActiveNetSegment> segments = new List<IActiveNetSegment>();
                    List<IActiveNetSegment> netItems = new List<IActiveNetSegment>();
                    List<iActiveConnector> netConnectors = new List<iActiveConnector>();
                    
                    // Gucken ob an den Connectoren der enden bereits Netze existieren
                    iActiveConnector start_Connector = Get.ActiveConnector.AtGridPoint(result[0]);
                    iActiveConnector end_Connector = Get.ActiveConnector.AtGridPoint(result[result.Count - 1]);
                    List<IActiveNetSegment> start_Connector_Net = ((iProjectGet)Get).ActiveNetSegment.AtGridPoint(result[0]);
                    List<IActiveNetSegment> end_Connector_Net = ((iProjectGet)Get).ActiveNetSegment.AtGridPoint(result[result.Count - 1]);
                    #region behandel net crossing
                    if (start_Connector_Net.Count == 1)
                        // Start anbinden and t-connected net
                    {
                        if (start_Connector_Net[0].SplitSegment(result[0], true) == null) Debug.WriteLine("Teilen des ActiveNetSegments " + start_Connector_Net[0].Index + " nicht erfolgreich");
                    }
                    else if (start_Connector_Net.Count == 2)
                    {
                        // Netkreuzung wird im Netz-Routing behandelt
                        CrossingPoints.Add(result[0]);
                    }
                    if (end_Connector_Net.Count == 1)
                        // Ende anbinden and t-connected net
                    {
                        if (end_Connector_Net[0].SplitSegment(result[result.Count - 1], true) == null) Debug.WriteLine("Teilen des ActiveNetSegments " + end_Connector_Net[0].Index + " nicht erfolgreich");
                    }
                    else if (end_Connector_Net.Count == 2)
                    {
                        // Netkreuzung wird im Netz-Routing behandelt
                        CrossingPoints.Add(result[result.Count - 1]);
                    }
                    #endregion
                    #region netcodes

                    bool isDoaConn = (start_Connector != null && start_Connector.IsCombinationConnector);
                    if (!isDoaConn)
                        isDoaConn = (end_Connector != null && end_Connector.IsCombinationConnector);

                    bool createNewNet = true;
                    #region netsuche
                    if (startNet != -1 && targetNet != -1 && startNet != targetNet)
                    {
                        // New net based on the resources of two existing
                        createNewNet = false;
                        resultNet = Math.Min(startNet, targetNet);
                        int toReturn = Math.Max(startNet, targetNet);
                        if (this is ICombinationProject)
                        {
                            // extistierende DOA Resource muss genommen werden 
                            bool? startResFlag = _ProjectResources.GetResourceInternalFlag(startNet);
                            bool? endResFlag = _ProjectResources.GetResourceInternalFlag(targetNet);
                            if (!startResFlag.HasValue || !endResFlag.HasValue || (startResFlag.Value && endResFlag.Value))
                                throw new NullReferenceException("Resourcen nicht gefunden");
                            else if (startResFlag.Value)
                            {
                                toReturn = targetNet;
                                resultNet = startNet;
                            }
                            else if (endResFlag.Value)
                            {
                                toReturn = startNet;
                                resultNet = targetNet;
                            }
                        }
                        netConnectors.AddRange(Get.ActiveConnector.WithNet(toReturn));
                        if (netConnectors.Count != 0 && netConnectors[0].Has_Source) { anyConnectorHasSource = true; }

                        netItems.AddRange(((iProjectGet)Get).ActiveNetSegment.OfNet(toReturn));
                        if (netItems.Count != 0 && netItems[0].HasSource) { anyConnectorHasSource = true; }

                        List<iActiveConnector> connector2Net = Get.ActiveConnector.WithNet(resultNet);
                        if (connector2Net.Count != 0 && connector2Net[0].Has_Source) { anyConnectorHasSource = true; }

                        netConnectors.AddRange(connector2Net);
                        List<IActiveNetSegment> segments2Net = ((iProjectGet)Get).ActiveNetSegment.OfNet(resultNet);
                        if (segments2Net.Count != 0 && segments2Net[0].HasSource) { anyConnectorHasSource = true; }
                        netItems.AddRange(segments2Net);

                        _ProjectResources.Return(toReturn);
                    }
                    else if (startNet != -1 || targetNet != -1)
                    {
                        // Add to an already existing net
                        createNewNet = false;
                        resultNet = Math.Max(startNet, targetNet);
                        if (isDoaConn)
                        {
                            bool? resFlag = _ProjectResources.GetResourceInternalFlag(resultNet);
                            if (resFlag.HasValue && !resFlag.Value)
                            {
                                // DOA soll nicht mit in dem netz behandelt werden und muss reserviert werden für das DOA
                                _ProjectResources.Return(resultNet);
                                createNewNet = true;
                            }
                        }
                        List<IActiveNetSegment> segments2Net = ((iProjectGet) Get).ActiveNetSegment.OfNet(resultNet);
                        if (segments2Net.Count != 0)
                        {
                            netItems.AddRange(segments2Net);
                            if (segments2Net[0].HasSource) { anyConnectorHasSource = true; }
                        }
                        List<iActiveConnector> connectors2Net = Get.ActiveConnector.WithNet(resultNet);
                        if (connectors2Net.Count != 0)
                            netConnectors.AddRange(connectors2Net);
                    }
                    if(createNewNet)    // Ein komplett neues Net soll erstellt werden. hierbei nicht auf existierendes eingehen (keine source hinzufügen!)
                        resultNet = Resources.GetNewInternal(ResourceType.Memory);
                    #endregion


                    if (start_Connector != null)
                    // Start soll an aktiven Connector verbunden werden
                    {
                        netConnectors.Add(start_Connector);
                        if (start_Connector.Has_Source) { anyConnectorHasSource = true; }
                        startsAtConnector = true;
                        start_Connector.Connected = true;
                    }

                    if (end_Connector != null)
                    // Ende soll an aktiven Connector verbunden werden
                    {
                        netConnectors.Add(end_Connector);
                        if (end_Connector.Has_Source) { anyConnectorHasSource = true; }
                        endsAtConnector = true;
                        end_Connector.Connected = true;
                    }

                    // update das Net bei allen aktiven Connector und allen aktiven Segmenten
                    foreach (iActiveConnector con in netConnectors)
                    {
                        con.Net = resultNet;
                        con.NeedRouting = false;
                        con.Has_Source = anyConnectorHasSource;
                    }
                    foreach (IActiveNetSegment it in netItems)
                    {
                        it.Net = resultNet;
                        it.HasSource = anyConnectorHasSource;
                    }
                    #endregion


                    #region collect segments
                    for (int n = 0; n < result.Count - 1; n++)
                    {
                        IActiveNetSegment item = new ActiveNetSegment();
                        item.Position = result[n];
                        item.Net = resultNet;
                        item.HasSource = anyConnectorHasSource;
                        item.Width = result[n + 1].X - result[n].X;
                        item.Height = result[n + 1].Y - result[n].Y;
                        segments.Add(item);
                    }
                    #endregion

                    #region modifikation start- und endsegment
                    if (startsAtConnector)
                    {
                        segments[0].Fix = true;
                    }
                    if (endsAtConnector)
                    {
                        IActiveNetSegment seg = segments[segments.Count - 1];	                // zu behandelndes Segment
                        seg.Fix = true;
                        GridPoint nP = new GridPoint(seg.X + seg.Width, seg.Y + seg.Height);		// Neuer Startpunkt
                        int w = 0; int h = 0;			
                        if (seg.Width != 0) w = seg.Width < 0 ? 1 : -1;
                        if (seg.Height != 0) h = seg.Height < 0 ? 1 : -1;
                        seg.Position = nP;
                        seg.Width = w;
                        seg.Height = h;
                        
                    }
                    #endregion

                    // Neue Daten aktiver Connector und aktiver NetSegmente in Projektdaten hinzufügen
                    Update(netConnectors.ToArray(), Stats.RouterQueueCount == 0);
                    Update(netItems.ToArray(), Stats.RouterQueueCount == 0);
                    // die neune aktiven NetSegmente nur hinzufügen wenn sie erstellt wurden (bei 1. 2.)
                    if (segments.Count != 0)
                        Update(segments.ToArray(), Stats.RouterQueueCount == 0);

                }

                Stats.StartNextRouter();
            }
        }
        //----------------------------------------------------------------------
        /// <summary>Event handler: Projekt wurde komplett gelöscht</summary>
        private void handler_MainProject_EventProjectCleared()
        {
        }
        //----------------------------------------------------------------------
        /// <summary>Event handler: Projekt wurde geladen</summary>
        private void handler_MainProject_EventProjectLoaded()
        {
            initialize();
        }
        #endregion
        #region override & additional Methods
        /// <summary>this function draws the refresh area into your context</summary>
        /// <param name="drawingContext">drawing context</param>
        /// <param name="areaToRepaint">refresh area</param>
        /// <param name="overViewContext">same as drawing context but for the project overview. Pass null if it is not defined</param>
        /// <param name="overViewFactor">factor how norm the project is displayed (1.0 => 100%; 0.5 => 50%)</param>
        public override void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null)
        {
            // Overlaytext besagt simulator
            drawingContext.DrawText(_OverlayText, new Point(areaToRepaint.Left + FieldSize.Width, areaToRepaint.Top));
            base.Draw(drawingContext, areaToRepaint, overViewContext, overViewFactor);
        }
        //----------------------------------------------------------------------
        #region Helper-Funktionen
        /// <summary>Called by user</summary>
        public void DeleteSimulation()
        {
            deregisterFromEvents();
        }
        //----------------------------------------------------------------------
        private void registerToEvents()
        {
            if (_EventsRegistered == false)
            {
                _MainProject.EventNewItemAdded += handler_MainProject_EventNewItemAdded;
                _MainProject.EventItemDeleted += handler_MainProject_EventItemDeleted;
                _MainProject.EventValueChanged += handler_MainProject_EventValueChanged;
                _MainProject.EventDeviceNumberChanged += handler_MainProject_EventDeviceNumberChanged;

                _SimuController.EventSimulatorStoppedWithMessage += OnSimulatorStopped;

                _EventsRegistered = true;
            }
        }
        //----------------------------------------------------------------------
        private void deregisterFromEvents()
        {
            if (_EventsRegistered)
            {
                _MainProject.EventNewItemAdded -= handler_MainProject_EventNewItemAdded;
                _MainProject.EventItemDeleted -= handler_MainProject_EventItemDeleted;
                _MainProject.EventValueChanged -= handler_MainProject_EventValueChanged;
                _MainProject.EventDeviceNumberChanged -= handler_MainProject_EventDeviceNumberChanged;

                _SimuController.EventSimulatorStoppedWithMessage -= OnSimulatorStopped;

                _EventsRegistered = false;
            }
        }
        //----------------------------------------------------------------------
        /// <summary>Erstellt Master-Device & Passive Ports der direkt mit den Simu-Connect. verbundenen Ports</summary>
        private void initialize()
        {
            // mappen aller passiver Ports des Hauptprojekts in Simulation
            List<iPassiveDevice> mainPasDev = _MainProject.Get.PassiveDevice.All();
            foreach (iPassiveDevice dev in mainPasDev)
            {
                handler_MainProject_EventNewItemAdded(_MainProject, dev);

                foreach (iPassivePort port in dev.Ports)
                {
                    List<iActivePort> a = port.ActivePorts;
                    if (a.Count == 1)
                        handler_MainProject_EventNewItemAdded(_MainProject, a[0]);
                }
            }         
        }
        #endregion

        public class MappingEntry
        {
            public MappingEntry(string tableName, int mainIndex, int simulationIndex)
            {
                this.TableName = tableName;
                this.MainIndex = mainIndex;
                this.SimulationIndex = simulationIndex;
            }

            /// <summary>tabellenName der Haptprojekt Tabelle</summary>
            public string TableName { get; private set; }

            /// <summary>Index im Hauptprojekt</summary>
            public int MainIndex { get; private set; }

            /// <summary>Index im Simulationsprojekt</summary>
            public int SimulationIndex { get; private set; }
        }
        #endregion

        #region Testklassen
        /// <summary>Testklasse um Simulation zu mocken</summary>
        #if DEBUG
        [TestFixture]
        public class SimulationProjectTest
        {
            private MessagesStubTemplate _Messages;

            //[Setup] --------------------------------------------------------------------
            [SetUp]
            public void Setup()
            {
                var messageRessources = new List<KeyValuePair<string, string>>();
                messageRessources.Add(new KeyValuePair<string, string>(_SimulatorNameId, _SimulatorText));
                _Messages = new MessagesStubTemplate(messageRessources);
                Messages.Global = _Messages;
                ProjectDataModul._AppSettingsReaderWrap = new ProjectDataModulAppSettingsReaderTest();
                ProjectDataModul._SevenZipCompressorWrap = new ProjectDataModulSevenZipCompressorTest();
                ProjectDataModul._SevenZipExtractorWrap = new ProjectDataModulSevenZipEtractortest();
                ApplicationConfig.Instanz = new appConfigStub
                {
                    Test_Entries = 
                    {
                        new Entry("Workspace_PageHeightCurrent", "15"),
                        new Entry("Workspace_PageWidthCurrent", "16")
                    }
                };
            }
            //[Constructor] --------------------------------------------------------------------
            #region TestConstructor
            [Test]
            public void Test_Constructor()
            {
                SimulationProject simu;
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub layout = new BaseLayoutStub();
                ProjectStub mainProject = new ProjectStub();

                // std test data
                generateTestData(mainProject, baseObjectProvider);

                // null Tests
                try
                {
                    simu = new SimulationProject(null, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);
                    Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-1");
                }
                catch (System.Exception e)
                {
                    FE_ErrorException exception = e as FE_ErrorException;
                    ErrorTestFramework.TestError(exception, new Error(1, 1, 195));
                }
                try
                {
                    simu = new SimulationProject(baseObjectProvider, null, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);
                    Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-2");
                }
                catch (System.Exception e)
                {
                    FE_ErrorException exception = e as FE_ErrorException;
                    ErrorTestFramework.TestError(exception, new Error(2, 1, 195));
                }
                try
                {
                    simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), null, mainProject);
                    Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-4");
                }
                catch (System.Exception e)
                {
                    FE_ErrorException exception = e as FE_ErrorException;
                    ErrorTestFramework.TestError(exception, new Error(3, 1, 195));
                }
                try
                {
                    simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), null);
                    Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-5");
                }
                catch (System.Exception e)
                {
                    FE_ErrorException exception = e as FE_ErrorException;
                    ErrorTestFramework.TestError(exception, new Error(4, 1, 195));
                }
                // Create Simulator test no need for mainProject.Get.ActivePort.All().Count
                simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);

                //test simulatorController creation
                Assert.IsNotNull(simu.SimuController, "SimulatorController soll erstellt werden");

                //test event registrierung
                Assert.IsTrue(mainProject.TEST_IsRegisteredToItemNewAdded("handler_MainProject_EventNewItemAdded"), "Anmedlung zur Hauptprojekt Ereignisse nich in Konstruktor angemeldet");
                Assert.IsTrue(mainProject.TEST_IsRegisteredToItemDeleted("handler_MainProject_EventItemDeleted"), "Anmedlung zur Hauptprojekt Ereignisse nich in Konstruktor angemeldet");
                Assert.IsTrue(mainProject.TEST_IsRegisteredToValueChanged("handler_MainProject_EventValueChanged"), "Anmedlung zur Hauptprojekt Ereignisse nich in Konstruktor angemeldet");
                bool evRegistered = EventTester.IsHandlerRegisteredToEvent(simu.SimuController, "EventSimulatorStoppedWithMessage", "OnSimulatorStopped");
                Assert.IsTrue(evRegistered, "Anmedlung zur SimuController.Runtime.EventSimulatorStoppedWithMessage wurde nicht gemacht");

                // test new tables added to dataset
                Data.Tables.SimulationProjectMappingTable MappingTable = simu._pProjectDataSet.Tables[Data.Items.SimulationMappingItem.Table_Name] as Data.Tables.SimulationProjectMappingTable;
                Assert.IsNotNull(MappingTable, "Mapping-Tabelle wurde nicht in ProjectDataset der SimulationProjekt hinzugefügt");

                // test Get Funktion is SimulationProjektGet object
                Assert.IsTrue(simu.Get is SimulationProjectGet, "Get-Objekt muss als SimulationProjektGet erstellt werden");
            }
            #endregion TestConstructor
            //[UI-Events] --------------------------------------------------------------------
            #region SimulationWindowCreated
            [Test]
            public void Test_SimulationWindowCreated()
            {
            }
            #endregion SimulationWindowCreated
            //[Test-cases] --------------------------------------------------------------------
            /// <summary>Test ob ein PassiverPort der im Simu exisiert geändert wird</summary>
            #region test_NameChange_SimuContains PassPort
            [Test]
            public void Test_ReceiveEventPassivePortNameChanged_PassivePortExistsInSimulation()
            {
            }
            #endregion
            /// <summary>Test ob ein PassiverPort der nicht im Simu exisiert geändert wird</summary>
            #region test_NameChange_SimuContains NOT PassPort
            [Test]
            public void Test_ReceiveEventPassivePortNameChanged_PassivePortNotExistsInSimulation()
            {
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub layout = new BaseLayoutStub();
                ProjectStub mainProject = new ProjectStub();

                // std test data
                generateTestData(mainProject, baseObjectProvider);

                SimulationProject simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);

                string changeVal = "fancyPort";
                iPassiveDevice changedPasDevMain = mainProject.ProjectGet_Test.PassiveDevice_Test.PassiveDevicesAll_Test.First();
                iPassivePort changedPasPortMain = changedPasDevMain.Ports.Last();
                changedPasPortMain.Name = changeVal;
                mainProject.TEST_ValueChanged(mainProject, Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name, changedPasPortMain.Index, Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.ColumnName_Name, changeVal);

                ISimulationMappingItem shouldBeNullMapResult = simu.Get.Mapping.ByTableAndMainIndex(Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name, changedPasPortMain.Index).FirstOrDefault();
                Assert.IsNull(shouldBeNullMapResult, "Entsprechenden PassivePort soll nicht in Mapping-Tabelle existieren");
            }
            #endregion
            /// <summary>Test ob ein ActivePort der dem User bekannt ist übernommen wird</summary>
            #region test_ReceiveEventActivePortInserted
            [Test]
            public void Test_ReceiveEventActivePortInserted()
            {
            }
            #endregion
            #region test_FalseOwnerInActivePortInserted
            [Test]
            public void Test_ReceiveEventActivePortInserted_IncorrectOwner()
            {
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub layout = new BaseLayoutStub();
                ProjectStub mainProject = new ProjectStub();

                // std test data
                generateTestData(mainProject, baseObjectProvider);


                SimulationProject simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);

                // füge neuen ActivePort eines AppModules im Hauptprojekt ein
                generateActivePortOfAppModule(mainProject);

                // record current count of ports in simulation
                int portCountBeforeEvent = simu.Get.PassivePort.All().Count;
                int mappingCountBeforeEvent = simu.Get.Mapping.All().Count;

                // test
                int portCountAfterEvent = simu.Get.PassivePort.All().Count;
                Assert.AreEqual(portCountBeforeEvent, portCountAfterEvent, "Keine neuen Port sollte im SimulationProjekt hinzugefügt werden");
                Assert.AreEqual(mappingCountBeforeEvent, simu.Get.Mapping.All().Count, "Keine neue Mapping sollte im SimulationProjekt hinzugefügt werden");
            }
            #endregion
            #region test_PassiveDeviceInsertedAfterSimulationInitialized
            [Test]
            public void Test_ReceiveEventPassiveDeviceInserted_AfterInitialize()
            {
            }
            #endregion
            #region test_ReceiveEventActivePortDeleted_PortInSimuExists
            [Test]
            public void Test_ReceiveEventActivePortDeleted_SimulationContainsOnlyPassivePort()
            {
            }
            #endregion
            #region test_ReceiveEventActivePortDeleted_PortSimuExists
            [Test]
            public void Test_ReceiveEventActivePortDeleted_SimulationContainsActivePort()
            {
            }
            #endregion
            #region test_FalseOwnerInActivePortDeleted
            [Test]
            public void Test_ReceiveEventActivePortDeleted_IncorrectOwner()
            {
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub layout = new BaseLayoutStub();
                ProjectStub mainProject = new ProjectStub();

                // std test data
                generateTestData(mainProject, baseObjectProvider);


                SimulationProject simu = new SimulationProject(baseObjectProvider, layout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS), mainProject);

                // füge neuen ActivePort eines AppModules im Hauptprojekt ein
                iActivePort newActivePortOfAppModule = generateActivePortOfAppModule(mainProject);

                // record current count of ports in simulation
                int portCountBeforeEvent = simu.Get.PassivePort.All().Count;
                int mappingCountBeforeEvent = simu.Get.Mapping.All().Count;

                // test
                mainProject.TEST_ItemDeleted(simu, newActivePortOfAppModule);

                int portCountAfterEvent = simu.Get.PassivePort.All().Count;
                Assert.AreEqual(portCountBeforeEvent, portCountAfterEvent, "Keine neuen Port sollte im SimulationProjekt hinzugefügt werden");
                Assert.AreEqual(mappingCountBeforeEvent, simu.Get.Mapping.All().Count, "Keine neue Mapping sollte im SimulationProjekt hinzugefügt werden");
            }
            #endregion
            #region test_ReceiveEventPassiveDeviceDeleted
            [Test]
            public void Test_ReceiveEventPassiveDeviceDeleted()
            {
            }
            #endregion
            #region test_ReceiveEventProjectCleared
            [Test]
            public void Test_ReceiveEventProjectCleared()
            {
            }
            #endregion
            //[Helper init] --------------------------------------------------------------------
            /// <summary>erstellt std Mainprojekt für alle Tests</summary>
            /// <param name="mainProject">project mock</param>
            /// <param name="bop">BaseObjektProvider des MainProjects</param>
            private void generateTestData(SimulationProject.SimulationProjectTest.ProjectStub mainProject, SimulationProject.SimulationProjectTest.BaseObjectProviderStub bop)
            {
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                string firstDeviceId = "Cyvofen_Id_Dev_0_Master";
                string secondDeviceId = "Cyvofen_Id_Dev_0";
                PassiveDeviceStub firstDevice = new PassiveDeviceStub
                {
                    DeviceNr = 0,
                    Id = firstDeviceId,
                    Index = 1,
                    TableName = Data.Passive.PassiveDevice.Table_Name
                };
                PassiveDeviceStub secondDevice = new PassiveDeviceStub
                {
                    DeviceNr = 1,
                    Id = secondDeviceId,
                    Index = 2,
                    TableName = Data.Passive.PassiveDevice.Table_Name
                };
                PassiveDeviceStub thirdDevice = new PassiveDeviceStub
                {
                    DeviceNr = 2,
                    Id = secondDeviceId,
                    Index = 3,
                    TableName = Data.Passive.PassiveDevice.Table_Name
                };
                PassivePortStub passiveDevicePort1 = new PassivePortStub
                {
                    Index = 1,
                    Id = firstDeviceId + "-AI1",
                    Name = "PP1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = firstDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = firstDevice.Index,
                    Owner = firstDevice
                };
                PassivePortStub passiveDevicePort2 = new PassivePortStub
                {
                    Index = 2,
                    Id = firstDeviceId + "-BI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = firstDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = firstDevice.Index,
                    Owner = firstDevice
                };
                PassivePortStub passiveDevicePort3 = new PassivePortStub
                {
                    Index = 3,
                    Id = firstDeviceId + "-O1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = firstDeviceId,
                    BindTableName = Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = firstDevice.Index,
                    Owner = firstDevice
                };
                PassivePortStub passiveDevicePort4 = new PassivePortStub
                {
                    Index = 4,
                    Id = firstDeviceId + "-O2",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = firstDeviceId,
                    BindTableName = Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = firstDevice.Index,
                    Owner = firstDevice
                };
                iActivePort activePasPort = new ActivePortStub(firstDeviceId + "-AI1")
                {
                    BindIndex = passiveDevicePort1.Index,
                    BindTableName = Data.Passive.PassivePort.Table_Name,
                    Index = 1
                };
                ((ActivePortStub)activePasPort).TEST_Owner = passiveDevicePort1;
                passiveDevicePort1._ActivePorts.Add(activePasPort);

                firstDevice.Test_Ports = new List<iPassivePort>();
                firstDevice.Ports.Add(passiveDevicePort1);
                firstDevice.Ports.Add(passiveDevicePort2);
                firstDevice.Ports.Add(passiveDevicePort3);
                firstDevice.Ports.Add(passiveDevicePort4);



                
                PassivePortStub secondDevicePort1 = new PassivePortStub
                {
                    Index = 5,
                    Id = secondDeviceId + "-AI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = secondDevice.Index,
                    Owner = secondDevice
                };
                PassivePortStub secondDevicePort2 = new PassivePortStub
                {
                    Index = 6,
                    Id = secondDeviceId + "-BI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = secondDevice.Index,
                    Owner = secondDevice
                };
                PassivePortStub secondDevicePort3 = new PassivePortStub
                {
                    Index = 7,
                    Id = secondDeviceId + "-SO1",
                    Name = "PP7",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = secondDevice.Index,
                    Owner = secondDevice
                };
                PassivePortStub secondDevicePort4 = new PassivePortStub
                {
                    Index = 8,
                    Id = secondDeviceId + "-SO2",
                    Name = "PP8",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = secondDevice.Index,
                    Owner = secondDevice
                };
                iActivePort activeAppPort = new ActivePortStub(secondDeviceId + "-SO1")
                {
                    BindIndex = secondDevicePort3.Index,
                    BindTableName = Data.Passive.PassivePort.Table_Name
                };
                iActivePort activeAppPort2 = new ActivePortStub(secondDeviceId + "-SO2")
                {
                    BindIndex = secondDevicePort4.Index,
                    BindTableName = Data.Passive.PassivePort.Table_Name
                };
                ((ActivePortStub)activeAppPort).TEST_Owner = secondDevicePort3;
                ((ActivePortStub)activeAppPort2).TEST_Owner = secondDevicePort4;
                secondDevicePort3._ActivePorts.Add(activeAppPort);
                secondDevicePort4._ActivePorts.Add(activeAppPort2);

                secondDevice.Test_Ports = new List<iPassivePort>();
                secondDevice.Ports.Add(secondDevicePort1);
                secondDevice.Ports.Add(secondDevicePort2);
                secondDevice.Ports.Add(secondDevicePort3);
                secondDevice.Ports.Add(secondDevicePort4);



                PassivePortStub thirdDevicePort1 = new PassivePortStub
                {
                    Index = 9,
                    Id = secondDeviceId + "-AI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index,
                    Owner = thirdDevice
                };
                PassivePortStub thirdDevicePort2 = new PassivePortStub
                {
                    Index = 10,
                    Id = secondDeviceId + "-BI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index,
                    Owner = thirdDevice
                };
                PassivePortStub thirdDevicePort3 = new PassivePortStub
                {
                    Index = 11,
                    Id = secondDeviceId + "-SO1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index,
                    Owner = thirdDevice
                };
                PassivePortStub thirdDevicePort4 = new PassivePortStub
                {
                    Index = 12,
                    Id = secondDeviceId + "-SO2",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = secondDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index,
                    Owner = thirdDevice
                };

                thirdDevice.Test_Ports = new List<iPassivePort>();
                thirdDevice.Ports.Add(thirdDevicePort1);
                thirdDevice.Ports.Add(thirdDevicePort2);
                thirdDevice.Ports.Add(thirdDevicePort3);
                thirdDevice.Ports.Add(thirdDevicePort4);





                List<iPassiveDevice> myPasDevs = mainProject.ProjectGet_Test.PassiveDevice_Test.PassiveDevicesAll_Test;
                myPasDevs.Add(firstDevice);
                myPasDevs.Add(secondDevice);
                myPasDevs.Add(thirdDevice);

                List<iPassivePort> myPasPorts = mainProject.ProjectGet_Test.PassivePort_Test.PassivePortAll_Test;
                myPasPorts.AddRange(firstDevice.Ports);
                myPasPorts.AddRange(secondDevice.Ports);
                myPasPorts.AddRange(thirdDevice.Ports);

                List<iActivePort> myActivePorts = mainProject.ProjectGet_Test.ActivePort_Test.ActivePortAll_Test;
                myActivePorts.Add(activePasPort);
                myActivePorts.Add(activeAppPort);
                myActivePorts.Add(activeAppPort2);

                // populate BaseObjects in BaseObjektProvider 
                // für device
                BaseDeviceMasterStub generalDeviceMaster = new BaseDeviceMasterStub()
                {
                    Id = firstDeviceId
                };
                
                BaseDeviceStub generalDevice = new BaseDeviceStub
                {
                    Id = secondDeviceId
                };
                BaseDeviceMasterStub baseDeviceMaster = generalDeviceMaster;

                baseDeviceMaster.Test_UsbActions = new usbActionsStub
                {
                    Test_DeviceUniqueId = (uint)1
                };

                BaseDeviceStub baseDevice = generalDevice;

                
                baseDeviceMaster.Texts = new BaseTextStub[]
                {
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0_Master-Name"},
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0_Master_Description"},
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0_Master-DeviceNr"}
                };
                baseDevice.Texts = new BaseTextStub[]
                {
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0-Name"},
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0_Description"},
                    new BaseTextStub{Id = "Cyvofen_Id_Dev_0-DeviceNr"}
                };
                List<iBasePort> firstDevPorts = new List<iBasePort>();
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-AI1", baseDeviceMaster));
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-BI1", baseDeviceMaster));
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-O1", baseDeviceMaster));
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-O2", baseDeviceMaster));
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-SO1", baseDeviceMaster));
                firstDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0_Master-SO2", baseDeviceMaster));

                List<iBasePort> secondDevPorts = new List<iBasePort>();
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-AI1", baseDevice));
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-BI1", baseDevice));
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-O1", baseDevice));
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-O2", baseDevice));
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-SO1", baseDevice));
                secondDevPorts.Add(new BasePortStub("Cyvofen_Id_Dev_0-SO2", baseDevice));

                baseDeviceMaster.Ports_TEST = firstDevPorts.ToArray();
                baseDevice.Ports_TEST = secondDevPorts.ToArray();
                bop.BaseObjects_Test.Add(baseDeviceMaster);
                bop.BaseObjects_Test.Add(baseDevice);

                mainProject.Test_BaseObjectProvider = bop;
            }
            /// <summary>fügt dem hauptprojekt stubb ein neues Device hinzu</summary>
            /// <param name="mainProject">haupprojekt Mock </param>
            private void addNewPassiveDevice(SimulationProject.SimulationProjectTest.ProjectStub mainProject)
            {
                string thirdDeviceId = "Cyvofen_Id_Dev_0";
                PassiveDeviceStub thirdDevice = new PassiveDeviceStub
                {
                    DeviceNr = 3,
                    Id = thirdDeviceId,
                    Index = 4,
                    TableName = Data.Passive.PassiveDevice.Table_Name
                };
                thirdDevice.Test_Ports = new List<iPassivePort>();
                PassivePortStub passiveDevicePort1 = new PassivePortStub
                {
                    Index = 13,
                    Id = thirdDeviceId + "-AI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = thirdDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index
                };
                PassivePortStub passiveDevicePort2 = new PassivePortStub
                {
                    Index = 14,
                    Id = thirdDeviceId + "-BI1",
                    _Texts = new List<iPassiveText>
                    {
                        new PassiveTextStub()
                    },
                    BaseObjectId = thirdDeviceId,
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name,
                    BindIndex = thirdDevice.Index
                };
                thirdDevice.Ports.Add(passiveDevicePort1);
                thirdDevice.Ports.Add(passiveDevicePort2);

                List<iPassiveDevice> myPasDevs = mainProject.ProjectGet_Test.PassiveDevice_Test.PassiveDevicesAll_Test;
                myPasDevs.Add(thirdDevice);

                List<iPassivePort> myPasPorts = mainProject.ProjectGet_Test.PassivePort_Test.PassivePortAll_Test;
                myPasPorts.AddRange(thirdDevice.Ports);
            }
            /// <summary>fügt dem haupprojekt Stubb einen neuen AppModul hinzu mit einem aktiven Port</summary>
            /// <param name="mainProject">haupprojekt Mock </param>
            private iActivePort generateActivePortOfAppModule( iProject mainProject)
            {
                List<iActivePort> aPs = mainProject.Get.ActivePort.All();
                List<iPassivePort> pPs = mainProject.Get.PassivePort.All();
                int maxPassivePortsCount = pPs.Count > 0 ? pPs.Select(pp => pp.Index).Max() : 0;
                int maxActivePortsCount = aPs.Count > 0 ? aPs.Select(ap => ap.Index).Max() : 0;

                PassiveAppModuleStub appMod = new PassiveAppModuleStub
                ();
                PassivePortStub passiveAppPort = new PassivePortStub
                {
                    Index = maxPassivePortsCount+1,
                    Id = "Cyvofen_Id_AppModule_500-Port",
                    Name = "PM1",
                    _Texts = new List<iPassiveText>
                        {
                            new PassiveTextStub()
                        },
                    BaseObjectId = "Cyvofen_Id_AppModule_500",
                    BindTableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveAppModule.Table_Name,
                    BindIndex = appMod.Index,
                    Owner = appMod
                };
                iActivePort activeAppPort = new ActivePortStub("Cyvofen_Id_AppModule_500-Port")
                {
                    Index = maxActivePortsCount + 1,
                    BindIndex = passiveAppPort.Index,
                    BindTableName = passiveAppPort.TableName,
                    TEST_Owner = passiveAppPort
                };
                passiveAppPort.ActivePorts.Add(activeAppPort);

                aPs.Add(activeAppPort);
                pPs.Add(passiveAppPort);

                return activeAppPort;
            }
            /// <summary>fügt dem Dataset ein neuen Port hinzu</summary>
            /// <param name="dataSet">dataset</param>
            /// <param name="boundPasPortIndex">PassiverPort Index</param>
            private void addNewActivePort(ProjectDataSet dataSet, int boundPasPortIndex)
            {
                ProjectDataSet.ActivePortsRow row = dataSet.ActivePorts.NewActivePortsRow();
                row.ID = "ActivePort1";
                row.BIND_INDEX = boundPasPortIndex;
                row.BIND_TABLE_NAME = Data.Passive.PassivePort.Table_Name;
                row.IMAGE_ROW = new WriteableBitmap(1, 1, 10, 10, System.Windows.Media.PixelFormats.Bgr32, new System.Windows.Media.Imaging.BitmapPalette(new List<Color>() { Colors.Red }) );
                dataSet.ActivePorts.AddActivePortsRow(row);

                ProjectDataSet.ActiveConnectorsRow apconn1 = dataSet.ActiveConnectors.NewActiveConnectorsRow();
                apconn1.BIND_TABLE_NAME = Data.Active.ActivePort.Table_Name;
                apconn1.BIND_INDEX = row.INDEX;
                apconn1.ID = "Cyvofen_Id_TestAppModule_Connector_Input1";
                apconn1.DATA_TYPE = BaseConnectorDataType.Decimal.ToString();
                apconn1.DATA_DIRECTION = "Quelle";
                apconn1.CONNECTED = false;
                apconn1.NET = 0;
                apconn1.X = 65;
                apconn1.Y = 165;
                apconn1.IMAGE_ROW = new WriteableBitmap(1, 1, 10, 10, System.Windows.Media.PixelFormats.Bgr32, new System.Windows.Media.Imaging.BitmapPalette(new List<Color>() { Colors.Red }));
                dataSet.ActiveConnectors.AddActiveConnectorsRow(apconn1);

                ProjectDataSet.ActiveTextsRow text1 = dataSet.ActiveTexts.NewActiveTextsRow();
                text1.BIND_TABLE_NAME = Data.Active.ActivePort.Table_Name;
                text1.BIND_INDEX = row.INDEX;
                text1.TEXT = "[0] I1a";
                text1.ID = "Cyvofen_Id_Dev_0_Master-AI1-DeviceNrAndName";
                dataSet.ActiveTexts.AddActiveTextsRow(text1);

                ProjectDataSet.ActiveTextsRow text2 = dataSet.ActiveTexts.NewActiveTextsRow();
                text2.BIND_TABLE_NAME = Data.Active.ActivePort.Table_Name;
                text2.BIND_INDEX = row.INDEX;
                text2.TEXT = "";
                text2.ID = "Cyvofen_Id_Dev_0_Master-AI1-UserName";
                dataSet.ActiveTexts.AddActiveTextsRow(text2);

                ProjectDataSet.ActiveTextsRow text3 = dataSet.ActiveTexts.NewActiveTextsRow();
                text3.BIND_TABLE_NAME = Data.Active.ActiveConnector.Table_Name;
                text3.BIND_INDEX = apconn1.INDEX;
                text3.TEXT = "NO_MSG Cyvofen_Id_Dev_0_Master-AI1-C1-NetAddress";
                text3.ID = "Cyvofen_Id_Dev_0_Master-AI1-C1-NetAddress";
                dataSet.ActiveTexts.AddActiveTextsRow(text3);
            }
            //[Test-Data] --------------------------------------------------------------------
            #region Test data (stubs etc..)
            private string _SimulatorNameId = "Cyvofen_Id_Gui_MainWindow_Menu_Project_Simulator";
            private string _SimulatorText = "Simulator";
            #region Globals
            private class ProjectDataModulAppSettingsReaderTest : IAppSettingsReader
            {
                public object GetValue(string key, Type type)
                {
                    return "";
                }
            }
            //--------------------------------------------------
            private class ProjectDataModulSevenZipCompressorTest : ISevenZipCompressor
            {
                public OutArchiveFormat ArchiveFormat
                {
                    get;
                    set;
                }

                public CompressionLevel CompressionLevel
                {
                    get;
                    set;
                }

                public CompressionMethod CompressionMethod
                {
                    get;
                    set;
                }

                public void CompressStream(Stream inStream, Stream outStream)
                {
                    byte[] tempBuffer1 = new byte[outStream.Length];
                    inStream.Read(tempBuffer1, 0, tempBuffer1.Length);
                    outStream.Write(tempBuffer1, 0, tempBuffer1.Length);
                }

                public void SetLibraryPath(string libraryPath)
                {
                }
            }
            //--------------------------------------------------
            private class ProjectDataModulSevenZipEtractortest : ISevenZipExtractor
            {
                public void SetLibraryPath(string libraryPath)
                {
                }

                public void ExtractFile(Stream inStream, int index, Stream outStream)
                {
                    byte[] tempBuffer1 = new byte[outStream.Length];
                    inStream.Read(tempBuffer1, 0, tempBuffer1.Length);
                    outStream.Write(tempBuffer1, 0, tempBuffer1.Length);
                }
            }
            //--------------------------------------------------
            private class appConfigStub : AppConfigStubTemplateEmpty
            {
                public List<Entry> Test_Entries = new List<Entry>(); 
                public override List<Entry> Entrys
                {
                    get
                    {
                        return Test_Entries;
                    }
                }
            }
            //--------------------------------------------------
            private class ProjectStub : ProjectStubTemplate, Cyvofen.Fmsc.Projects.IMainProject
            {
                #region Events
                private DelegateNewItemAdded _NewItemAdded;
                public override event DelegateNewItemAdded EventNewItemAdded
                {
                    add { _NewItemAdded += value; }
                    remove { _NewItemAdded -= value; }
                }
                public bool TEST_IsRegisteredToItemNewAdded(string handlerName)
                {
                    if (_NewItemAdded == null) return false;
                    
                    Delegate[] delegates = _NewItemAdded.GetInvocationList();
                    return delegates.Where(e => e.Method.Name == handlerName).Any();
                }
                //-------------------------
                private DelegateItemDeleted _ItemDeleted;
                public override event DelegateItemDeleted EventItemDeleted
                {
                    add { _ItemDeleted += value; }
                    remove { _ItemDeleted -= value; }
                }
                public void TEST_ItemDeleted(object sender, iDataItem deletedItem) { if (_ItemDeleted != null) _ItemDeleted(sender, deletedItem); }
                public bool TEST_IsRegisteredToItemDeleted(string handlerName)
                {
                    if (_ItemDeleted == null) return false;

                    Delegate[] delegates = _ItemDeleted.GetInvocationList();
                    return delegates.Where(e => e.Method.Name == handlerName).Any();
                }
                //-------------------------
                private DelegateValueChanged _ValueChanged;
                public override event DelegateValueChanged EventValueChanged
                {
                    add { _ValueChanged += value; }
                    remove { _ValueChanged -= value; }
                }
                public bool TEST_IsRegisteredToValueChanged(string handlerName)
                {
                    if (_ValueChanged == null) return false;

                    Delegate[] delegates = _ValueChanged.GetInvocationList();
                    return delegates.Where(e => e.Method.Name == handlerName).Any();
                }
                //-------------------------
                #endregion

                /// <summary>This Property controls the access to the Project items</summary>
                public override iProjectGet Get { get { return ProjectGet_Test; } }
                public ProjectGetStub ProjectGet_Test = new ProjectGetStub();
                public List<iDataItem> UpdatedItems_Test = new List<iDataItem>();
                //--------------------------------------------------
                public IProjectGetMain GetMain
                {
                    get { throw new NotImplementedException(); }
                }
                //--------------------------------------------------
                public ProjectStub() : base("Cyvofen_Id_Dev_0_Master") { ProjectDebug = new ProjectDebugStub(); }
                //--------------------------------------------------
                /// <summary>copy from interface</summary>
                /// <param name="itemToUpdate">the iDataItem to update</param>
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    UpdatedItems_Test.Add(itemToUpdate);
                    return null;
                }
                public override IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    UpdatedItems_Test.AddRange(itemsToUpdate);
                    return null;
                }
                //--------------------------------------------------
                #region Unused
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore VerificationCore
                {
                    get { throw new NotImplementedException(); }
                }
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
                {
                    get { throw new NotImplementedException(); }
                }
                ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore> Cyvofen.Core.Interfaces.ProjectInterfaces.IHaveCombinations.CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }
                Cyvofen.Core.Interfaces.VerificationProjectInterfaces.IVerificationMain Cyvofen.Fmsc.Projects.Interfaces.IHaveVerificationMain.VerificationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ShowDemoOverlay
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                public void RemoveCombinationProject(ICombinationProject combinationProject)
                {
                    throw new NotImplementedException();
                }

                public CombinationProject NewCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public void ImportCombination(ICombinationProject combinationPrj)
                {
                    throw new NotImplementedException();
                }

                public IProjectDataModul GetDataSetModul()
                {
                    throw new NotImplementedException();
                }
                #endregion



                #region Project get Testklasse
                public class ProjectGetStub : iProjectGet
                {
                    /// <summary>This Property controls the access to the ProjectDataItem</summary>
                    public iProjectGetProjectDataItem ProjectDataItem
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveCombinationInput</summary>
                    public iProjectGetPassiveCombinationInput PassiveCombinationInput
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveCombinationOutput</summary>
                    public iProjectGetPassiveCombinationOutput PassiveCombinationOutput
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveCombination</summary>
                    public iProjectGetPassiveCombinations PassiveCombination
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the ActiveText</summary>
                    public iProjectGetActiveText ActiveText
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveText</summary>
                    public iProjectGetPassiveText PassiveText
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassivePort</summary>
                    public iProjectGetPassivePort PassivePort
                    {
                        get { return PassivePort_Test; }
                    }
                    /// <summary>This Property controls the access to the ProjectObject</summary>
                    public iProjectGetProjectObject ProjectObjectItem
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveFlag</summary>
                    public iProjectGetPassiveFlag PassiveFlag
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the ActiveNetSegment</summary>
                    public IProjectGetActiveNetSegment ActiveNetSegment
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveModul</summary>
                    public iProjectGetPassiveAppModule PassiveAppModul
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the PassiveDevice</summary>
                    public iProjectGetPassiveDevice PassiveDevice
                    {
                        get { return PassiveDevice_Test; }
                    }
                    /// <summary>This Property controls the access to the ActiveConnector</summary>
                    public iProjectGetActiveConnector ActiveConnector
                    {
                        get { throw new NotImplementedException(); }
                    }
                    /// <summary>This Property controls the access to the ActivePort</summary>
                    public iProjectGetActivePort ActivePort
                    {
                        get { return ActivePort_Test; }
                    }
                    public iProjectGetBaseObject BaseObject
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public IProjectGetResources Resources
                    {
                        get { return Resources_Test; }
                    }
                    public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                    {
                        get { throw new NotImplementedException(); }
                    }
                    public iProjectGetCombinationProject CombinationProject
                    {
                        get { throw new NotImplementedException(); }
                    }
                    public IProjectGetAppConfigItem AppConfigItem
                    {
                        get { throw new NotImplementedException(); }
                    }
                    public iProjectGetDeviceInitDataInput DeviceInitDataInput
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                    {
                        get { throw new NotImplementedException(); }
                    }


                    public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public IProjectGetDeviceConfigData DeviceConfigData
                    {
                        get { throw new NotImplementedException(); }
                    }
                    //-------------------------
                    public ProjectGetPassivePortStub PassivePort_Test = new ProjectGetPassivePortStub();
                    //-------------------------
                    public ProjectGetPassiveDeviceStub PassiveDevice_Test = new ProjectGetPassiveDeviceStub();
                    //-------------------------
                    public ProjectGetActivePortStub ActivePort_Test = new ProjectGetActivePortStub();
                    //-------------------------
                    public ProjectGetResourcesStub Resources_Test = new ProjectGetResourcesStub();
                }
                public class ProjectGetResourcesStub : IProjectGetResources
                {
                    public IResourceItem[] All
                    {
                        get { return new IResourceItem[] { }; }
                    }

                    public IResourceItem[] AllGlobalOfCombination(string combinationName)
                    {
                        throw new NotImplementedException();
                    }

                    public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                    {
                        throw new NotImplementedException();
                    }

                    public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                    {
                        throw new NotImplementedException();
                    }

                    public IResourceItem ByIndex(int Index)
                    {
                        throw new NotImplementedException();
                    }

                    public int CountOfType(ResourceType resType)
                    {
                        throw new NotImplementedException();
                    }
                }
                #region PassivDeviceProjectGetStub

                public class ProjectGetPassiveDeviceStub : Cyvofen.Core.Interfaces.iProjectGetPassiveDevice
                {
                    public iPassiveDevice ByIndex(int index)
                    {
                        return PassiveDevicesAll_Test.Where(pd => pd.Index == index).FirstOrDefault();
                    }

                        
                    public List<iPassiveDevice> All()
                    {
                        return PassiveDevicesAll_Test;
                    }

                    public List<iPassiveDevice> WithStatus(iStatus status)
                    {
                        throw new NotImplementedException();
                    }

                    public int Count
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public int[] UsedDeviceNr
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public List<iPassiveDevice> PassiveDevicesAll_Test = new List<iPassiveDevice>();
                }
                #endregion
                #region PassivePortProjectGetStub
                public class ProjectGetPassivePortStub : Cyvofen.Core.Interfaces.iProjectGetPassivePort
                {
                    public List<iPassivePort> All()
                    {
                        return PassivePortAll_Test;
                    }

                    public List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
                    {
                        throw new NotImplementedException();
                    }

                    public iPassivePort ByIndex(int index)
                    {
                        return PassivePortAll_Test.Where(pp => pp.Index == index).FirstOrDefault();
                    }

                    public List<iPassivePort> OfAppModulesAndCombinations()
                    {
                        throw new NotImplementedException();
                    }

                    public List<iPassivePort> WithStatus(iStatus status)
                    {
                        throw new NotImplementedException();
                    }

                    public iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
                    {
                        throw new NotImplementedException();
                    }

                    public List<iPassivePort> PassivePortAll_Test = new List<iPassivePort>();
                }
                #endregion
                #region ActivePortProjectGetStub
                public class ProjectGetActivePortStub : ProjectGetActivePort_StubTemplate
                {
                    public override List<iActivePort> All()
                    {
                        return ActivePortAll_Test;
                    }

                    public override iActivePort ByIndex(int index)
                    {
                        iActivePort act = ActivePortAll_Test.Where(a => a.Index == index).FirstOrDefault();
                        return act;
                    }

                    public List<iActivePort> ActivePortAll_Test = new List<iActivePort>();
                }
                #endregion
                #endregion
                #region PassivePortStub
                private class PassiveDeviceStub : PassiveDeviceStubTemplate
                {
                }
                #endregion
                #endregion
            }
            private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                public List<iBaseObject> BaseObjects_Test = new List<iBaseObject>();

                public int Test_MasterDeviceId = -2;

                public override iBaseObject[] AllowedBaseObjects
                {
                    get
                    {
                        return BaseObjects_Test.ToArray();
                    }
                }
                public override IBaseIdObject Find(string baseObjectID)
                {
                    IBaseIdObject ret;
                    foreach (iBaseObject bo in BaseObjects_Test)
                    {
                        ret = bo.Find(baseObjectID);
                        if (ret != null)
                            return ret;
                    }
                    return null;
                }

                public override void NewMasterDeviceSet(int MasterDeviceUID)
                {
                    Test_MasterDeviceId = MasterDeviceUID;
                }
            }

            
            public class BaseObjectStub : BaseObjectStubTemplate
            {
                public override IBaseIdObject Owner
                {
                    get { return null; }
                }
                public override IBaseIdObject Find(string Id)
                {
                    if (this.Id == Id)
                        return this;

                    foreach (iBasePort port in Ports)
                        if (port.Id == Id)
                            return port;

                    return null;
                }
            }
            public class BaseDeviceStub : BaseDeviceStubTemplate
            {
                public iBasePort[] Ports_TEST;
                public override iBasePort[] Ports
                {
                    get
                    {
                        return Ports_TEST;
                    }
                }
                public override IBaseIdObject Find(string Id)
                {
                    if (this.Id == Id)
                        return this;

                    foreach (iBasePort port in Ports)
                        if (port.Id == Id)
                            return port;

                    return null;
                }
            }
            public class usbActionsStub : IBaseUsbActions
            {
                public bool CanEraseUserArea
                {
                    get;
                    private set;
                }

                public bool CanLiveDebugStream
                {
                    get;
                    private set;
                }

                public bool CanOpenProject
                {
                    get;
                    private set;
                }

                public bool CanReadErrorLog
                {
                    get;
                    private set;
                }

                public bool CanReadHistoryLog
                {
                    get;
                    private set;
                }

                public bool CanSaveProject
                {
                    get;
                    private set;
                }
                
                public uint Test_DeviceUniqueId;

                public uint DeviceUniqueId
                {
                    get { return Test_DeviceUniqueId; }
                    private set { Test_DeviceUniqueId = value; }
                }

                public bool CanEditDeviceNr
                {
                    get { throw new NotImplementedException(); }
                }
            }
            public class BaseDeviceMasterStub : BaseDeviceStub, iBaseDeviceMaster
            {
                public IBaseUsbActions Test_UsbActions;
                public override IBaseUsbActions UsbActions
                {
                    get { return Test_UsbActions; }
                    set { Test_UsbActions = value; }
                }

                public iBaseResources[] Resources
                {
                    get { throw new NotImplementedException(); }
                }
            }

            public class BaseIdOBjectStub : IBaseIdObject
            {
                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }

            private class PassiveDeviceStub : PassiveDeviceStubTemplate
            {
            }
            private class BaseLayoutStub : Cyvofen.Fmsc.BaseObjects.BaseLayoutStubTemplate  {  }
            private class PassivePortStub : PassivePortStubTemplate
            {
                public override string TableName
                {
                    get
                    {
                        return Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name;
                    }
                    set
                    {
                        base.TableName = value;
                    }
                }
            }
            private class ActivePortStub : ActivePortStubTemplate
            {
                private string _Id;
                public ActivePortStub(string id)
                {
                    _Id = id;
                }
                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }
                public iPassivePort TEST_Owner;
                public override iPassivePort Owner
                {
                    get
                    {
                        return TEST_Owner;
                    }
                }
            }
            private class PassiveTextStub : iPassiveText
            {

                #region iPassiveText Member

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

                public string ID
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

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public iId_Item Owner
                {
                    get { throw new NotImplementedException(); }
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

                public string Text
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

                public string Text_Original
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
                #endregion

                #region iDataItem Member
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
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
                #endregion
            }
            private class BasePortStub : BasePortStubTemplate
            {
                public BasePortStub(string id, IBaseIdObject owner)
                {
                    this.Id = id;
                    this.Owner = owner;
                    this.Texts = new BaseTextStub[] { new BaseTextStub() };
                    this.Connectors = new BaseConnectorStub[] { new BaseConnectorStub() };
                }


            }
            private class BaseTextStub : BaseTextStubTemplate
            {
 
            }
            private class BaseConnectorStub : BaseConnectorStubTemplate
            {
                public BaseConnectorStub()
                {
                    this.Position = new BasePositionStub() { Value = new GridPoint(1, 1) };
                    this.Texte = new BaseTextStub[] { new BaseTextStub() };
                }
            }
            private class BasePositionStub : BasePositionStubTemplate
            {
                
            }
            private class PassiveAppModuleStub : PassiveAppModuleStubTemplate
            {

            }
            //--------------------------------------------------
            private class ProjectDebugStub : ProjectDebugStubTemplate { }
            #endregion Test data (stubs etc..)
        }
        #endif
        #endregion
    }
    #endregion Simulation Project

}
