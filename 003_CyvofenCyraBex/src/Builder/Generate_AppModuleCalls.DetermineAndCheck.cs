/*
 * Collects, for one active port, the handover data that a generated app module call needs, and
 * checks the port's wiring. Configuration values, memory and timer resource bindings, and
 * connector wiring are each gathered into their own array by a determine method. Every method
 * reports problems by appending BuildError entries to the shared BuildErrorList it is given. The
 * method that drops collected data after an error returns an empty array. compareHandoverData
 * sorts by address, and checkForAddressGap expects a list already in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
	public partial class Generate_AppModuleCalls
	{
		#region Generate Handover Cache

		#region determineConfiguration

		/// <summary>
		/// Turns the module's configuration elements into address/value constants using the port's
		/// stored config items. Every element must find its item, and every item must be used.
		/// Otherwise the result is emptied or an error is logged.
		/// </summary>
		private static IHandoverDataConstant[] determineConfiguration(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
		{
			List<IHandoverDataConstant> handoverData = new List<IHandoverDataConstant>();
			
			// Configuration
			// Configurationsdaten und deren Ordnung/Nummerierung ist fixiert

			// Konfig benutzt?
			bool hasActuallyUsedConfig = false;

			// hasActuallyUsedConfig becomes true only when the module declares configuration, that
			// configuration has at least one element, and the project returns an item array for
			// this port.
			IAppConfigElement[] elements = null;
			IAppConfigItem[] appConfigItems = null;
			if (baseAppModule.Configuration != null)
			{
				elements = baseAppModule.Configuration.Elements;
				if (elements.Length != 0)
				{
					appConfigItems = project.GetCore.AppConfigItem.OfActivePort(port);
					if (appConfigItems != null)
					{
						hasActuallyUsedConfig = true;
					}
				}
			}

			// A module that declares a configuration but has no elements, or whose port has no
			// stored items, is reported as missing configuration and yields no constants.
			if (baseAppModule.Configuration != null && !hasActuallyUsedConfig)
			{
				buildErrorListe.Add(
						new BuildError(
						port.Id,
						Build_Error_determineConfiguration_missingConfig,
						port.TableName,
						port.Index,
						project));
			}

			if (hasActuallyUsedConfig)
			{
				// Items exist but the port is not marked complete, so the same missing-config
				// error is logged and no constants are produced.
				if (!port.RequirementsCompleted || !port.AppConfigCompleted)
				{
					// Fehlervermerk...
					buildErrorListe.Add(
						new BuildError(
						port.Id,
						Build_Error_determineConfiguration_missingConfig,
						port.TableName,
						port.Index,
						project));
				}
				else
				{
					// Counts every element that found a matching item, including decimal elements
					// whose value is later rejected; the count is compared with the item total
					// after the loop.
					int usedConfigElements = 0;
					foreach (IAppConfigElement element in elements)
					{
						if (element is IConfigBinary)
						{
							int address = ((IConfigBinary)element).Address;
							// Items are matched by address and the first match wins; an element
							// without an item is skipped here and only surfaces through the count
							// check below.
							IAppConfigItem data = appConfigItems.FirstOrDefault(i => i.Address == address);
							if (data != null)
							{
								usedConfigElements++;
								uint value = data.Value;
								IHandoverDataConstant rData = new HandoverDataConstant(address,value);
								handoverData.Add(rData);
							}
						}
						else if (element is IConfigDezimal)
						{
							int address = ((IConfigDezimal)element).Address;
							IAppConfigItem data = appConfigItems.FirstOrDefault(i => i.Address == address);
							if (data != null)
							{
								usedConfigElements++;
								// processConfigDecimal adds its own constant, or its own error, to
								// the shared lists.
								processConfigDecimal(element as IConfigDezimal, data, port, project, handoverData, buildErrorListe);
							}

						}
						else if (element is IConfigList)
						{
							int address = ((IConfigList)element).Address;
							IAppConfigItem data = appConfigItems.FirstOrDefault(i => i.Address == address);
							if (data != null)
							{
								usedConfigElements++;
								uint value = data.Value;
								IHandoverDataConstant rData = new HandoverDataConstant(address, value);
								handoverData.Add(rData);
							}

						}
						else if (element is IConfigGroup)
                        {
                            // A group contributes its trigger's value first and then its child
                            // elements; a group nested inside a group falls into the invalid-type
                            // branch.
                            IConfigGroup configGroup = element as IConfigGroup;
							
							// Trigger
							int address = configGroup.Trigger.Address;
							IAppConfigItem data = appConfigItems.FirstOrDefault(i => i.Address == address);
							if (data != null)
							{
								usedConfigElements++;
								uint value = data.Value;
								IHandoverDataConstant rData = new HandoverDataConstant(address, value);
								handoverData.Add(rData);
							}

							// Items im Trigger
							foreach (IAppConfigElement cgElement in configGroup.Elements)
							{
								if (cgElement is IConfigBinary)
								{
									int cgItemAddress = ((IConfigBinary)cgElement).Address;
									IAppConfigItem cgData = appConfigItems.FirstOrDefault(i => i.Address == cgItemAddress);
									if (cgData != null)
									{
                                        usedConfigElements++;
                                        uint cgValue = cgData.Value;
                                        IHandoverDataConstant cgRData = new HandoverDataConstant(cgItemAddress, cgValue);
                                        handoverData.Add(cgRData);
                                    }
								}
								else if (cgElement is IConfigDezimal)
								{
									int cgItemAddress = ((IConfigDezimal)cgElement).Address;
									IAppConfigItem cgData = appConfigItems.FirstOrDefault(i => i.Address == cgItemAddress);
									if (cgData != null)
									{
                                        usedConfigElements++;
                                        processConfigDecimal(cgElement as IConfigDezimal, cgData, port, project, handoverData, buildErrorListe);
                                    }

								}
								else if (cgElement is IConfigList)
								{
									int cgItemAddress = ((IConfigList)cgElement).Address;
									IAppConfigItem cgData = appConfigItems.FirstOrDefault(i => i.Address == cgItemAddress);
									if (cgData != null)
									{
                                        usedConfigElements++;
                                        uint cgValue = cgData.Value;
                                        IHandoverDataConstant cgRData = new HandoverDataConstant(cgItemAddress, cgValue);
                                        handoverData.Add(cgRData);
                                    }

								}
								else
								{
                                    // An unsupported element type discards everything collected so
                                    // far and ends the method with an empty array.
                                    handoverData.Clear();
                                    buildErrorListe.Add(
													new BuildError(
													port.Id,
													Build_Error_determineConfiguration_configElementTypeInvalid,
													port.TableName,
													port.Index,
													project));
									return handoverData.ToArray();
								}
							}
						}
						else
						{
                            // Same abort as inside groups: clear, log invalid type, return empty.
                            handoverData.Clear();
                            buildErrorListe.Add(
									new BuildError(
									port.Id,
									Build_Error_determineConfiguration_configElementTypeInvalid,
									port.TableName,
									port.Index,
									project));
							return handoverData.ToArray();
						}
					}

					// Example: the port stores 3 items but only 2 elements matched an address, so
					// 2 != 3, all constants are dropped and one error is logged; errors already
					// added by processConfigDecimal stay in the list.
					if (usedConfigElements != appConfigItems.Count())
					{
						handoverData.Clear();
						buildErrorListe.Add(
								new BuildError(
								port.Id,
								Build_Error_determineConfiguration,
								port.TableName,
								port.Index,
								project));
					}

				}
			}

			return handoverData.ToArray();
		}

		/// <summary>
		/// Produces the value for one decimal element. The value is either the stored item value
		/// or, when the element is linked to a connector, that value scaled by the factor of the
		/// passive port owning the net's source. It is then range-checked against Min and Max
		/// before being added.
		/// </summary>
		private static void processConfigDecimal(IConfigDezimal item, IAppConfigItem data, iActivePort port, IProjectCore project, List<IHandoverDataConstant> handOverDataList, BuildErrorList buildErrorListe)
		{
			uint _data = 0;
			bool manuellData = true;

			// Connected? Dann get Value von BaseConfigItem
			if (!String.IsNullOrWhiteSpace(item.LinkedConnector))
			{
				// The link is resolved only among this port's own active connectors and only if
				// that connector is connected.
				iActiveConnector con = port.ActiveConnectors.Find(actCon => actCon.Id == item.LinkedConnector);
				if (con != null && con.Connected)
				{
					iActiveConnector source = project.GetCore.ActiveConnector.NetSource(con.Net);
					if (source != null)
					{
						iActivePort sourcePort = source.MyOwner;
						iPassivePort sourceConInPort = sourcePort.Owner;
						// The factor comes from the owner of the source connector's active port,
						// not from this port.
						double factor = sourceConInPort.Factor;

						try
						{
							// Convert.ToUInt32 rounds to nearest with ties to even, so value 10
							// with factor 2.5 gives 25 and value 3 with factor 0.5 gives 1.5,
							// rounded to 2. A negative or too large product throws and is caught,
							// leaving manuellData true.
							_data = Convert.ToUInt32(data.Value * factor);
							manuellData = false;
						}
						catch (Exception)
						{
							// do nothing here
						}
					}
				}
				// Reached when the link is missing, unconnected, has no net source, or the scaling
				// failed; no constant is added for this element.
				if (manuellData == true)
				{
					buildErrorListe.Add(
							new BuildError(
							port.Id,
							Build_Error_determineConfiguration_missingConnectorBinding,
							port.TableName,
							port.Index,
							project));
				}
			}
			else
			{
				// First get data..
				_data = data.Value;
				// Unlinked elements use the stored value as is.
				manuellData = false;
			}

			// The bounds are inclusive: with Min 0 and Max 100, both 0 and 100 pass and 101 is
			// reported as an invalid value.
			if (manuellData == false)
			{
				// dann prüfen, ob innerhalb der Grenzen:
				if (_data >= item.Min && _data <= item.Max)
				{
					// The address is read through IConfigAddress, so the element must implement
					// that interface.
					IHandoverDataConstant rData = new HandoverDataConstant(((IConfigAddress)item).Address, _data);
					handOverDataList.Add(rData);
				}
				else
				{
					buildErrorListe.Add(
						new BuildError(
						port.Id,
						Build_Error_determineConfiguration_configValueInvalid,
						port.TableName,
						port.Index,
						project));
				}
			}
		}


		#endregion

		#region determineMemory

		/// <summary>
		/// Ermittelt, ob und welche IIR-Verfügbarkeiten es gibt
		/// </summary>
		private static IHandoverDataMemory[] determineMemory(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
		{
			// Pairs the module's memory requests with the memory resources bound to this port by
			// position. Each pair yields an IN and an OUT entry that share the resource's mapping
			// as address. Example: 2 requests and 2 resources give 4 entries, and 2 requests with
			// 1 resource give an error and none.
			List<IHandoverDataMemory> handoverData = new List<IHandoverDataMemory>();

			// Check ob überhaupt RAM Anfragen vorhanden...
			bool find = false;
			// find is set only when at least one request has type Memory, and in that case
			// requests is always assigned.
			IBaseResourceRequest[] requests = null;
            if (baseAppModule.Resources != null && baseAppModule.Resources.Length > 0)
            {
                List<IBaseResourceRequest> reqList = new List<IBaseResourceRequest>();
                foreach (IBaseResourceRequest res in baseAppModule.Resources)
                {
                    if (res.Typ == ResourceType.Memory)
                    {
                        find = true;
                        reqList.Add(res);
                    }
                }
                requests = reqList.ToArray();
            }

            if (find)
            {
                // Request vom Baustein aufteilen...
                if (requests != null)
                {
                    IResourceItem[] resources = project.GetCore.Resources.ByBindingAndType(port.TableName, port.Index, ResourceType.Memory);

                    // Any count mismatch logs a single error and returns an empty array.
                    if (requests.Count() != resources.Count())
                    {
                        buildErrorListe.Add(
                                    new BuildError(
                                    port.Id,
                                    Build_Error_determineMemory,
                                    port.TableName,
                                    port.Index,
                                    project));
                    }
                    else
                    {
                        for (int i = 0; i < requests.Count(); i++)
                        {
                            int backIn = requests[i].In;
                            int backOut = requests[i].Out;
                            // Request i is tied to resource i, so the order returned by
                            // ByBindingAndType must match the order of the module's resource list.
                            uint backAddress = (uint)resources[i].Mapping;

                            IHandoverDataMemory data_In = new HandoverDataMemory(backIn, backAddress, DataDirection.IN);
                            IHandoverDataMemory data_Out = new HandoverDataMemory(backOut, backAddress, DataDirection.OUT);

                            handoverData.Add(data_In);
                            handoverData.Add(data_Out);
                        }
                    }
                }
            }

            return handoverData.ToArray();
        }


		#endregion

		#region determineTimer

		/// <summary>
		/// Ermittelt, ob und welche WaitContext-Verfügbarkeiten es gibt
		/// </summary>
		private static IHandoverDataTimer[] determineTimer(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
		{
			// Same pairing as determineMemory, but for Timer requests and resources, producing
			// HandoverDataTimer entries.
			List<IHandoverDataTimer> handoverData = new List<IHandoverDataTimer>();

			// Check ob überhaupt BLT Anfragen vorhanden...
			bool find = false;
			IBaseResourceRequest[] requests = null;
            if (baseAppModule.Resources != null && baseAppModule.Resources.Length > 0)
            {
                List<IBaseResourceRequest> reqList = new List<IBaseResourceRequest>();
                foreach (IBaseResourceRequest res in baseAppModule.Resources)
                {
                    if (res.Typ == ResourceType.Timer)
                    {
                        find = true;
                        reqList.Add(res);
                    }
                }
                requests = reqList.ToArray();
            }

            if (find)
            {
                // Request vom Baustein aufteilen...
                if (requests != null)
                {
                    IResourceItem[] resources = project.GetCore.Resources.ByBindingAndType(port.TableName, port.Index, ResourceType.Timer);

                    // A count mismatch logs the timer error and yields no entries.
                    if (requests.Count() != resources.Count())
                    {
                        buildErrorListe.Add(
                                    new BuildError(
                                    port.Id,
                                    Build_Error_determineTimer,
                                    port.TableName,
                                    port.Index,
                                    project));
                    }
                    else
                    {
                        for (int i = 0; i < requests.Count(); i++)
                        {
                            int backIn = requests[i].In;
                            int backOut = requests[i].Out;
                            // Timer request i takes the mapping of timer resource i bound to this
                            // port.
                            uint backAddress = (uint)resources[i].Mapping;

                            IHandoverDataTimer data_In = new HandoverDataTimer(backIn, backAddress, DataDirection.IN);
                            IHandoverDataTimer data_Out = new HandoverDataTimer(backOut, backAddress, DataDirection.OUT);

                            handoverData.Add(data_In);
                            handoverData.Add(data_Out);
                        }
                    }
                }
            }

            return handoverData.ToArray();
        }


		#endregion

		#endregion

		#region Generate Process

		#region determineConnections

		/// <summary>
		/// Orders handover entries by ascending Address, in the form List.Sort accepts as a
		/// comparison; equal addresses compare as 0, so their relative order is not fixed.
		/// </summary>
		private static int compareHandoverData(IHandoverData x, IHandoverData y)
		{
			if (x.Address < y.Address)
			{
				return -1;
			}
			else if (x.Address == y.Address)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>
		/// Ermittelt, wie der Baustein verbunden werden muss...
		/// </summary>
		private static IHandoverData[] determineConnections(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
		{
			// Builds one handover entry per active connector of the port, or logs an error for it.
			// Connected connectors map to their net's resource, unconnected outputs become no-ops,
			// unconnected inputs take the base connector's default value, and forced or unknown
			// connectors are reported.
			List<IHandoverData> handoverData = new List<IHandoverData>();
			List<iActiveConnector> connectorList = project.GetCore.ActiveConnector.OfActivePort(port);

			#region Connections von IAppModulePorts...
			
			foreach (iActiveConnector connector in connectorList)
			{
				// hier ist der Connector, der über ein Net bekannt ist.
				// ConActive ist die Connector Instanz des Multicore-Editors, bzw. die Runtime Version.
				// Das ist ok, denn das Net wird zur Implementierung zwischen Plausso und Multicore-Creator gebraucht.
				// Vorher im Properties ist das der IAppModule Port.


				// B ist der Base Connector.
				IBaseIdObject connectorBase = baseAppModule.Find(connector.Id);

				// wenn der aber ein BaseCallConstant ist, dann hat er die Address.
				// Da sollte systemweit nicht das Address-Element auf die Lib angewendet werden,
				// da es bei jeder Lib anders verwendet wird.
				int backAddress = connector.Address;
				// The base connector's own Address overrides the active connector's address when
				// the base is an iBaseConnector.
				if (connectorBase is iBaseConnector)
				{
					backAddress = Convert.ToInt32(((iBaseConnector)connectorBase).Address);
				}

				// A net of -1 marks an unconnected connector; any other value is used directly as
				// the resource index.
				if (connector.Net > -1)
				{
					// finde den Base-Connector indem die Id von dort gebraucht wird. Port unabhängig.
					// Wenn das das Target ist, dieser hat mindestens ein Net

					int backNet = connector.Net;
					bool backInvert = connector.Inverted;

					// Mit der Net-Zugehörigkeit findet man das Resource Item
					IResourceItem resourceItem = project.GetCore.Resources.ByIndex(backNet);

					// Dessen Mapping ist die Adresse.
					int backMapping = resourceItem.Mapping;

					// Source connectors write to the net (OUT); all others read from it (IN), with
					// the inverted flag passed along.
					DataDirection dir = DataDirection.IN;
					if (connector.Is_Source == true)
					{
						dir = DataDirection.OUT;
					}

					var rData = new HandoverDataConnector(
						backAddress,
						(uint)backMapping,
						dir,
						backInvert);

					handoverData.Add(rData);
				}
				else if (connector.ForceConnect)
				{
					// A connector that must be connected but has no net is an error and gets no
					// entry.
					buildErrorListe.Add(
					new BuildError(
						connector.Id,
						Build_Error_determineConnections_ConnectorNotConnected,
						connector.TableName,
						connector.Index,
						project));
				}
				else if (connector.Is_Source)
				{
					// Unconnected outputs still get an entry, so their address stays present in
					// the result.
					var rData = new HandoverDataNoop(backAddress,
						DataDirection.OUT);
					handoverData.Add(rData);
				}
				// Connector nicht verbunden...
				else if (connectorBase != null && connectorBase is iBaseConnector)
				{
					iBaseConnector dataConnector = connectorBase as iBaseConnector;
					uint defaultValue = dataConnector.DefaultValue.Value;

					// Unconnected inputs are fed the base connector's default value as a constant.
					var rData = new HandoverDataConstant(backAddress, defaultValue);
					handoverData.Add(rData);
				}
				else
				{
					// No net, not forced, not a source and no matching base connector: the
					// connector cannot be resolved.
					buildErrorListe.Add(
					new BuildError(
						connector.Id,
						Build_Error_determineConnections_BaseNotFound,
						connector.TableName,
						connector.Index,
						project));
				}
			}

			#endregion

			return handoverData.ToArray();
		}

		#endregion

		#region checkForAddressGap

		private static void checkForAddressGap(iActivePort activePort, List<IHandoverData> handoverDataList, BuildErrorList buildErrorList, IProjectCore project)
		{
			// Requires the list sorted ascending with addresses exactly 1..n. Example: [1, 2, 4]
			// fails at index 2 because 3 is expected. A duplicate such as [1, 1, 2] fails at index
			// 1, and at most one error is logged.
			for (int i = 0; i < handoverDataList.Count; i++)
			{
				if (handoverDataList[i].Address != (i+1))
				{
					buildErrorList.Add(
						new BuildError(
						activePort.Id,
						Build_Error_Generate_Process_AppModule_AddressInvalid,
						activePort.TableName,
						activePort.Index,
						project));
					break;
				}
			}
		}


		#endregion

		#region checkConnectors

		private static void checkConnectors(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
		{
			// The pairing check runs only for projects that are IMainCore; other projects pass
			// without checks.
			if (project is IMainCore)
			{
                // Inputs mit PairAB müssen das andere End unbedingt verbunden haben...
				List<iActiveConnector> pabList = new List<iActiveConnector>();

				// Base connectors are looked up by id in the module's first port only.
				List<iActiveConnector> connectorList = project.GetCore.ActiveConnector.OfActivePort(port, false);

				// Über BaseAppModule der Reihe nach die angelegten Connectors abgreifen.
				iBaseConnector[] connectors = baseAppModule.Ports[0].Connectors;

				foreach (var connector in connectorList)
				{
					string connectorId = connector.Id;
					int net = connector.Net;
					iBaseConnector baseConnector = connectors.FirstOrDefault(c => c.Id == connectorId);

					iActiveConnector con = project.GetCore.ActiveConnector.NetSource(net);
					// Connectors whose net has no source are skipped.
					if (con != null)
					{
						
						ConnectorHardwareTyp type = con.HardwareType;
						// Only connectors with a Pairing are checked; their net source must be A
						// or B hardware.
						if (baseConnector.Pairing != null)
						{
							if (type == ConnectorHardwareTyp.A_HARDWARE ||
								type == ConnectorHardwareTyp.B_HARDWARE)
							{
								// finde den connector in der Konfiguration über die ID vom Pairing
								iActiveConnector pairConnector = pabList.Where(c => c.Id == baseConnector.Pairing).FirstOrDefault();

								if (pairConnector == null)
									pabList.Add(connector);
								else
								{
									// finde für das Net des connectors den Port vom Source-Connector (HW Connector)
									iActiveConnector c = project.GetCore.ActiveConnector.NetSource(pairConnector.Net);

									// prüfe, ob der HardwareTyp des Ziels ungleich insofern nicht konfigurierten Hardware (Source) zum Pairing Partner ist.
									// Handelt es sich bspw. um ein AI und auch beim Pairing Partner von AI als BezugsHW, dann Fehlermeldung, da das Pairing falsch konfiguriert ist.
									if (c.HardwareType == type)
									{
										// Target Connector mit Pairing falsch konfiguriert.
										buildErrorListe.Add(
										new BuildError(
											connector.Id,
											Build_Error_checkConnectors_PairABConnectionMissing,
											connector.TableName,
											connector.Index,
											project));
									}
								}
							}
							else
							{
								// Target Connector mit Pairing falsch konfiguriert.
								buildErrorListe.Add(
								new BuildError(
									connector.Id,
									Build_Error_checkConnectors_PairABConnectionMissing,
									connector.TableName,
									connector.Index,
									project));
							}
						}
					}
				}

                // Im Falle von falsch vernetzen Conns werden die AddressGapChecks Fehler erzeugen...
			}
		}

		#endregion

		#region checkMinimalConnectionPresent

		private static void checkMinimalConnectionPresent(IProjectCore project, iActivePort port, BuildErrorList buildErrorListe)
		{
			// Requires at least one connected input, if the port has inputs, and always at least
			// one connected output.
			bool inputsConnected = false;
			bool outputsConnected = false;
			int countTargetCons = 0;

			List<iActiveConnector> connectorList = project.GetCore.ActiveConnector.OfActivePort(port);
			foreach (iActiveConnector connector in connectorList)
			{
				if (connector.Is_Source == true)
				{
					if (connector.Net != -1)
					{
						outputsConnected = true;
					}
				}
				else
				{
					// countTargetCons is only compared with zero, so it may stop counting once the
					// loop exits early.
					countTargetCons++;
					if (connector.Net != -1)
					{
						inputsConnected = true;
					}
				}

				if (inputsConnected)
				{
					if (outputsConnected)
					{
						// Once a connected input and a connected output are both found, further
						// connectors cannot change the result.
						break;
					}
				}
			}

			// A port with no input connectors passes the input check.
			if (countTargetCons > 0 && !inputsConnected)
			{
				buildErrorListe.Add(
					new BuildError(
					port.Id,
					Build_Error_checkMinimalConnectionPresent_InputsNotConnected,
					port.TableName,
					port.Index,
					project));
			}

			// A port without any source connector always fails this check, because
			// outputsConnected stays false.
			if (!outputsConnected)
			{
				buildErrorListe.Add(
					new BuildError(
					port.Id,
					Build_Error_checkMinimalConnectionPresent_OutputsNotConnected,
					port.TableName,
					port.Index,
					project));
			}
		}

		#endregion

		#endregion
	}
}
