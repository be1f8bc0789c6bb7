/*
 * Ties a design project to a verification combination plugin and turns finished router paths into
 * connected nets. Both constructors require an owner and keep the first IBaseCombination from the
 * base object provider. The copy constructor also loads the project data from a stream and finds
 * the verification combination whose name matches. The route handler merges or allocates a net
 * number, spreads one shared source flag over every connector and segment of that net, builds
 * segments from the path, sends all changes through Update and then starts the next router.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    public class CombinationProject : ProjectWithVerification, ICombinationProject
    {

        /// <summary>
        /// Error configuration read from an embedded XML resource of this assembly; every
        /// constructor failure wraps an Error built from it, so it must be ready before any
        /// constructor body runs.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml")
            , "CallaTia"
            , 218u);


        /// <summary>
        /// Takes the verification combination directly; the owner check runs before any property is
        /// set, so a failure leaves nothing half assigned.
        /// </summary>
        public CombinationProject(IMainProject owner
            , iBaseObjectProvider baseObjectProvider
            , iBaseLayout layout, Size fieldSize
            , ILog log
            , IVerificationCombination verificationPrj
            )
            : base(baseObjectProvider, layout, fieldSize, log)
        {
            if (owner == null)
            {
                ErrorConfig EC = _EC;
                uint errorCode = 2;  //Setzen von ungültigem Objekt
                throw new FE_ErrorException(new Error(EC, 1, errorCode));
            }

            Owner = owner;
            this.VerificationProject = verificationPrj;  //das Designprojekt muss abgetrennt werden

            // OfType is evaluated lazily, so Any and First each enumerate the provider; with two
            // combinations present, only the first is kept.
            IEnumerable<IBaseCombination> combinations = baseObjectProvider.AllBaseObjects.OfType<IBaseCombination>();
            if (!combinations.Any())
            {
                ErrorConfig EC = _EC;
                uint errorCode = 2;  //Setzen von ungültigem Objekt
                throw new FE_ErrorException(new Error(EC, 2, errorCode));
            }
            BaseCombination = combinations.First();
        }

        /// <summary>
        /// Kopier-Konstruktor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="baseObjectProvider"></param>
        /// <param name="layout"></param>
        /// <param name="log"></param>
        /// <param name="fieldSize"></param>
        /// <param name="projectDataStream"></param>
        public CombinationProject(IMainProject owner
            , iBaseObjectProvider baseObjectProvider
            , iBaseLayout layout
            , Size fieldSize
            , ILog log
            , int version
            , List<ICombinationCore> verificationCombinations
            , MemoryStream projectDataStream
            , IModul_DataSet_Converter datasetConverter
            , out List<String> missingObjects)
            : base(baseObjectProvider, layout, fieldSize, log)
        {
            // Unlike the other constructor, this one gets the verification combination by name, so
            // the project data has to be loaded before the lookup.
            if (owner == null)
            {
                ErrorConfig EC = _EC;
                uint errorCode = 1;  //Setzen von ungültigem Objekt
                throw new FE_ErrorException(new Error(EC, 2, errorCode));
            }

            //eigentlicher Konstruktor

            Owner = owner;

            // Settings rows are cleared before the converter configures the dataset and loads the
            // stream; Name is read from Settings[0], so the lookup below only sees the loaded name
            // because SetProjectData runs first.
            _pProjectDataSet.Settings.Rows.Clear();
            datasetConverter.ConfigureDataset(_pProjectDataSet);
            datasetConverter.SetProjectData(this, projectDataStream);

            // The first combination with an equal name wins; if it does not implement
            // IVerificationCombination the cast yields null and it fails exactly like no match.
            var verificationCombination = verificationCombinations.FirstOrDefault(c => c.Name == Name) as IVerificationCombination;

            if (verificationCombination == null)
            {
                ErrorConfig EC = _EC;
                uint errorCode = 1;  //Setzen von ungültigem Objekt
                throw new FE_ErrorException(new Error(EC, 1, errorCode));
            }

            //das ist der Kernstoff
            VerificationProject = verificationCombination;  //das Designprojekt muss abgetrennt werden
            //Ergänzt für Bauteilnamen im Projekt 050420161317 --> Serie Kopieren / Neuladen
            IEnumerable<IBaseCombination> combinations = baseObjectProvider.AllBaseObjects.OfType<IBaseCombination>();
            if (!combinations.Any())
            {
                ErrorConfig EC = _EC;
                uint errorCode = 1;  //Setzen von ungültigem Objekt
                throw new FE_ErrorException(new Error(EC, 3, errorCode));
            }
            // Only the first base combination is kept, the same as in the other constructor.
            BaseCombination = combinations.First();

            // missingObjects is filled by RecoverData for the caller, and the version upgrades
            // below run only when it returns true.
            if (RecoverData(out missingObjects))
            {
                // Upgrades stack by version: version 5 re-inserts both passive ports and app
                // configs, version 7 only passive ports, and version 8 or higher neither.
                if (version < 8)
                {
                    //neuladen der Verbindungen (raus in den übergeordneten Konstruktor)
                    var passivePorts = this.Get.PassivePort.All();
                    VerificationProject.InsertToDataBase(passivePorts.ToArray());
                }
                if (version < 6)
                {
                    var appConfigs = this.Get.AppConfigItem.All();
                    VerificationProject.InsertToDataBase(appConfigs.ToArray());
                }
            }
        }

        //Relationale Datenbank*****************************************
        /// <summary>
        /// Zugriff auf das Plugin welches die verifizierten Daten verwaltet
        /// </summary>
        public IVerificationCombination VerificationProject
        {
            get;
            private set;
        }

        /// <summary>
        /// Overrides the base property, which throws NotImplementedException, so that the Name
        /// setter and processItem in the base class reach this verification plugin.
        /// </summary>
        public override IProjectCore VerificationCore
        {
            get
            {
                return VerificationProject;
            }
        }

        //Event-Implementation*******************
        protected override void handler_Router_Finished(object sender
            , string name
            , List<GridPoint> result
            , GridPoint startPoint
            , int startNet
            , GridPoint endPoint
            , int targetNet)
        {
            // If the sender is not a Router, nothing is done at all, and no next router is started
            // either.
            Router thisRouter = sender as Router;
            if (thisRouter != null)
            {

                // An empty path skips all net handling, but the next router is still started at
                // the end.
                if (result.Count > 0)
                {
                    bool setNeedSource = false;
                    bool startStartPoint = false;
                    bool endEndPoint = false;
                    int newNet = -1;
                    List<IActiveNetSegment> allotedActiveNets = new List<IActiveNetSegment>();
                    List<iActiveConnector> alotedActiveConnector = new List<iActiveConnector>();
                    //Kreuzung wird auf ActiveNetSegmenten bestimmt

                    iActiveConnector startPointConnector = this.Get.ActiveConnector.AtGridPoint(result[0]);
                    // Either endpoint connector may be null when no connector lies on that grid
                    // point; the code below checks both before use.
                    iActiveConnector endPointConnector = this.Get.ActiveConnector.AtGridPoint(result[result.Count - 1]);


                    //Überschneidungen in Kreuzungspunkten versorgen für Stromversorgung
                    List<IActiveNetSegment> analyseSegmentStart = this.Get.ActiveNetSegment.AtGridPoint(result[0]);
                    // One segment at an endpoint is split there; two segments mean the point is
                    // recorded as a crossing; zero or more than two leave the point untouched.
                    List<IActiveNetSegment> analyseSegmentEnd = this.Get.ActiveNetSegment.AtGridPoint(result[result.Count - 1]);

                    //auf this.ActiveNetSegement am Startpunkt suchen, falls eine Kreuzung entdeckt wird!
                    if (analyseSegmentStart.Count == 1)
                    {
                        //aufsplitten
                        var temp = analyseSegmentStart[0].SplitSegment(result[0], true);
                        // A failed split is only written to debug output and routing goes on.
                        if (temp == null)
                            Debug.WriteLine("Teilen des ActiveNetSegments " + analyseSegmentStart[0].Index + " nicht erfolgreich");
                    }
                    else if (analyseSegmentStart.Count == 2)
                    {
                        CrossingPoints.Add(result[0]);
                        //ist bereits ein Kreuzungspunkt; wird beim Spannungsmodul behandelt
                    }

                    //auf this.ActiveNetSegement am Endpunkt suchen, falls eine Kreuzung entdeckt wird!
                    if (analyseSegmentEnd.Count == 1)
                    {
                        //aufsplitten
                        var temp = analyseSegmentEnd[0].SplitSegment(result[result.Count - 1], true);
                        if (temp == null)
                        {
                            Debug.WriteLine("Teilen des ActiveNetSegments " + analyseSegmentEnd[0].Index + " nicht erfolgreich");
                        }

                    }
                    else if (analyseSegmentEnd.Count == 2)
                    {
                        CrossingPoints.Add(result[result.Count-1]);
                        //ist bereits ein Kreuzungspunkt; wird beim Spannungsmodul behandelt
                    }

                    // A combination connector at either end decides both how a single existing net
                    // is handled and which resource call draws a new net.
                    bool searchSource = (startPointConnector != null && startPointConnector.IsCombinationConnector);
                    if (!searchSource)
                        searchSource = (endPointConnector != null && endPointConnector.IsCombinationConnector);

                    // Stays true only when both nets are -1, or when the single-net branch gives
                    // its net back below.
                    bool newNetFlag = true;
                    // Two different existing nets are merged. By default the lower number
                    // survives, e.g. nets 7 and 3 give newNet 3 and oldNet 7, but an internal net
                    // is always kept in preference to the other (the start's when both are).
                    if (startNet != -1 && targetNet != -1 && startNet != targetNet)
                    {
                        //zwei unterschiedliche Nets stecken jetzt vorne und müssen zusammengeführt werden
                        newNetFlag = false;
                        newNet = Math.Min(startNet, targetNet);
                        // Worked example: startNet 7 and targetNet 3 give newNet 3 and oldNet 7
                        // unless one of them is internal.
                        int oldNet = Math.Max(startNet, targetNet);
                        if (this != null)
                        {
                            // Both flags must be known; a missing resource for either net throws
                            // before any net is changed.
                            var startInternFlag = _ProjectResources.GetResourceInternalFlag(startNet);
                            var targetInternFlag = _ProjectResources.GetResourceInternalFlag(targetNet);
                            //der interne Ressourcenmanager kann natürlich auch null sein =>IntegerResource.IRState:kann auftreten
                            if (!startInternFlag.HasValue || !targetInternFlag.HasValue)
                                throw new NullReferenceException("Resourcen nicht gefunden");

                            if(startInternFlag.Value)
                            {
                                oldNet = targetNet;
                                newNet = startNet;
                            }
                            else if (targetInternFlag.Value)
                            {
                                oldNet = startNet;
                                newNet = targetNet;
                            }
                        }

                        // Members of both nets are collected under their old numbers first, so
                        // that the loops further down can renumber all of them to newNet.
                        alotedActiveConnector.AddRange(this.Get.ActiveConnector.WithNet(oldNet));
                        // The first element of each non-empty list stands for the whole net's
                        // source state.
                        if (alotedActiveConnector.Count != 0 && alotedActiveConnector[0].Has_Source)
                            setNeedSource = true;

                        allotedActiveNets.AddRange(this.Get.ActiveNetSegment.OfNet(oldNet));
                        // Any of the four checks can set the flag, so the merged net has a source
                        // if either of its parts had one.
                        if (allotedActiveNets.Count != 0 && allotedActiveNets[0].HasSource)
                            setNeedSource = true;

                        //bereits vorhandene zum neuen Net hinzufügen
                        List<iActiveConnector> oldAcs = this.Get.ActiveConnector.WithNet(newNet);
                        if (oldAcs.Count != 0 && oldAcs[0].Has_Source)
                            setNeedSource = true;

                        alotedActiveConnector.AddRange(oldAcs);
                        List<IActiveNetSegment> oldANets = this.Get.ActiveNetSegment.OfNet(newNet);
                        if (oldANets.Count != 0 && oldANets[0].HasSource)
                            setNeedSource = true;

                        // oldNet is handed back to the resource manager after this, since none of
                        // its members keeps that number.
                        allotedActiveNets.AddRange(oldANets);
                        //damit kein Eintrag zuviel vorhanden ist
                        _ProjectResources.Return(oldNet);
                    }
                    else if (startNet != -1 || targetNet != -1)
                    {
                        //kleines aber feines Layer-Bug-Fix                         
                        newNetFlag = false;

                        //favorisiere immer das höhere Net, so muss die Bubble im Concept
                        //im Gegensatz zu unten nur den Connector bearbeiten
                        newNet = Math.Max(startNet, targetNet);
                        // With a combination connector at an end and a net that is not internal,
                        // the net number is given back and a fresh internal one is drawn below;
                        // the members of the old net are still collected under its number first.
                        if (searchSource)
                        {
                            //berechne den Status dieses Nets falls der NetConnector noch nicht zugewiesen worden sind
                            var netStatus = _ProjectResources.GetResourceInternalFlag(newNet);
                            if (netStatus.HasValue && !netStatus.Value)
                            {
                                _ProjectResources.Return(newNet);
                                newNetFlag = true;
                            }
                        }

                        //bereits vorhandene zum neuen Net hinzufügen
                        List<IActiveNetSegment> oldANets = this.Get.ActiveNetSegment.OfNet(newNet);
                        // Worked example: startNet -1 and targetNet 4 give newNet 4; when both
                        // ends carry the same net, Math.Max returns that net.
                        if (oldANets.Count > 0)
                        {
                            allotedActiveNets.AddRange(oldANets);
                            if (oldANets[0].HasSource)
                                setNeedSource = true;
                        }
                        List<iActiveConnector> oldACs = this.Get.ActiveConnector.WithNet(newNet);
                        if (oldACs.Count > 0)
                            alotedActiveConnector.AddRange(oldACs);
                    }

                    if (newNetFlag)
                    {
                        //für jede Leiterbahn neue Resource ziehen
                        bool internResource = true;
                        // Without a combination connector at either end, GetNew is called; with
                        // one, GetNewInternal is called.
                        if (searchSource)
                        {
                            internResource = false;
                        }

                        if (internResource)
                        {
                            newNet = Resources.GetNew(ResourceType.Memory);
                        }
                        else
                        {
                            newNet = Resources.GetNewInternal(ResourceType.Memory);
                        }
                    }

                    // Endpoint connectors join the net, are marked Connected, and their own
                    // Has_Source can raise the shared flag.
                    if (startPointConnector != null)
                    {
                        alotedActiveConnector.Add(startPointConnector);
                        if (startPointConnector.Has_Source)
                            setNeedSource = true;

                        startStartPoint = true;
                        startPointConnector.Connected = true;
                    }
                    if (endPointConnector != null)
                    {
                        alotedActiveConnector.Add(endPointConnector);
                        if (endPointConnector.Has_Source)
                            setNeedSource = true;

                        endEndPoint = true;
                        endPointConnector.Connected = true;
                    }
                    //der UpdateLock ist beim selben Datafield nicht hilfreich
                    foreach (iActiveConnector acItem in alotedActiveConnector)
                    {
                        acItem.Net = newNet;
                        acItem.NeedRouting = false;
                        // Has_Source is overwritten with the combined flag, so a connector can
                        // also lose its flag if no member of the net had a source.
                        acItem.Has_Source = setNeedSource;
                    }

                    foreach (IActiveNetSegment aNetItem in allotedActiveNets)
                    {                        
                        aNetItem.Net = newNet;
                        aNetItem.HasSource = setNeedSource;
                    }
                    
                    //neues ActiveNetSegment erstellen auf Grundlage der Berechnung
                    List<IActiveNetSegment> resultANets = new List<IActiveNetSegment>();
                    // A path of n points gives n-1 segments; each Width and Height is the signed
                    // step to the next point, e.g. (2,3) to (5,3) gives Width 3 and Height 0.
                    for (int x = 0; x < result.Count - 1; x++)
                    {
                        IActiveNetSegment NetSegTemp = new ActiveNetSegment();
                        NetSegTemp.Position = result[x];
                        NetSegTemp.Net = newNet;
                        NetSegTemp.HasSource = setNeedSource;
                        NetSegTemp.Width = result[x + 1].X - result[x].X;
                        NetSegTemp.Height = result[x + 1].Y - result[x].Y;
                        resultANets.Add(NetSegTemp);
                    }

                    if (startStartPoint)
                    {
                        // The first segment is fixed when a connector sits on the start point.
                        if(resultANets.Count != 0)
                            resultANets[0].Fix = true;
                    }
                    if (endEndPoint)
                    {
                        if(resultANets.Count != 0)
                        {
                            IActiveNetSegment netSegToTranslate = resultANets[resultANets.Count - 1];
                            netSegToTranslate.Fix = true;
                            // The last segment is moved to its own end point and shrunk to a unit
                            // step back along its direction, e.g. position (2,3) with Width 3
                            // becomes position (5,3) with Width -1 and Height 0.
                            GridPoint newPosition = new GridPoint(netSegToTranslate.X + netSegToTranslate.Width, netSegToTranslate.Y + netSegToTranslate.Height);
                            int xDir = 0;
                            if (netSegToTranslate.Width != 0)
                                xDir = (netSegToTranslate.Width < 0 ? 1 : -1);
                            int yDir = 0;
                            if (netSegToTranslate.Height != 0)
                                yDir = (netSegToTranslate.Height < 0 ? 1 : -1);

                            netSegToTranslate.Position = newPosition;
                            netSegToTranslate.Width = xDir;
                            netSegToTranslate.Height = yDir;
                        }
                    }
                    // The second Update argument is true only when the router queue is empty; path
                    // segments are passed only when there are any.
                    if (resultANets.Count == 0)
                    {
                        Update(alotedActiveConnector.ToArray(), (thisRouter.RouterQueueCount == 0));
                        Update(allotedActiveNets.ToArray(), (thisRouter.RouterQueueCount == 0));
                    }
                    else
                    {
                        Update(alotedActiveConnector.ToArray(), (thisRouter.RouterQueueCount == 0));
                        Update(allotedActiveNets.ToArray(), (thisRouter.RouterQueueCount == 0));
                        Update(resultANets.ToArray(), (thisRouter.RouterQueueCount == 0));
                    }
                }
                // Runs on every path from a Router, whether it was empty or not.
                thisRouter.StartNextRouter();
            }
        }

        /// <summary>
        /// The public setter allows the owner to be replaced after construction; only the
        /// constructors check it for null.
        /// </summary>
        public IMainProject Owner
        {
            get;
            set;
        }

        public iBaseObject BaseCombination
        {
            get;
            private set;
        }

    }
}
