
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using ac = Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Data.Active
{
	/// <summary>
	/// Diese Klasse stellt einen aus dem <see cref="BaseObjects.HardwareBase"/> 
	/// erzeugbaren Connector für die Kopplung an ein <c>Net</c> dar.
	/// </summary>
	public class ActiveConnector : ImageItem, ac.iActiveConnector
	{
		#region EventHandling
        /// <inheritdoc />
        public event Action<bool> Event_SourceFlagChanged;
		#endregion
		#region Structors
        /// <summary>
        /// Destructor
        /// </summary>
        ~ActiveConnector()
        {
            if (_ItemImage != null)
                _ItemImage.Value = null;
            if (_ItemSourceFlag != null)
            {
                _ItemSourceFlag.Event_ValueChanged -= _ItemSourceFlag_Event_ValueChanged;
            }
        }
        /// <summary>
        /// Konstruktor, der aus einem gegebenen <see cref="Core.Interfaces.iBaseConnector"/> erzeugt wird.
        /// </summary>
        /// <param name="myOwner">Der Besitzer dieses Items, gekapselt in einem <see cref="IActivePort"/></param>
        /// <param name="myBaseConnector">Der BaseConnector als Vorlage für dieses Item</param>
        public ActiveConnector(ac.iActivePort myOwner, ac.iBaseConnector myBaseConnector)
            : base(typeof(DataItemElementVerificationValue))
        {
            if (myOwner != null)
                _MyOwner = myOwner;
            else
                throw new FE_ErrorException(new Error(_EC, 1, 1));

            if (myBaseConnector == null)
                throw new FE_ErrorException(new Error(_EC, 2, 1));

            // Items initialisieren
            _ItemAddress = new DataItemElement(ColumnName_Address, (int)myBaseConnector.Address);
            _ItemConnected = new DataItemElementVerificationValue(ColumnName_Connected, false);
            _ItemDataType = new DataItemElement(ColumnName_DataType, myBaseConnector.DataType.ToString());
            _ItemForceConnect = new DataItemElement(ColumnName_ForceConnect, myBaseConnector.ForceConnect);
            _ItemHasSource = new DataItemElement(ColumnName_HasSource, false);
            _ItemSourceFlag = new DataItemElement(ColumnName_SourceFlag, false);
            _ItemNeedRouting = new DataItemElement(ColumnName_NeedRouting, false);
            _ItemID = new DataItemElementVerificationValue(ColumnName_ID, myBaseConnector.Id);
            _ItemInverted = new DataItemElementVerificationValue(ColumnName_Invert, false);
            _ItemDataDirection = new DataItemElement(ColumnName_DataDirection, myBaseConnector.DataDirection);
            _ItemIoLayId = new DataItemElement(ColumnName_IoLayId, String.Empty);
            _ItemHardwareType = new DataItemElement(ColumnName_HardwareType, myBaseConnector.HardwareType.ToString());
            if (myBaseConnector.DataDirection == BaseConnectorDataDirection.Quelle)
            {
                _ItemIsSource = new DataItemElement(ColumnName_IsSource, true);
                _ItemHasSource = new DataItemElement(ColumnName_HasSource, true);
            }
            else
            {
                _ItemIsSource = new DataItemElement(ColumnName_IsSource, false);
                _ItemHasSource = new DataItemElement(ColumnName_HasSource, false);
            }
            _ItemSourceFlag.Event_ValueChanged += _ItemSourceFlag_Event_ValueChanged;

            _ItemNet = new DataItemElementVerificationValue(ColumnName_NET, -1);
            _ItemUnit = new DataItemElement(ColumnName_Unit, String.Empty);
            _ItemValue = new DataItemElement(ColumnName_Value, String.Empty);
            _ItemConnectorLink = new DataItemElementVerificationValue(ColumnName_ConnectorLink, -1);

            _pItemsList.Add(_ItemAddress);
            _pItemsList.Add(_ItemConnected);
            _pItemsList.Add(_ItemDataDirection);
            _pItemsList.Add(_ItemDataType);
            _pItemsList.Add(_ItemForceConnect);
            _pItemsList.Add(_ItemHasSource);
            _pItemsList.Add(_ItemID);
            _pItemsList.Add(_ItemInverted);
            _pItemsList.Add(_ItemIoLayId);
            _pItemsList.Add(_ItemIsSource);
            _pItemsList.Add(_ItemSourceFlag);
            _pItemsList.Add(_ItemNeedRouting);
            _pItemsList.Add(_ItemNet);
            _pItemsList.Add(_ItemUnit);
            _pItemsList.Add(_ItemValue);
            _pItemsList.Add(_ItemConnectorLink);
            _pItemsList.Add(_ItemHardwareType);

            _pTableName = Table_Name;
            _pItemX.Value = myBaseConnector.Position.Value.X;
            _pItemY.Value = myBaseConnector.Position.Value.Y;
            _ActiveTexts = new List<ac.iActiveText>();
            foreach (ac.iBaseText bt in myBaseConnector.Texte)
            {
                if (bt.IsActive)
                    _ActiveTexts.Add(new ActiveText(this, bt));
            }
        }
        /// <summary>
        /// 	 Konstruktor, um ein <see cref="ActiveConnector"/> aus einem <see cref="Data.Active.ActiveSymbolData"/> zu erzeugen.
        /// </summary>
        /// <param name="initElements">
        /// Ein bereits existierendes <see cref="Cyvofen.Fmsc.Projects.Data.Items.DataItemElement"/>-Array, 
        /// das das erzeugte Element im <see cref="ObservableCollection<ac.iObservableItem>"/>  Items
        /// initialisiert.
        /// </param>
        /// <param name="correspondingProject">Bindung an <see cref="iProject"/>.</param>
        public ActiveConnector(DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject, typeof(DataItemElementVerificationValue))
        {
            #region Auf gültige Übergabe prüfen / _Item-Attribute setzen
            IDataItemElement connectorLinkElement = null;
            IDataItemElement idElement = null;
            IDataItemElement netElement = null;
            IDataItemElement invertedElement = null;
            IDataItemElement connectedElement = null;
            foreach (DataItemElement die in _pItemsList)
            {
                if (die.Name == ColumnName_Address)
                    _ItemAddress = die;
                else if (die.Name == ColumnName_ConnectorLink)
                    connectorLinkElement = die;
                else if (die.Name == ColumnName_Connected)
                    connectedElement = die;
                else if (die.Name == ColumnName_DataDirection)
                    _ItemDataDirection = die;
                else if (die.Name == ColumnName_DataType)
                    _ItemDataType = die;
                else if (die.Name == ColumnName_ForceConnect)
                    _ItemForceConnect = die;
                else if (die.Name == ColumnName_HasSource)
                    _ItemHasSource = die;
                else if (die.Name == ColumnName_SourceFlag)
                    _ItemSourceFlag = die;
				else if (die.Name == ColumnName_NeedRouting)
					_ItemNeedRouting = die;
                else if (die.Name == ColumnName_ID)
                    idElement = die;
                else if (die.Name == ColumnName_Invert)
                    invertedElement = die;
                else if (die.Name == ColumnName_IoLayId)
                    _ItemIoLayId = die;
                else if (die.Name == ColumnName_IsSource)
                    _ItemIsSource = die;
                else if (die.Name == ColumnName_NET)
                    netElement = die;
                else if (die.Name == ColumnName_Unit)
                    _ItemUnit = die;
                else if (die.Name == ColumnName_Value)
                    _ItemValue = die;
                else if (die.Name == ColumnName_HardwareType)
                    _ItemHardwareType = die;
                if (_ItemAddress != null
                    && connectorLinkElement != null
                    && connectedElement != null
                    && _ItemDataDirection != null
                    && _ItemDataType != null
                    && _ItemForceConnect != null
                    && _ItemNeedRouting != null
                    && _ItemSourceFlag != null
                    && _ItemHasSource != null
                    && idElement != null
                    && invertedElement != null
                    && _ItemIoLayId != null
                    && _ItemIsSource != null
                    && netElement != null
                    && _ItemUnit != null
                    && _ItemValue != null
                    && _ItemHardwareType != null
                    )
                    break;
            }

            if (connectorLinkElement != null
                && idElement != null
                && netElement != null
                && invertedElement != null
                && connectedElement != null
                )
            {
                _pItemsList.Remove(connectorLinkElement);
                _pItemsList.Remove(idElement);
                _pItemsList.Remove(netElement);
                _pItemsList.Remove(invertedElement);
                _pItemsList.Remove(connectedElement);
                _ItemConnectorLink = new DataItemElementVerificationValue(ColumnName_ConnectorLink, connectorLinkElement.Value);
                _ItemNet = new DataItemElementVerificationValue(ColumnName_NET, netElement.Value);
                _ItemID = new DataItemElementVerificationValue(ColumnName_ID, idElement.Value);
                _ItemInverted = new DataItemElementVerificationValue(ColumnName_Invert, invertedElement.Value);
                _ItemConnected = new DataItemElementVerificationValue(ColumnName_Connected, connectedElement.Value);
                _pItemsList.Add(_ItemConnectorLink);
                _pItemsList.Add(_ItemID);
                _pItemsList.Add(_ItemNet);
                _pItemsList.Add(_ItemInverted);
                _pItemsList.Add(_ItemConnected);
                _ItemSourceFlag.Event_ValueChanged += _ItemSourceFlag_Event_ValueChanged;
            }
            if (_ItemAddress == null
                || _ItemConnectorLink == null
                || _ItemConnected == null
                || _ItemDataDirection == null
                || _ItemDataType == null
                || _ItemForceConnect == null
                || _ItemNeedRouting == null
                || _ItemSourceFlag == null
                || _ItemHasSource == null
                || _ItemID == null
                || _ItemInverted == null
                || _ItemIoLayId == null
                || _ItemIsSource == null
                || _ItemNet == null
                || _ItemUnit == null
                || _ItemValue == null
                || _ItemHardwareType == null
                )
                throw new NotImplementedException();
            #endregion

            _pTableName = Table_Name;
        }
		#endregion
		#region EventHandling Source Flag.Value
        private void _ItemSourceFlag_Event_ValueChanged(object obj)
        {
            if (Event_SourceFlagChanged != null)
            {
                Event_SourceFlagChanged(this.Has_Source);
            }
        }
		#endregion
		#region Public Functions
       /// <summary>
       ///  UpdateHelperPre_This.
       /// </summary>
       /// <returns> 	 Ein Objekt, das den Zustand des Updateprozesses am Projekt enthält.</returns> 
		public override IUpdateResult UpdateHelperPre_This()
		{
            UpdateResult myResult = new UpdateResult(); // das Updateergebnis, das im Folgenden von diesem Item mit einem neuen Verändertem Item getauscht wird
            if(this.Index == 0 || this.Image == null)
            {
                this.setActiveConnectorGrafics();
                if (this.Index == 0 && this.MyOwner != null)
                {
                    this.BindIndex = this.MyOwner.Index;
                    this.BindTableName = this.MyOwner.TableName;
                    this.X = this.X + this.MyOwner.Position.X;
                    this.Y = this.Y + this.MyOwner.Position.Y;
                }
            }
            bool isFlag = this.IsFlag; // in funktion wiederholt abgefragt, deshalb einmal zwischenspeichern
            // Position verändert, darauf reagieren
            if (_pItemX.IsChanged || _pItemY.IsChanged)
            {
                if (this.Connected && this.ReRouteAtMove)
                {
                    List<iDataItem> toUpdate = new List<iDataItem>();
                    this.NeedRouting = true;
                    int x = (int)_pItemX.InitialValue;
                    int y = (int)_pItemY.InitialValue;
                    GridPoint gp = new GridPoint(x, y);
                    List<IActiveNetSegment> CurrentSegment = ((iProject)this.Project).Get.ActiveNetSegment.AtGridPoint(gp); // zu verschiebendes Segment-Item
                    if (CurrentSegment.Count == 1)
                    {
                        CurrentSegment[0].ToDelete = true; // muss schon hier auf löschen gesetzt werden, also, wenn RouteRequest ignoriert wird. Ansonsten verbleibt dieses Segment im Plan
                        CurrentSegment[0].NeedRoute = true;
                        if (!toUpdate.Contains(CurrentSegment[0]))
                            toUpdate.Add(CurrentSegment[0]);
                        if (isFlag)
                        {
                            ActiveNetSegment newNetSegment = new ActiveNetSegment();
                            newNetSegment.Net = CurrentSegment[0].Net;
							newNetSegment.Index = CurrentSegment[0].Index;
                            newNetSegment.Position = this.Position != CurrentSegment[0].Position
                                ? CurrentSegment[0].Position
                                : new GridPoint(CurrentSegment[0].X + CurrentSegment[0].Width, CurrentSegment[0].Y + CurrentSegment[0].Height);
                            newNetSegment.Width = x - newNetSegment.X;

                            List<iActiveConnector> touchedConnectors;
                            List<IActiveNetSegment> touchedNetSegments;
                            Boolean isNewNetRequired;
                            List<iActiveConnector> mergeConnectors;
                            List<IActiveNetSegment> mergeNetSegments;
                            Boolean mergeRequired;
                            Project proj = this.Project as Project;
                            proj.IsNewNetRequired(newNetSegment, out touchedConnectors, out touchedNetSegments, out isNewNetRequired,
                                out mergeConnectors, out mergeNetSegments, out mergeRequired);
                            if (mergeConnectors.Count + mergeNetSegments.Count != 0)
                            {
                                foreach (iActiveConnector ac in touchedConnectors)
                                {
                                    ac.NeedRouting = true;
                                    if (!toUpdate.Contains(ac))
                                        toUpdate.Add(ac);
                                }
                                foreach (IActiveNetSegment ans in touchedNetSegments)
                                {
                                    ans.ToDelete = true;
                                    ans.NeedRoute = true;
                                    if (!toUpdate.Contains(ans))
                                        toUpdate.Add(ans);
                                }
                            }
                            else
                                isFlag = false;
                        }
                        if (isFlag == false)
                        {
                            List<IActiveNetSegment> TouchedSegments = ((iProject)this.Project).Get.ActiveNetSegment.RelatedActiveNetSegments(CurrentSegment[0]); // die am CurrentSegment hängenden Segmente
                            foreach (IActiveNetSegment s in TouchedSegments)
                            {
                                s.ToDelete = true;
                                s.NeedRoute = true;
                                if (!toUpdate.Contains(s))
                                    toUpdate.Add(s);
                                if (s.Fix)
                                {
                                    iActiveConnector aconn = this.Project.GetCore.ActiveConnector.AtGridPoint(s.Position);
                                    if (aconn == null)
                                        throw new NotImplementedException("Erwarteten ActiveConnector nicht gefunden");
                                    aconn.NeedRouting = true;
                                    if (!toUpdate.Contains(aconn))
                                        toUpdate.Add(aconn);
                                }
                            }
                        }
                        if (myResult.NewRouteRequests == null)
                            myResult.NewRouteRequests = new List<int>();
                        if (!myResult.NewRouteRequests.Contains(this.Net))
                            myResult.NewRouteRequests.Add(this.Net);
                    }
                    else
                    {
                        if (!NeedRouting) // es wird kein neue Verdrahtung gewünscht, deshalb kann hier der Fall auftreten, dass bereits gelöschte (nicht gebundene) Verdrahtung kein segment mehr hier finden.
                        {
                            throw new NotImplementedException("ActiveConnector connected aber weder segment gefunden noch bereits bearbeitet");
                        }
                    }
                    if (toUpdate.Count != 0)
                        myResult.Merge(((iProject)this.Project).Update(toUpdate.ToArray(), false));
                }
            }

            if (isFlag)
            {
                if (ToDelete)
                {
                    Connected = false;
                    int net = Net;
                    List<iDataItem> toUpdate;
                    IUpdateResult processFlagResult = processFlag(out toUpdate);
                    myResult.Merge(processFlagResult);
                    processFlagResult = this._GebundenesProject.Update(toUpdate.ToArray());
                    myResult.Merge(processFlagResult);
                    if (net != -1 && this._GebundenesProject.Get.ActiveConnector.CountWithNet(net) == 1)
                    {
                        this._GebundenesProject.Resources.Return(net);
                    }
                }
                else
                {
                    if (_ItemHasSource.IsChanged && (Boolean)_ItemHasSource.Value)
                    {
                        iActiveConnector flag = this._GebundenesProject.Get.ActiveConnector.SubNetSource(this);
                        if (flag != null)
                        {
                            SourceFlag = true;
                        }
                    }
                    if (_ItemDataType.IsChanged)
                    {
                        this.setActiveConnectorGrafics();
                    }
                }
            }
            return myResult;
		}

        /// <summary>
        /// UpdateHelperPost_This.
        /// </summary>
        /// <param name="myResult"> 	 Das lokal aus diesem Item gemergete <see cref="IUpdateResult"/>.</param>
        /// <param name="mergedResult"> 	 Das vom <see cref="Projects.Data.Project"/> komplett gemergete <see cref="IUpdateResult"/>.</param>
        /// <returns>Das veränderte Ergebnis <paramref name="myResult"/>.</returns>
        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
		{
            List<iDataItem> toUpdate = new List<iDataItem>();
            // neu erzeugt
            if (myResult.NewItemAdded)
            {
                this.MyOwner.RequirementsCompleted = false;
                if (!this.Has_Source && this.IsFlag)
                {
                    List<iActiveConnector> connectors = this.Project.GetCore.ActiveConnector.WithSamePassivePort(this);
                    connectors.Remove(this);
                    Boolean hasToUpdate = false;
                    if (connectors.Count != 0)
                    {
                        if (connectors[0].Has_Source)
                        {
                            hasToUpdate = true;
                            this.Has_Source = true;
                        }
                        if (connectors[0].Net != -1)
                        {
                            hasToUpdate = true;
                            this.Net = connectors[0].Net;
                        }
                        if (connectors[0].Data_Type != this.Data_Type)
                        {
                            hasToUpdate = true;
                            this.Data_Type = connectors[0].Data_Type;
                        }
                        if (hasToUpdate)
                        {
                            myResult.Merge(((iProject)this.Project).Update(this, false));
                        }
                    }
                }

                if (this.ActiveTexts != null)
                {
                    myResult.Merge(((iProject)this.Project).Update(ActiveTexts.ToArray(), false));
                }
            }
            // wird gelöscht
            else if (ToDelete)
            {
                this.MyOwner.RequirementsCompleted = true;
                foreach (ac.iActiveText at in this.ActiveTexts)
                {
                    at.ToDelete = true;
                }
                if (Connected)
                {
                    List<IActiveNetSegment> segment = ((iProject)Project).Get.ActiveNetSegment.AtGridPoint(this.Position);
                    if (segment.Count != 0)
                    {
                        List<IActiveNetSegment> related = ((iProject)Project).Get.ActiveNetSegment.RelatedActiveNetSegments(segment[0]);
                        related.Add(segment[0]);
                        foreach (IActiveNetSegment ans in related)
                        {
                            ans.ToDelete = true;
                        }
                        myResult.Merge(((iProject)Project).Update(related.ToArray(), false));
                    }
                    if ((Is_Source == true || IsCombinationConnector) && myResult.NetsToValidate == null)
                        myResult.NetsToValidate = new Dictionary<int, bool>();
                    if (Is_Source == true || IsCombinationConnector)
                    {
                        if (!myResult.NetsToValidate.ContainsKey(Net))
                            myResult.NetsToValidate.Add(Net, !Is_Source && Has_Source);
                        else if (Is_Source == true)
                            myResult.NetsToValidate[Net] = false;
                    }
                }
                myResult.Merge(((iProject)Project).Update(ActiveTexts.ToArray(), false));
            }
            if (!ToDelete)
            {
                if (myResult.StatusChanged || myResult.ConnectedChanged || myResult.InvertChanged)
                {
                    this.setActiveConnectorGrafics();
                    toUpdate.Add(this);

                    if (!myResult.NewItemAdded)
                    {
                        if (myResult.ConnectedChanged)
                        {
                            List<iDataItem> toUpdate_other;
                            myResult.Merge(processFlag(out toUpdate_other));
                            if (toUpdate_other.Count != 0)
                                toUpdate.AddRange(toUpdate_other);
                            this.MyOwner.RequirementsCompleted = Connected;
                            if (ForceConnect)
                            {
                                ac.IBaseIdObject baseObjectWithItActiveSource = this.Project.BaseObjectProvider.Find(this.MyOwner.Id);
                                ac.IBaseIdObject realBaseObjectWithItActiveSource = baseObjectWithItActiveSource.Owner;
                                if (Connected)
                                {
                                    // dieser ist entweder Combination oder Modul ist am ActiveConnecotr passiv anliegend (in einer aktiven Instanz)
                                    if (realBaseObjectWithItActiveSource is IBaseCombination)
                                    {
                                        PassivePort.AppConfigCompleteSetzen(this._GebundenesProject as IMainProject, this);
                                    }
                                }
                                else // not Connected
                                {
                                    if (realBaseObjectWithItActiveSource is ac.IBaseAppModule)
                                    {
                                        ac.IBaseAppModule aam = realBaseObjectWithItActiveSource as ac.IBaseAppModule;
                                        if (aam.Configuration != null)
                                        {
                                            foreach (ac.IAppConfigElement ace in aam.Configuration.Elements)
                                            {
                                                ac.IConfigDezimal acd = ace as ac.IConfigDezimal;
                                                if (acd != null && acd.LinkedConnector != null
                                                    && acd.LinkedConnector != String.Empty && acd.LinkedConnector == this.Id)
                                                {
                                                    this.MyOwner.AppConfigCompleted = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // dieser ist entweder Combination oder Modul ist am ActiveConnecotr passiv anliegend (in einer aktiven Instanz)
                                    else if (realBaseObjectWithItActiveSource is IBaseCombination)
                                    {
                                        PassivePort.AppConfigCompleteSetzen(this._GebundenesProject as IMainProject, this);
                                    }
                                }
                            }
                        }
                    }
                    myResult.Merge(((iProject)this.Project).Update(toUpdate.ToArray(), false));
                }
            }
            // Falls die Position verändert wird, müssen auch sämtliche Texte verschoben werden.
            if (myResult.PositionChanged)
            {
                GridPoint p = this.Position;
                int dif_x = p.X - (int)myResult.OldPosition.X;
                int dif_y = p.Y - (int)myResult.OldPosition.Y;
                if (myResult.NewItemAdded)
                {
                    dif_x = 0;
                    dif_y = 0;
                }
                List<iActiveText> texts = this.ActiveTexts;
                foreach (iActiveText at in texts)
                {
                    at.X = at.X + dif_x;
                    at.Y = at.Y + dif_y;
                }
                myResult.Merge(((iProject)this.Project).Update(texts.ToArray(), false));
            }
            return myResult;
		}

        private IUpdateResult processFlag(out List<iDataItem> toUpdate)
        {
            UpdateResult myResult = new UpdateResult();
            toUpdate = new List<iDataItem>();
            if (this.IsFlag)
            {
                List<iActiveConnector> myConnectors =
                    this.Project.GetCore.ActiveConnector.WithSamePassivePort(this);
                // Verbindung geplant
                myConnectors.Remove(this);
                if (this.Connected)
                {
                    Boolean HasSourceFromOtherConnectorInNet = false;
                    foreach (iActiveConnector ac in myConnectors)
                    {
                        if (ac.Has_Source == false && this.Has_Source == true)
                        {
                            ac.Has_Source = true;
                        }
                        if (ac.SourceFlag == true)
                        {
                            HasSourceFromOtherConnectorInNet = true;
                        }
                        ac.Data_Type = this.Data_Type;
                        ac.Net = this.Net;
                    }
                    if (!HasSourceFromOtherConnectorInNet)
                        this.SourceFlag = this.Has_Source; // wenn in anderem Net (mit Source) vorhanden, dieses Net nicht mehr bestimmen
                    toUpdate.AddRange(myConnectors);
                }
                else // kein Verbindung geplant
                {
                    Boolean HasConnectedConnector = false;
                    // wenn keine Connections vorhanden, soll Net auf -1 gesetzt werden, ansonsten neue Net-Vergabe
                    int oldNet = -1;
                    Boolean hasSourceFromOtherConnectorInNet = false;
                    // nur zum durchsuchen teilnehmender Connections zur Erkennung nach noch connected Connectors
                    foreach (iActiveConnector ac in myConnectors)
                    {
                        if (ac.Connected)
                        {
                            HasConnectedConnector = true;
                            break;
                        }
                    }
                    // planen ob überhaupt was zu tun ist
                    if (!HasConnectedConnector)
                    {
                        foreach (iActiveConnector ac in myConnectors)
                        {
                            ac.Net = -1;
                            if (SourceFlag == true)
                            {
                                ac.Has_Source = false;
                            }
                            toUpdate.Add(ac);

                        }
                    }
                    // vorhandene Connections mit neuem Net versehen (SubNetBilden)
                    else
                    {
                        // dies erzeugt ein neues, einzigartiges Net
                        int newNetNr = ((iProject)Project).Resources.GetNew(ResourceType.Memory);
                        this.Net = newNetNr;
                        foreach (iActiveConnector ac in myConnectors)
                        {
                            toUpdate.Add(ac);
                            oldNet = ac.Net;
                            ac.Net = newNetNr;

                            if (ac.Has_Source && SourceFlag)
                            {
                                ac.Has_Source = false;
                            }

                            if (ac.Connected)
                            {
                                List<IActiveNetSegment> segments = ((iProject)Project).Get.ActiveNetSegment.AtGridPoint(ac.Position);
                                List<IActiveNetSegment> sublist = ((iProject)Project).Get.ActiveNetSegment.OfSubnet(segments[0]);
                                foreach (IActiveNetSegment ans in sublist)
                                {
                                    ans.Net = newNetNr;
                                    ans.HasSource = ac.Has_Source;
                                    toUpdate.Add(ans);
                                    if (ans.Fix)
                                    {
                                        iActiveConnector connector = Project.GetCore.ActiveConnector.AtGridPoint(ans.Position);
                                        if (connector.Index != ac.Index)
                                        {
                                            connector.Net = newNetNr;
                                            connector.Has_Source = ac.Has_Source;
                                            toUpdate.Add(connector);
                                        }
                                    }
                                }
                            }
                            if (ac.SourceFlag == true)
                            {
                                hasSourceFromOtherConnectorInNet = true;
                            }
                        }
                    }
                    if (this.SourceFlag == true)
                        this.SourceFlag = false;
                    if (hasSourceFromOtherConnectorInNet == true)
                    {
                        this.Has_Source = true;
                        myResult.NetsToValidate = new Dictionary<int, bool>();
                        myResult.NetsToValidate.Add(oldNet, false); // man weiß nicht ob das alte Netz, da es neu vergeben werden muss woanders noch eine Quelle benötigt, deshalb Prüfung durchführen lassen
                    }

                }
            }
            return myResult;
        }
		#endregion
		#region Functions
        /// <summary>
        /// setActiveConnectorGrafics.
        /// </summary>
        public void setActiveConnectorGrafics()
        {
            String ImageName = String.Empty;
            String layoutBackground = String.Empty;
            if (Data_Type == BaseConnectorDataType.Boolean.ToString())
            {
                ImageName = "Cyvofen_Id_Layout_ActiveConnector_Bool";
                layoutBackground = Inverted == false ? "Background" : "BackgroundInverted";
            }
            else if (Data_Type == BaseConnectorDataType.SignedDecimal.ToString())
            {
                ImageName = "Cyvofen_Id_Layout_ActiveConnector_Signed_Decimal";
                layoutBackground = "Background";
            }
            else if (Data_Type == BaseConnectorDataType.Decimal.ToString())
            {
                ImageName = "Cyvofen_Id_Layout_ActiveConnector_Decimal";
                layoutBackground = "Background";
            }
            else if (Data_Type == BaseConnectorDataType.Message.ToString())
            {
                ImageName = "Cyvofen_Id_Layout_ActiveConnector_Message";
                layoutBackground = "Background";
            }
            else
            {
                throw new InvalidDataException("ActiveConnector type " + Data_Type + " image not found in layout");
            }
            iBaseImage bi = _GebundenesProject.Layout.GetImage(ImageName, layoutBackground);
            Width = bi.GridSize.Width;
            Height = bi.GridSize.Height;
            Image = bi.Image(new Size(_GebundenesProject.FieldSize.Width * Width,
                                            _GebundenesProject.FieldSize.Height * Height));

            Color basicColor;
            String basicColorIndex = String.Empty;
            if (Status.Status_ConnectionNotAllowed)
                basicColorIndex = "ConnectionNotAllowed";
            else if (Status.Status_ConnectionAllowed)
            {
                basicColorIndex = "ConnectionAllowed";
            }
            else if (Status.Status_Select)
            {
                basicColorIndex = "Select";
            }

            if (String.IsNullOrEmpty(basicColorIndex))
            {
                if (Connected == true)
                    basicColorIndex = "Connected";
                else if (Connected == false && ForceConnect == true)
                    basicColorIndex = "MustConnect";
            }

            if (String.IsNullOrEmpty(basicColorIndex))
            {
                basicColor = _GebundenesProject.Layout.GetColor("Cyvofen_Id_Layout_ActiveConnectorBasics", "ActiveConnectorFill");
            }
            else
                basicColor = _GebundenesProject.Layout.GetColor(
                    "Cyvofen_Id_Layout_ActiveConnectorBasics", "ActiveConnectorFill", basicColorIndex);

            // hintergrund der picture Box ist transparent → in gebundenes Projekt connected aktivierung / einfärbung umsetzen
            {
                WriteableBitmap bmp = Image;
                // weil geschwindigkeit:
                bmp.Lock();
                unsafe
                {
                    byte* backBuffer = (byte*)bmp.BackBuffer;
                    int lenght = bmp.BackBufferStride / bmp.PixelWidth;
                    for (int w = 0; w < bmp.PixelHeight; w++)
                    {
                        for (int h = 0; h < bmp.PixelWidth; h++)
                        {
                            int buffer = *((int*) backBuffer);
                            if ((buffer | 0x111111) != 0x111111)
                            {
                                int value = basicColor.A << 24;
                                value = value | (basicColor.R << 16);
                                value = value | (basicColor.G << 8);
                                value = value | basicColor.B;
                                *((int*) backBuffer) = value;
                            }
                            backBuffer += lenght;
                        }
                    }
                }
                bmp.Unlock();
            }
        }
		#endregion
		#region Properties
		private ErrorConfig _EC = new ErrorConfig(_errStream, "CallaTia", 104);
		private iActivePort _MyOwner = null;
        /// <summary>
        ///  MyOwner.
        /// </summary>
        /// <value> 	Die <see cref="Cyvofen.Core.Interfaces.iActivePort"/>, in der sich dieses Item befindet.</value> 
		public ac.iActivePort MyOwner
		{
			get
			{
			    if (_MyOwner == null)
			        _MyOwner = _GebundenesProject.Get.ActivePort.ByIndex(BindIndex);
				return _MyOwner;
			}
		}
        private List<ac.iActiveText> _ActiveTexts = null;
        /// <summary>
        ///  ActiveTexts.
        /// </summary>
        /// <value> 	 Die Liste der zum dieses Item gehörenden Texte.</value> 
		public List<ac.iActiveText> ActiveTexts
		{
			get
			{
                if(_ActiveTexts == null)
                    _ActiveTexts = _GebundenesProject.Get.ActiveText.ByBinding(Table_Name, Index);
				return _ActiveTexts;
			}
        }
        /// <summary>
        ///  Net.
        /// </summary>
        /// <value> 	Die Net-Nummer, an die dieses Item geschaltet ist.</value> 
		public int Net
		{
			get { return (int)_ItemNet.Value; }
			set { ((IVerificationValue)_ItemNet).VerificationValue = value; _ItemNet.Value = value; }
        }
        /// <summary>
        ///  Address.
        /// </summary>
        /// <value> 	Die Adresse dieses Items.</value> 
		public int Address
        {
            get { return (int)_ItemAddress.Value; }
            set { _ItemAddress.Value = value; }
        }
        /// <summary>
        /// Ermittelt ob das verwaltende <see cref="Cyvofen.Core.Interfaces.iBaseConnector"/> 
        /// von einem <see cref="PassiveFlag"/> zur Verfügung gestellt wird.
        /// </summary>
        public Boolean IsFlag
        {
            get
            {
                String tableName = ((Project)this.Project).GetBindedBaseTableName(this.BindTableName, this.BindIndex);
                if (tableName == PassiveFlag.Table_Name)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Ermittelt ob das verwaltende <see cref="Cyvofen.Core.Interfaces.iBaseConnector"/> 
        /// von einem <see cref="PassiveCombinationInput"/> oder <see cref="PassiveCombinationOutput"/> zur Verfügung gestellt wird.
        /// </summary>
        public Boolean IsCombinationConnector
        {
            get
            {
                String tableName = ((Project)this.Project).GetBindedBaseTableName(this.BindTableName, this.BindIndex);
                if (tableName == PassiveCombinationInput.Table_Name
                    || tableName == PassiveCombinationOutput.Table_Name)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Ermittelt ob das verwaltende <see cref="Cyvofen.Core.Interfaces.iBaseConnector"/> 
        /// von einem <see cref="PassiveCombination"/> zur Verfügung gestellt wird.
        /// </summary>
        public Boolean IsCombinationInstanzConnector
        {
            get
            {
                String tableName = ((Project)this.Project).GetBindedBaseTableName(this.BindTableName, this.BindIndex);
                if (tableName == PassiveCombination.Table_Name)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Ermittelt die Verbindungsnummer bei einem Combinations-Connector
        /// Dieser ist immer identisch für den Input und den dazugehörigen Output-Connector
        /// </summary>
        public int ConnectorLink
        {
            get { return (int)_ItemConnectorLink.Value; }
            set { ((IVerificationValue)_ItemConnectorLink).VerificationValue = value; _ItemConnectorLink.Value = value; }
        }
        /// <summary>
        ///  Data_Direction.
        /// </summary>
        /// <value> Die <see cref="Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection"/> dieses Items.</value> 
		public BaseConnectorDataDirection Data_Direction
		{
            get { return (BaseConnectorDataDirection)System.Enum.Parse(typeof(BaseConnectorDataDirection), _ItemDataDirection.Value.ToString()); }
            set { _ItemDataDirection.Value = value; }
		}
        /// <summary>
        ///  Data_Type.
        /// </summary>
        /// <value> 	Der Datentyp dieses Items.</value> 
		public String Data_Type
		{
			get { return (string)_ItemDataType.Value; }
            set { _ItemDataType.Value = value; }
        }
        /// <summary>
        ///  Is_Source.
        /// </summary>
        /// <value>Dieses Item agiert als Datenquelle.</value> 
		public Boolean Is_Source
		{
			get { return (bool)_ItemIsSource.Value; }
            set 
            {
                if ((BaseConnectorDataDirection)_ItemDataDirection.Value == BaseConnectorDataDirection.Quelle && value == true)
                    _ItemIsSource.Value = true;
                else if ((BaseConnectorDataDirection)_ItemDataDirection.Value == BaseConnectorDataDirection.Senke && value == false)
                    _ItemIsSource.Value = false;
            }
        }
        /// <summary>
        /// Dieses Flag wird durch ein Flag im Schaltplan (aktiv oder passiv) gesetzt.
        /// </summary>
        public Boolean SourceFlag
        {
            get { return (bool)_ItemSourceFlag.Value; }
            set
            {
                if ((Boolean)_ItemSourceFlag.Value != value)
                {
                    System.Diagnostics.Debug.WriteLine("SourceFlag from ActiveConnector Index:" + this.Index + " changed to:" + value);
                    _ItemSourceFlag.Value = value;
                }
            }
        }
        /// <summary>
        /// Fordert die Planung eines Net für diesen Connector,
        /// wird durch den Trigger in der Datenbank wieder zurückgesetzt!
        /// Ist im Adapter nicht Abgebildet, darf normalerweise auch nicht
        /// in den View übernommen werden (nur duch die Datenbank genutzt!)
        /// </summary>
        public Boolean NeedRouting
        {
            get { return (bool)_ItemNeedRouting.Value; }
            set { _ItemNeedRouting.Value = value; }
        }
        /// <summary>
        /// Has_Source.
        /// </summary>
        /// <value>Änderbarkeit: Dieses Item darf als Datenquelle dienen, obwohl es selbst keine ist. Es benötigt somit keine Quelle.</value> 
		public Boolean Has_Source
		{
			get { return (bool)_ItemHasSource.Value; }
            set 
            {
                // enthält eine Quelle
                if (value == true)
                    _ItemHasSource.Value = value;
                // enhält keine Quelle, 
                else
                {
                    // ist eine Quelle
                    if ((bool)_ItemIsSource.Value == true)
                    {
                    }
                    else
                        _ItemHasSource.Value = value;
                }
            }
		}
        /// <summary>
        ///  Inverted.
        /// </summary>
        /// <value>Gibt an ob der Parameter der Klasse <see cref="Cyvofen.Core.Interfaces.Enums.BaseConnectorDataType"/> wert Bool 
        /// spiegelbildlich dargestellt werden soll.</value> 
		public Boolean Inverted
		{
			get { return (bool)_ItemInverted.Value; }
            set { ((IVerificationValue)_ItemInverted).VerificationValue = value; _ItemInverted.Value = value; }
        }
        Boolean _ReRouteAtMove = true;
        /// <summary>
        /// ReRouteAtMove.
        /// </summary>
        /// <value> Das Verschieben des <see cref="ActiveConnector"/> hat ein Re-routing der 
        /// zugehörigen <see cref="ActiveNetSegment"/>s zur Folge.</value>
        public Boolean ReRouteAtMove
        {
            get { return _ReRouteAtMove; }
            set { _ReRouteAtMove = value; }
        }
        /// <summary>
        ///  Connected.
        /// </summary>
        /// <value> 	Dieses Item ist mit einem <see cref="ActiveNetSegment"/> verbunden.</value> 
		public Boolean Connected
		{
			get { return (bool)_ItemConnected.Value; }
            set { ((IVerificationValue)_ItemConnected).VerificationValue = value; _ItemConnected.Value = value; }
        }
        /// <summary>
        ///  Unit.
        /// </summary>
        /// <value> 	 Die Einheit, in dem der numerische Wert <see cref="Value"/> vorliegt.</value> 
		public string Unit
		{
			get { return (string)_ItemUnit.Value; }
            set { _ItemUnit.Value = value; }
        }
        /// <summary>
        ///  Value.
        /// </summary>
        /// <value> 	 Der Wert des Connectors.</value> 
		public string Value
		{
			get { return (string)_ItemValue.Value; }
            set { _ItemValue.Value = value; }
        }
        /// <summary>
        ///  Id.
        /// </summary>
        /// <value> 	 Identifiziert den Kommunikationsstrang des Items.</value> 
		public String Id
        {
            get { return (string)_ItemID.Value; }
            set { ((IVerificationValue)_ItemID).VerificationValue = value; _ItemID.Value = value; }
        }
        /// <summary>
        ///  Io_Lay_Id.
        /// </summary>
        /// <value>Gibt identifizierenden Wert vom zugehörigen <see cref="iBaseImage"/> an.</value> 
		public string Io_Lay_Id
		{
			get { return (string)_ItemIoLayId.Value; }
            set { _ItemIoLayId.Value = value; }
        }
        /// <summary>
        ///  ForceConnect.
        /// </summary>
        /// <value>Item soll beim Connecten eines Programmers an einer E/A-Instanz automatisch verdrahtet werden.</value> 
		public Boolean ForceConnect
		{
			get { return (bool)_ItemForceConnect.Value; }
            set { _ItemForceConnect.Value = value; }
        }
        /// <summary>
        ///  HardwareType.
        /// </summary>
        /// <value>Hardwaretechnische Auslegung des Connectors</value> 
        public ConnectorHardwareTyp HardwareType
		{
			get { return (ConnectorHardwareTyp)System.Enum.Parse(typeof(ConnectorHardwareTyp), _ItemHardwareType.Value.ToString()); }
		}
		#endregion

        #region BindItem - VerificationValue
        public override int BindIndex
        {
            get { return base.BindIndex; }
            set 
            {
                if (_ItemBindIndex is IVerificationValue)
                    ((IVerificationValue)_ItemBindIndex).VerificationValue = value; 
                base.BindIndex = value;
            }
        }
        public override string BindTableName
        {
            get { return base.BindTableName; }
            set
            {
                if (_ItemBindTableName is IVerificationValue)
                    ((IVerificationValue)_ItemBindTableName).VerificationValue = value; 
                base.BindTableName = value;
            }
        }
        #endregion

		#region Fields
        private DataItemElement _ItemAddress;
        private DataItemElementVerificationValue _ItemConnected;
        private DataItemElement _ItemDataType;
        private DataItemElement _ItemForceConnect;
        private DataItemElement _ItemHasSource;
        private DataItemElement _ItemIoLayId;
        private DataItemElement _ItemIsSource;
        private DataItemElement _ItemSourceFlag;
        private DataItemElement _ItemNeedRouting;
        private DataItemElement _ItemUnit;
        private DataItemElement _ItemValue;
        private DataItemElement _ItemHardwareType;
        private DataItemElement _ItemDataDirection;
        private DataItemElementVerificationValue _ItemID;
        private DataItemElementVerificationValue _ItemNet;
        private DataItemElementVerificationValue _ItemConnectorLink;
        private DataItemElementVerificationValue _ItemInverted;
		private static readonly Stream _errStream = 
            Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        public static readonly String Table_Name = "ActiveConnectors";
        public static readonly String ColumnName_Address = "ADDRESS";
        public static readonly String ColumnName_Connected = "CONNECTED";
        public static readonly String ColumnName_DataDirection = "DATA_DIRECTION";
        public static readonly String ColumnName_DataType = "DATA_TYPE";
        public static readonly String ColumnName_ForceConnect = "FORCE_CONNECT";
        public static readonly String ColumnName_HasSource = "HAS_SOURCE";
        public static readonly String ColumnName_ID = "ID";
        public static readonly String ColumnName_Invert = "INVERTED";
        public static readonly String ColumnName_IoLayId = "IO_LAY_ID";
        public static readonly String ColumnName_IsSource = "IS_SOURCE";
        public static readonly String ColumnName_SourceFlag = "SOURCE_FLAG";
		public static readonly String ColumnName_NeedRouting = "NEED_ROUTING";
        public static readonly String ColumnName_NET = "NET";
        public static readonly String ColumnName_Unit = "UNIT";
        public static readonly String ColumnName_Value = "VALUE";
		public static readonly String ColumnName_ConnectorLink = "CONNECTOR_LINK";
        public static readonly String ColumnName_HardwareType = "HARDWARE_TYP";
        #endregion

		#region UnitTest
#if DEBUG
		[TestFixture]
        private class ActiveConnectorTest
        {
            [Test]
            public void Test_ActiveConnector_IdVerificationValue()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // VerificationValue-Item neu angelegt
                ac.Id = "TestString";
                Assert.AreEqual("TestString", ac.Id, "Startwert prüfen");
                Assert.IsTrue(ac._pItemsList.Contains(ac._ItemID),
                    "prüfen ob das item auch in der Liste ist");
                Assert.AreEqual(@"TestString", ac._ItemID.VerificationValue);
                // wert des items ändern
                ac._ItemID.VerificationValue = "NewString";
                Assert.AreEqual(@"NewString", ac._ItemID.VerificationValue);
                // property prüfen
                Assert.AreEqual(@"TestString", ac.Id, "id wurde geändert");
                // über property ändern
                ac.Id = "TestString2";
                Assert.AreEqual(@"TestString2", ac._ItemID.VerificationValue);
            }

            [Test]
            public void Test_ActiveConnector_Connected()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // VerificationValue-Item gefunden
                ac.Connected = true;
                Assert.AreEqual(true, ac.Connected, "Startwert prüfen");
                Assert.IsTrue(ac._pItemsList.Contains(ac._ItemConnected),
                    "prüfen ob das item auch in der Liste ist");
                IVerificationValue vv = ac._ItemConnected;
                Assert.AreEqual(true, vv.VerificationValue);
                // wert des items ändern
                vv.VerificationValue = false;
                Assert.AreEqual(false, vv.VerificationValue);
                // property prüfen
                Assert.AreEqual(true, ac.Connected, "Connected wurde geändert");
                // über property ändern
                ac.Connected = true;
                Assert.AreEqual(true, vv.VerificationValue);
            }

            [Test]
            public void Test_ActiveConnector_InvertVerificationValue()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // VerificationValue-Item neu angelegt
                ac.Inverted = true;
                Assert.AreEqual(true, ac.Inverted, "Startwert prüfen");
                Assert.IsTrue(ac._pItemsList.Contains(ac._ItemInverted),
                    "prüfen ob das item auch in der Liste ist");
                Assert.AreEqual(true, @ac._ItemInverted.VerificationValue);
                // wert des items ändern
                ac._ItemInverted.VerificationValue = false;
                Assert.AreEqual(false, @ac._ItemInverted.VerificationValue);
                // property prüfen
                Assert.AreEqual(true, ac.Inverted, "Inverted wurde geändert");
                // über property ändern
                ac.Inverted = true;
                Assert.AreEqual(true, @ac._ItemInverted.VerificationValue);
            }

            [Test]
            public void Test_ActiveConnector_NetVerificationValue()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // VerificationValue-Item neu angelegt
                ac.Net = 1;
                Assert.AreEqual(1, ac.Net, "Startwert prüfen");
                Assert.IsTrue(ac._pItemsList.Contains(ac._ItemNet),
                    "prüfen ob das item auch in der Liste ist");
                Assert.AreEqual(1, @ac._ItemNet.VerificationValue);
                // wert des items ändern
                ac._ItemNet.VerificationValue = 3;
                Assert.AreEqual(3, @ac._ItemNet.VerificationValue);
                // property prüfen
                Assert.AreEqual(1, ac.Net, "net wurde geändert");
                // über property ändern
                ac.Net = 2;
                Assert.AreEqual(2, @ac._ItemNet.VerificationValue);
            }

            [Test]
            public void Test_ActiveConnector_ConnectorLinkVerificationValue()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // VerificationValue-Item neu angelegt
                ac.ConnectorLink = 5;
                Assert.AreEqual(5, ac.ConnectorLink, "Startwert prüfen");
                Assert.IsTrue(ac._pItemsList.Contains(ac._ItemConnectorLink),
                    "prüfen ob das item auch in der Liste ist");
                Assert.AreEqual(5, ac._ItemConnectorLink.VerificationValue);
                // wert des items ändern
                ac._ItemConnectorLink.VerificationValue = 3;
                Assert.AreEqual(3, ac._ItemConnectorLink.VerificationValue);
                // property prüfen
                Assert.AreEqual(5, ac.ConnectorLink, "ConnectorLink wurde geändert");
                // über property ändern
                ac.ConnectorLink = 4;
                Assert.AreEqual(4, ac._ItemConnectorLink.VerificationValue);
            }

            [Test]
            public void Test_ActiveConnector_HasSource()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ActiveConnector ac = new ActiveConnector(aps, bcs);
                // im Konstr wird HasSource im Falle Basis IsSource auf 1 gesetzt
                Assert.IsTrue(ac.Has_Source,
                    "Has_Source ist nicht true obwohl der ActiveConnector eine Quelle darstellt");
                ac.Has_Source = false;
                Assert.IsTrue(ac.Has_Source,
                    "Has_Source lässt sich false setzen obwohl der ActiveConnector eine Quelle darstellt");

                // erzeuge eine Senke
                bcs.DataDirection = BaseConnectorDataDirection.Senke;
                ac = new ActiveConnector(aps, bcs);
                // full-Construct von _ItemHasSource wird auf false gesetzt
                Assert.IsFalse(ac.Has_Source,
                    "Has_Source ist true obwohl der ActiveConnector eine Senke darstellt");
                ac.Has_Source = true;
                Assert.IsTrue(ac.Has_Source,
                    "Has_Source lässt sich nicht true setzen");
                ac.Has_Source = false;
                Assert.IsFalse(ac.Has_Source,
                    "Has_Source lässt sich nicht false obwohl der ActiveConnector eine Senke darstellt");
            }

            [Test]
            public void Test_ActiveConnector_HardwareType()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.HardwareType = ConnectorHardwareTyp.NEED_HARDWARE;

                ActiveConnector ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(ConnectorHardwareTyp.NEED_HARDWARE, ac.HardwareType);
                testDataItem(ac.Items, ColumnName_HardwareType, ConnectorHardwareTyp.NEED_HARDWARE.ToString(), ConnectorHardwareTyp.A_HARDWARE.ToString());
                Assert.AreEqual(ConnectorHardwareTyp.A_HARDWARE, ac.HardwareType);


                bcs.HardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(ConnectorHardwareTyp.NO_HARDWARE, ac.HardwareType);
                testDataItem(ac.Items, ColumnName_HardwareType, ConnectorHardwareTyp.NO_HARDWARE.ToString(), ConnectorHardwareTyp.NEED_HARDWARE.ToString());
                Assert.AreEqual(ConnectorHardwareTyp.NEED_HARDWARE, ac.HardwareType);
            }

            [Test]
            public void Test_ActiveConnector_Constructor()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.HardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                ActiveConnector ac;

                #region nullrefexception tests
                try
                {
                    ac = new ActiveConnector(null, bcs);
                    Assert.Fail("Exception erwartet: ungültige null-Übergabe");
                }
                catch (FE_ErrorException e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                try
                {
                    ac = new ActiveConnector(aps, null);
                    Assert.Fail("Exception erwartet: ungültige null-Übergabe");
                }
                catch (FE_ErrorException e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                #endregion

                ac = new ActiveConnector(aps, bcs);
                ac.Data_Direction = BaseConnectorDataDirection.Senke;
                if (ac.Is_Source) ac.Data_Direction = BaseConnectorDataDirection.Quelle;

                #region _ItemsX initialisieren
                Assert.IsNotNull(ac._MyOwner,
                    "Aufruf von ActiveConnector ; Übergabe-Parameter myOwner (ActivePort) wurde nicht klassen-lokal gesichert");
                IDataItemElement die;
                die = ac._pItemsList.FirstOrDefault(item => item.Name == ActiveConnector.ColumnName_ID);
                Assert.IsNotNull(die, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), die, "Item wurde nicht ersetzt");
                die = ac._pItemsList.FirstOrDefault(item => item.Name == ActiveConnector.ColumnName_NET);
                Assert.IsNotNull(die, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), die, "Item wurde nicht ersetzt");
                die = ac._pItemsList.FirstOrDefault(item => item.Name == ActiveConnector.ColumnName_ConnectorLink);
                Assert.IsNotNull(die, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), die, "Item wurde nicht ersetzt");
                die = ac._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindIndex);
                Assert.IsNotNull(die, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), die, "Item wurde nicht ersetzt");
                die = ac._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindTableName);
                Assert.IsNotNull(die, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), die, "Item wurde nicht ersetzt");

                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemAddress, "Attribute _ItemAddress > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemAddress, "Attribute _ItemAddress > darf nicht null sein");
                Assert.AreEqual(ColumnName_Address, ac._ItemAddress.Name,
                    "Attribute _ItemAddress > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(0, (int)ac._ItemAddress.Value,
                    "Attribute _ItemAddress > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemAddress, ac._pItemsList, "Attribute _ItemAddress > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemConnectorLink, "Attribute _ItemCombinationConnector > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemConnectorLink, "Attribute _ItemCombinatorConnector > darf nicht null sein");
                Assert.AreEqual(ColumnName_ConnectorLink, ac._ItemConnectorLink.Name,
                    "Attribute _ItemCombinationConnector > DataItemElement-Constructor Übergabe-Parameter-1 falsch");
                Assert.AreEqual(-1, (int)ac._ItemConnectorLink.Value,
                    "Attribute _ItemCombinationConnector > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemConnectorLink, ac._pItemsList, "Attribute _ItemCombinationConnector > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemConnected, "Attribute _ItemConnected > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemConnected, "Attribute _ItemConnected > darf nicht null sein");
                Assert.AreEqual(ColumnName_Connected, ac._ItemConnected.Name,
                    "Attribute _ItemConnected > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(false, (bool)ac._ItemConnected.Value,
                    "Attribute _ItemConnected > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemConnected, ac._pItemsList, "Attribute _ItemConnected > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemDataDirection, "Attribute _ItemDataDirection > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemDataDirection, "Attribute _ItemDataDirection > darf nicht null sein");
                Assert.AreEqual(ColumnName_DataDirection, ac._ItemDataDirection.Name,
                    "Attribute _ItemDataDirection > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.Contains(ac._ItemDataDirection, ac._pItemsList, "Attribute _ItemDataDirection > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemDataType, "Attribute _ItemDataType > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemDataType, "Attribute _ItemDataType > darf nicht null sein");
                Assert.AreEqual(ColumnName_DataType, ac._ItemDataType.Name,
                    "Attribute _ItemDataType > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.Contains(ac._ItemDataType, ac._pItemsList, "Attribute _ItemDataType > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemForceConnect, "Attribute _ItemForceConnect > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemForceConnect, "Attribute _ItemForceConnect > darf nicht null sein");
                Assert.AreEqual(ColumnName_ForceConnect, ac._ItemForceConnect.Name,
                    "Attribute _ItemForceConnect > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(false, (bool)ac._ItemForceConnect.Value,
                    "Attribute _ItemForceConnect > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemForceConnect, ac._pItemsList, "Attribute _ItemForceConnect > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemHasSource, "Attribute _ItemHasSource > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemHasSource, "Attribute _ItemHasSource > darf nicht null sein");
                Assert.AreEqual(ColumnName_HasSource, ac._ItemHasSource.Name,
                    "Attribute ItemHasSource > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.Contains(ac._ItemHasSource, ac._pItemsList, "Attribute _ItemHasSource > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemID, "Attribute _ItemID > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemID, "Attribute _ItemId > darf nicht null sein");
                Assert.AreEqual(ColumnName_ID, ac._ItemID.Name,
                    "Attribute _ItemID > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.Contains(ac._ItemID, ac._pItemsList, "Attribute _ItemID > muss in der Liste _pItemList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemInverted, "Attribute _ItemInverted > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemInverted, "Attribute _ItemInverted > darf nicht null sein");
                Assert.AreEqual(ColumnName_Invert, ac._ItemInverted.Name,
                    "Attribute _ItemInverted > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(false, (bool)ac._ItemInverted.Value,
                    "Attribute _ItemInverted > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemInverted, ac._pItemsList, "Attribute _ItemInverted > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemIoLayId, "Attribute _ItemIoLayId > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemIoLayId, "Attribute _ItemIoLayId > darf nicht null sein");
                Assert.AreEqual(ColumnName_IoLayId, ac._ItemIoLayId.Name,
                    "Attribute _ItemIoLayId > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(String.Empty, (string)ac._ItemIoLayId.Value,
                    "Attribute _ItemIoLayId > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemIoLayId, ac._pItemsList, "Attribute _ItemIoLayId > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemIsSource, "Attribute _ItemIsSource > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemIsSource, "Attribute _ItemIsSource > darf nicht null sein");
                Assert.AreEqual(ColumnName_IsSource, ac._ItemIsSource.Name,
                    "Attribute _ItemIsSource > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.Contains(ac._ItemIsSource, ac._pItemsList, "Attribute _ItemIsSource > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemNet, "Attribute _ItemNet > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemNet, "Attribute _ItemNet > darf nicht null sein");
                Assert.AreEqual(ColumnName_NET, ac._ItemNet.Name,
                    "Attribute _ItemNet > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(-1, ac._ItemNet.Value,
                    "Attribute _ItemNet > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemNet, ac._pItemsList, "Attribute _ItemNet > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemUnit, "Attribute _ItemUnit > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemUnit, "Attribute _ItemUnit > darf nicht null sein");
                Assert.AreEqual(ColumnName_Unit, ac._ItemUnit.Name,
                    "Attribute _ItemUnit > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(String.Empty, (string)ac._ItemUnit.Value,
                    "Attribute _ItemUnit > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemUnit, ac._pItemsList, "Attribute _ItemUnit > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemValue, "Attribute _ItemValue > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemValue, "Attribute _ItemValue > darf nicht null sein");
                Assert.AreEqual(ColumnName_Value, ac._ItemValue.Name,
                    "Attribute _ItemValue > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(String.Empty, (string)ac._ItemValue.Value,
                    "Attribute _ItemValue > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemValue, ac._pItemsList, "Attribute _ItemValue > muss in der Liste _pItemsList vorhanden sein");
                Assert.IsInstanceOf(typeof(DataItemElement), ac._ItemHardwareType, "Attribute _ItemHardwareType > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(ac._ItemHardwareType, "Attribute _ItemHardwareType > darf nicht null sein");
                Assert.AreEqual(ColumnName_HardwareType, ac._ItemHardwareType.Name,
                    "Attribute _ItemHardwareType > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(ConnectorHardwareTyp.NO_HARDWARE.ToString(), (string)ac._ItemHardwareType.Value,
                    "Attribute _ItemHardwareType > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(ac._ItemHardwareType, ac._pItemsList, "Attribute _ItemValue > muss in der Liste _pItemsList vorhanden sein");
                #endregion

                #region restliche Items              
                bcs.Id = "CyvofenId_BaseConnector1";
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.Id, ac.Id, "ActiveConnector.Id != BaseConnector.Id");

                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.DataDirection, ac.Data_Direction, "ActiveConnector != BaseConnector.DataDirection");

                bcs.DataType = BaseConnectorDataType.Boolean;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.DataType.ToString(), ac.Data_Type, "ActiveConnector.DataType != BaseConnector.DataType");

                //DataDirection=True
                bcs.DataDirection = BaseConnectorDataDirection.Quelle;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.DataDirection, ac.Data_Direction, "ActiveConnector != BaseConnector.DataDirection");
                Assert.AreEqual(true, ac.Is_Source, "Die Eigenschaft-IsSource liefert falschen Wert");
                Assert.AreEqual(true, ac.Has_Source, "Die Eigenschaft-HasSource liefert falschen Wert");

                //DataDirection=False
                bcs.DataDirection = BaseConnectorDataDirection.Senke;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.DataDirection, ac.Data_Direction, "ActiveConnector != BaseConnector.DataDirection");
                Assert.AreEqual(false, ac.Is_Source, "Die Eigenschaft-IsSource liefert falschen Wert");
                Assert.AreEqual(false, ac.Has_Source, "Die Eigenschaft-HasSource liefert falschen Wert");

                //Position
                BasePositionStub bp = new BasePositionStub();
                bp.Value = new GridPoint(5, 8);
                bcs.Position = bp;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.Position.Value.X, ac.Position.X,
                    "Die Position.X vom BaseConnector wurde nicht übernommen");
                Assert.AreEqual(bcs.Position.Value.Y, ac.Position.Y,
                    "Die Position.Y vom BaseConnector wurde nicht übernommen");
                #endregion

                #region ForceConnect
                bcs.ForceConnect = false;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.ForceConnect, ac.ForceConnect, "Die ForceConnect-Eigenschaft vom BaseConnector wurde nicht übernommen");
                bcs.ForceConnect = true;
                ac = new ActiveConnector(aps, bcs);
                Assert.AreEqual(bcs.ForceConnect, ac.ForceConnect, "Die ForceConnect-Eigenschaft vom BaseConnector wurde nicht übernommen");
                #endregion
            }

            [Test]
            public void Test_ActiveConnector_GenerateActiveTexts_FromBaseConnector()
            {
                #region StubKlassen
                BaseConnectorStub bcs = new BaseConnectorStub();
                #endregion
                #region GeneriereActiveTexteFromBaseTextList
                bcs.BaseTextList.Add(new BaseTextStub() { IsActive = false });
                bcs.BaseTextList.Add(new BaseTextStub() { IsActive = true });
                bcs.BaseTextList.Add(new BaseTextStub() { IsActive = false });
                bcs.BaseTextList.Add(new BaseTextStub() { IsActive = true });
                bcs.BaseTextList.Add(new BaseTextStub() { IsActive = false });
                ActiveConnector ac = new ActiveConnector(new ActivePortStub(), bcs);
                Assert.IsNotNull(ac.ActiveTexts, "Es stehen keine ActiveTexts über die Property zur Verfügung");
                Assert.AreEqual(2, ac.ActiveTexts.Count, "Es wurden zuwenige / zuviele ActiveTexts aus den übergebenen BaseTexts erstellt");
                #endregion
            }

            [Test]
            public void Test_ActiveConnector_Binding()
            {
                ActivePortStub aps = new ActivePortStub();
                BaseConnectorStub bcs = new BaseConnectorStub();
                bcs.HardwareType = ConnectorHardwareTyp.NO_HARDWARE;

                ActiveConnector ac = new ActiveConnector(aps, bcs);
                BindItemTest.TestBindIndex(ac);
                BindItemTest.TestBindTableName(ac);
            }

            [Test]
            public void Test_ActiveConnector_GenerateActiveTexts_FromProject()
            {
                #region StubKlassen
                ProjectStub p = new ProjectStub();
                #endregion

                #region RohdatenErzeugen
                DataItemElement[] dies = new DataItemElement[]{
                    new DataItemElement(ColumnName_Address, 25),
                    new DataItemElement(ColumnName_ConnectorLink, 0),
                    new DataItemElement(ColumnName_Connected, false),
                    new DataItemElement(ColumnName_DataDirection, BaseConnectorDataDirection.Quelle),
                    new DataItemElement(ColumnName_DataType, BaseConnectorDataType.Boolean),
                    new DataItemElement(ColumnName_ForceConnect, false),
                    new DataItemElement(ColumnName_HasSource, true),
                    new DataItemElement(ColumnName_ID, "Cyvofen_Id_Main"),
                    new DataItemElement(ColumnName_Invert, false),
                    new DataItemElement(ColumnName_IoLayId, "Cyvofen_Id_ForIo"),
                    new DataItemElement(ColumnName_IsSource, true),
                    new DataItemElement(ColumnName_NET, 3),
                    new DataItemElement(ColumnName_Unit, 0),
                    new DataItemElement(ColumnName_Value, 0),
                    new DataItemElement(ColumnName_SourceFlag, false),
                    new DataItemElement(ColumnName_NeedRouting, false),
                    new DataItemElement(ImageItem.ColumnName_ImageRow, new WriteableBitmap(1,1,96,96,System.Windows.Media.PixelFormats.Bgr32,null)),
                    new DataItemElement(SizeItem.ColumnName_Height, 0),
                    new DataItemElement(SizeItem.ColumnName_Width, 0),
                    new DataItemElement(PositionItem.ColumnName_X, 1),
                    new DataItemElement(PositionItem.ColumnName_Y, 1),
                    new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                    new DataItemElement(BindItem.ColumnName_BindTableName, String.Empty),
                    new DataItemElement(StatusItem.ColumnName_Status, String.Empty),
                    new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
                    new DataItemElement(ColumnName_HardwareType, ConnectorHardwareTyp.NO_HARDWARE.ToString())
                };
                #endregion
                // Konstruktor darf noch nicht auf die Daten zugreifen
                ActiveConnector ac = new ActiveConnector(dies, p);
                Assert.AreEqual(0, p.GetCount,
                    "ActiveText greift in seinem Konstrukor auf Get-Funktionen des Projects zu. " +
                    "Dies ist nicht erlaubt. Daten vom Project dürfen erst abgefragt werden, " +
                    "wenn eine Property des ActiveText aufgerufen wird.");

                #region GeneriereActiveTexteFromProjectQueryData
                // Erzeuge lokale Daten (zum abgleichen mit Testdaten nach Funktionsaufruf - siehe unten)
                BaseTextStub bt = new BaseTextStub();

                // Daten in den Stub einspeisen
                ProjectGetActiveTextStub pgat = ((ProjectGetActiveTextStub)p.Get.ActiveText);
                // Eine Liste zurückliefernDatenbank vorspiegeln
                pgat.ActiveTextList_OfStub.Add(new ActiveText(ac, bt));
                pgat.ActiveTextList_OfStub.Add(new ActiveText(ac, bt));
                pgat.ActiveTextList_OfStub.Add(new ActiveText(ac, bt));

                // erst nachdem der Konstruktor aufgerufen wurde, darf die Property
                // auf die Daten zugreifen
                p.GetCount = 0; // toggle inc-1
                List<iActiveText> aTs = ac.ActiveTexts;
                Assert.IsNotNull(aTs, "Fehler > die ActiveTexts-Property liefert null");

                // Property liefert nur die der inbound übergebenen Texten
                Assert.AreEqual(pgat.ActiveTextList_OfStub.Count, aTs.Count,
                    "die ActiveTexts-Property liefert die falsche Anzahl an ActiveText-Objekten");

                // auf die Daten haben wird nur einmal zugriff (nachdem die Property aufgerufen haben)
                Assert.AreEqual(1, p.GetCount, "ActiveText-Property hat zuwenige / zuviele Abfragen am ProjectDataSet durchgeführt");
                #endregion
            }

            #region Hilfsfunktionen
            private void testDataItem(ObservableCollection<IDataItemElement> items, string itemName, string soll, string newValue)
            {
                foreach (DataItemElement die in items)
                {
                    if (die.Name == itemName)
                    {
                        Assert.IsInstanceOf(typeof(string), die.Value, "Falscher typ im item");
                        Assert.AreEqual(soll, (string)die.Value, "Falscher Wert im Item");
                        die.Value = newValue;
                        break;
                    }
                }
            }
            #endregion

            #region StubKlassen
            private class ActivePortStub : ActivePortStubTemplate
            {
            }
            private class BaseConnectorStub : BaseConnectorStubTemplate
            {
                public override iBasePosition Position
                {
                    get { return new BasePositionStub() { Value = new GridPoint(0, 0) }; }
                    set { }
                }

                public List<iBaseText> BaseTextList = new List<iBaseText>();
                public override iBaseText[] Texte
                {
                    get { return BaseTextList.ToArray(); }
                }
                public override ConnectorHardwareTyp HardwareType
                {
                    get;
                    set;
                }
            }
            private class BasePositionStub : BasePositionStubTemplate
            {
            }
            private class BaseTextStub : BaseTextStubTemplate
            {
            }
            #endregion

            #region Drittkomponentenabhängigkeit_Lesen
            private class ProjectGetStub : Projects.Get.ProjectGet_StubTemplate
            {
                public ProjectGetActiveTextStub GetActiveTextStub = new ProjectGetActiveTextStub();
                public override Projects.Get.iProjectGetActiveText ActiveText { get { return GetActiveTextStub; } }
            }
            private class ProjectGetActiveTextStub : Projects.Get.ProjectGetActiveText_StubTemplate
            {
                public List<iActiveText> ActiveTextList_OfStub = new List<iActiveText>();
                public override List<iActiveText> ByBinding(string bindTableName, int bindIndex) { return ActiveTextList_OfStub; }
            }
            private class ProjectStub : ProjectStubTemplateEmpty
            {
                public int GetCount = 0;
                public ProjectGetStub projectGetStub = new ProjectGetStub();
                public override Projects.Get.iProjectGet Get { get { GetCount++; return projectGetStub; } }
            }
            #endregion
        }
#endif
		#endregion
    }
}
