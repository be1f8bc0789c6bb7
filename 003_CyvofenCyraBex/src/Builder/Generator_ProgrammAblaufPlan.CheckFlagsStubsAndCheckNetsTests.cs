/*
 * Supplies hand-written test doubles nested in Test_CheckFlags and an NUnit fixture for the net
 * check of Generator_ProgrammAblaufPlan. Test_CheckNetsIsCalled replaces the generator's static
 * dependency delegates with lambdas, runs Generate, and checks three things: the net check runs
 * once, it gets the given project, and its errors are merged with those from device input
 * processing. The other three tests build a project from resource and active-connector stubs and
 * call checkNets directly. They expect null when a net has exactly one connector flagged true, a
 * NoSource error when it has none, and a MoreSources error when it has two or more. Because the
 * dependencies are static fields, values assigned in one test stay in effect for whatever runs
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.CyraBex.Data;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
	public partial class Generator_ProgrammAblaufPlan
	{
		public partial class Test_CheckFlags
		{
			public partial class BaseObjectProviderStub : iBaseObjectProvider
			{
				/// <summary>
				/// Provider double that really answers only Find. Add, the object arrays,
				/// CurrentMasterDevice, MaxSlaveCount, NewMasterDeviceSet and both Is...Allowed
				/// checks throw NotImplementedException, so a test using it fails as soon as the
				/// code under test touches anything other than Find.
				/// </summary>
				public void Add(iBaseObject newBaseObject)
				{
					throw new NotImplementedException();
				}

				public iBaseObject[] AllBaseObjects
				{
					get { throw new NotImplementedException(); }
				}

				public iBaseObject[] AllowedBaseObjects
				{
					get { throw new NotImplementedException(); }
				}

				public iBaseDeviceMaster CurrentMasterDevice
				{
					get { throw new NotImplementedException(); }
				}

				public byte MaxSlaveCount
				{
					get { throw new NotImplementedException(); }
				}

				/// <summary>
				/// Objects that Find can return; a test fills this list before the run. Order
				/// matters when two entries share an Id, because List.Find returns the first match.
				/// </summary>
				public List<IBaseIdObject> _baseIdObjects = new List<IBaseIdObject>();
				/// <summary>
				/// Log of every id passed to Find, in call order, including repeated ids and ids
				/// that matched nothing, so a test can assert which lookups were made.
				/// </summary>
				public List<string> _idQuerys = new List<string>();
				
				public IBaseIdObject Find(string baseObjectID)
				{
					// The id is recorded before the lookup, so a query is logged even when it
					// returns null.
					_idQuerys.Add(baseObjectID);
					// List.Find yields null when no entry has this Id, and string == compares
					// ordinally and case-sensitively. For example, with objects "A" and "B"
					// stored, Find("a") logs "a" and returns null.
					return _baseIdObjects.Find(x => x.Id == baseObjectID);
				}

				public void NewMasterDeviceSet(int MasterDeviceUID)
				{
					throw new NotImplementedException();
				}

				public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
				{					
					throw new NotImplementedException();
				}

				public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
				{
					throw new NotImplementedException();
				}

				public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;
			}
			/// <summary>
			/// Connector double whose Owner and Id are fixed by the constructor; everything else
			/// comes from BaseConnectorStubTemplateEmpty. This lets a test build objects with a
			/// known owner and id.
			/// </summary>
			public class BaseConnectorStub : BaseConnectorStubTemplateEmpty
			{
				private IBaseIdObject _owner;
				private string _id;

				public BaseConnectorStub(IBaseIdObject owner,string id)
				{
					_owner = owner;
					_id = id;
				}

				public override IBaseIdObject Owner { get { return _owner; } }
				public override string Id { get { return _id; } }
			}
			/// <summary>
			/// Port double that overrides only Owner, which is taken from the constructor; all
			/// other members come from BasePortStubTemplateEmpty.
			/// </summary>
			public class BasePortStub : BasePortStubTemplateEmpty
			{
				private IBaseIdObject _owner;

				public BasePortStub(IBaseIdObject owner)
				{
					_owner = owner;
				}

				public override IBaseIdObject Owner { get { return _owner; } }
			}
			/// <summary>
			/// Flag double that adds nothing to BaseFlagStubTemplateEmpty, giving tests a concrete
			/// type to instantiate.
			/// </summary>
			public class BaseFlagStub : BaseFlagStubTemplateEmpty
			{ }
			/// <summary>
			/// App module double in which each member throws NotImplementedException. It can be
			/// passed where an iBaseObject or IBaseAppModule is required, but only as long as the
			/// code under test reads none of its members.
			/// </summary>
			public class BaseAppModuleStub : iBaseObject, IBaseAppModule
			{
				#region iBaseObject Member

				public string Category { get { throw new NotImplementedException(); } }
				public iBasePort[] Ports { get { throw new NotImplementedException(); } }
				public iBaseText[] Texts { get { throw new NotImplementedException(); } }
				public string Typ { get { throw new NotImplementedException(); } }
				public System.IO.Stream MessagesStream { get { throw new NotImplementedException(); } }

				public iBasePort GetPort(string id)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IBaseIdObject Member

				public string Id { get { throw new NotImplementedException(); } }
				public IBaseIdObject Owner { get { throw new NotImplementedException(); } }
				public IBaseIdObject Find(string Id)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IBaseAppModule Member

				public bool AesEncrypted { get { throw new NotImplementedException(); } }
				public uint AnzahlFixInputs { get { throw new NotImplementedException(); } }
				public uint AnzahlMaxInputs { get { throw new NotImplementedException(); } }
				public eBaseAvailability Availability { get { throw new NotImplementedException(); } }
				public string BinaryFile { get { throw new NotImplementedException(); } }
				public string BinaryFileSimulation { get { throw new NotImplementedException(); } }
				public IBaseAppConfig Configuration { get { throw new NotImplementedException(); } }
				public IModul GenerateModul()
				{
					throw new NotImplementedException();
				}
				public int ModuleNumber { get { throw new NotImplementedException(); } }
				public bool PageAlign { get { throw new NotImplementedException(); } }
				public IBaseResourceRequest[] Resources { get { throw new NotImplementedException(); } }
				public bool UploadCpu1 { get { throw new NotImplementedException(); } }
				public bool UploadCpu2 { get { throw new NotImplementedException(); } }
				public string Version { get { throw new NotImplementedException(); } }

				#endregion

				#region ComDescriptive Member

				public int SortPosition { get { throw new NotImplementedException(); } }

				#endregion

				#region iBaseIcon Member

				public iBaseImage Icon { get { throw new NotImplementedException(); } }

				#endregion

				#region IBaseAppModule Member


				public byte[] Crc { get { throw new NotImplementedException(); } }

				#endregion

				#region iBaseObject Member

				public System.IO.Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }

				#endregion
			}
			/// <summary>
			/// Device double built the same way: each IBaseDevice, iBaseObject, IBaseIdObject and
			/// icon member throws NotImplementedException. Reading any of them fails the test.
			/// </summary>
			public class BaseDeviceStub : IBaseDevice
			{
				#region IBaseDevice Member

				public IBaseUsbActions UsbActions { get { throw new NotImplementedException(); } }
				public eBaseAvailability Availability { get { throw new NotImplementedException(); } }

				#endregion

				#region iBaseObject Member

				public string Category { get { throw new NotImplementedException(); } }
				public iBasePort[] Ports { get { throw new NotImplementedException(); } }
				public iBaseText[] Texts { get { throw new NotImplementedException(); } }
				public string Typ { get { throw new NotImplementedException(); } }
				public System.IO.Stream MessagesStream { get { throw new NotImplementedException(); } }

				public iBasePort GetPort(string id)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IBaseIdObject Member

				public string Id { get { throw new NotImplementedException(); } }
				public IBaseIdObject Owner { get { throw new NotImplementedException(); } }
				public IBaseIdObject Find(string Id)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region iBaseIcon Member

				public iBaseImage Icon { get { throw new NotImplementedException(); } }

				#endregion

				#region iBaseDevice Member

				public iBaseInitValue[] InitValues { get { throw new NotImplementedException(); } }

				#endregion

				#region iBaseObject Member

				public System.IO.Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }

				#endregion
			}
	 
		}

		[NUnit.Framework.TestFixture]
		public partial class Test_CheckNets
		{
			/// <summary>
			/// Static delegate fields typed like the generator's dependencies. The test below
			/// assigns the generator's own fields through the Generator_ProgrammAblaufPlan prefix,
			/// not these.
			/// </summary>
			static CheckFlagsDelegate _CheckFlagsDependency;
			static ProcessDevicePortsDelegate _Process_DevicePortsInput_Dependency;
			static ProcessDevicePortsDelegate _Process_DevicePortsOutput_Dependency;
			static Generate_ResourceMappingDelegate _Generate_ResourceMapping_Dependency;
			static Generate_AppModuleCallsDelegate _Generate_AppModuleCallsDependency;
			static BuildJobProgressChanged _BuildJobProgressChanged_Dependency;
			
			/// <summary>
			/// Checks how Generate wires the net check in, not the net check itself. Every other
			/// step is replaced by a lambda, and the net check is replaced by one that counts
			/// calls, records its project and returns one error.
			/// </summary>
			[NUnit.Framework.Test]
			public void Test_CheckNetsIsCalled()
			{
				BuildErrorList _received_list = null;
				BuildJobProgressChanged _progress_delegate;
				ProjectCoreStubTemplateEmpty _project;
				IProjectCore _prj;
				//hier alle dependcies ausschalten
				int _callCounter = 0;
				_received_list = null; //wir übergeben absichtlich null. Die Methode sollte selbst ein Objekt erzeugen
				// The flag check returns null here, and the final count of two requires that a
				// null result adds no errors.
				Generator_ProgrammAblaufPlan._CheckFlagsDependency = ((project) => { return null; });
				// Input processing asserts that it receives a non-null list, which proves Generate
				// creates the list before this step. It then adds error "r", the first of the two
				// errors expected at the end.
				Generator_ProgrammAblaufPlan._Process_DevicePortsInput_Dependency = ((project, bindata, list, progress) =>
				{
					NUnit.Framework.Assert.IsNotNull(list, "BuildErrorList darf nicht null sein");
					list.Add(new BuildError("r", "r1", "r2", 0, project));
				});
				// Output processing, resource mapping and module-call generation do nothing, so
				// they contribute no errors.
				Generator_ProgrammAblaufPlan._Process_DevicePortsOutput_Dependency = ((project, bindata, list, progress) => { });
				Generator_ProgrammAblaufPlan._Generate_ResourceMapping_Dependency = ((project) => { });
				Generator_ProgrammAblaufPlan._Generate_AppModuleCallsDependency = ((project, bindata, list, modules) => { });
				// Progress reports are ignored; the test checks only call count, error count and
				// project identity.
				_progress_delegate = ((percentage, message) => { });
				// Net-check replacement: it records the project it receives, counts its calls and
				// returns a fresh list holding one error "t", which Generate has to merge into the
				// output list.
				Func<IProjectCore, BuildErrorList> checkNets = (project) =>
				{
					_prj = project;
					_callCounter++;
					BuildErrorList buildErrorList = new BuildErrorList();
					buildErrorList.Add(new BuildError("t", "t1", "t2", 1, project));
					return buildErrorList;
				};
				// _prj must be definitely assigned before the AreSame below reads it. The
				// assignment inside the lambda does not count for that rule, so null is set here
				// and only a call to the net check replaces it.
				_prj = null;
				_project = new ProjectCoreStubTemplateEmpty();
				// The method-group conversion turns the local Func into the dependency delegate.
				// It is installed after the project exists and before Generate runs.
				_CheckNetsDependency = checkNets.Invoke;

				// The second argument is null; none of the lambdas above read their bindata
				// parameter.
				Generate(_project, null, out _received_list, _progress_delegate);
				NUnit.Framework.Assert.AreEqual(1, _callCounter, "Falsche Anzahl Aufrufe von _CheckNetsDependency während Generate");
				// One error from input processing plus one from the net check gives 1 + 1 = 2. If
				// Generate kept only the net check's own list, the count would be 1.
				NUnit.Framework.Assert.AreEqual(1 + 1, _received_list.Count, "Falsche Anzahl an Fehlern");
				NUnit.Framework.Assert.AreSame(_project, _prj, "es wurde nicht mit dem korrekten projekt gearbeitet");
			}

			/// <summary>
			/// Each net summary has exactly one connector flagged true: net 2 at its third entry,
			/// net 5 at its first. checkNets must then report nothing, and the result has to be
			/// null rather than an empty list.
			/// </summary>
			[NUnit.Framework.Test]
			public void Test_CheckNets_Ok()
			{
				ProjecGetResourcesStub projectGetResourcesStub = new ProjecGetResourcesStub();
				const int NetIndex1 = 1;
				// Five resource items indexed 1 to 5; nets 2 and 5, the ones given connector
				// summaries below, are among them.
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(NetIndex1, 12, "a Table Name"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));

				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				const int NetIndex2 = 2;
				// A TestActiveConnectorNetSummary collects the connectors of one net, and each
				// ActiveConnectorStub repeats that net number.
				TestActiveConnectorNetSummary activeConnectorNetSummaryBoard2 = new TestActiveConnectorNetSummary(NetIndex2);
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, true));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));

				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummaryBoard2);
				const int NetIndex5 = 5;
				TestActiveConnectorNetSummary activeConnectorNetSummary5 = new TestActiveConnectorNetSummary(NetIndex5);
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, true));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummary5);

				// ProjectGetStub exposes both stubs to checkNets through the project. The three
				// direct tests use the same construction and differ only in the connector flags.
				IProjectCore project = new ProjectStub(new ProjectGetStub(projectGetResourcesStub, projectGetActiveConnectorStub));
				// checkNets is called directly, without Generate, so none of the dependency
				// delegates take part.
				BuildErrorList buildErrorList  = checkNets(project);
				//listen müssen genau nicht angelegt werden
				NUnit.Framework.Assert.IsNull(buildErrorList, "es wurden fehler gemeldet die nicht exisitieren");
			}

			/// <summary>
			/// Same setup as Test_CheckNets_Ok, except that net 5 now has no connector flagged
			/// true. Traced: net 2 has one true entry and passes, net 5 has zero and yields exactly
			/// one error.
			/// </summary>
			[NUnit.Framework.Test]
			public void Test_CheckNets_NetsWithoutSource()
			{
				ProjecGetResourcesStub projectGetResourcesStub = new ProjecGetResourcesStub();
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));

				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				const int NetIndex2 =2;
				TestActiveConnectorNetSummary activeConnectorNetSummaryBoard2 = new TestActiveConnectorNetSummary(NetIndex2);
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2,false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2,false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2,true));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2,false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2,false));

				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummaryBoard2);
				const int NetIndex5 = 5;
				TestActiveConnectorNetSummary activeConnectorNetSummary5 = new TestActiveConnectorNetSummary(NetIndex5);
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5,false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5,false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5,false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummary5);

				IProjectCore project = new ProjectStub(new ProjectGetStub(projectGetResourcesStub, projectGetActiveConnectorStub));
				BuildErrorList buildErrorList  = checkNets(project);
				NUnit.Framework.Assert.AreEqual(1, buildErrorList.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
				// The error names the net through VerificationResource.Table_Name and the net
				// number, whatever table name string the resource item itself carries.
				NUnit.Framework.Assert.AreEqual(VerificationResource.Table_Name, buildErrorList[0].ObjectTableName);
				NUnit.Framework.Assert.AreEqual(NetIndex5, buildErrorList[0].ObjectIndex, "falsche Netznummer geliefert");
				// This message id separates the no-source case from the MoreSources case in the
				// next test.
				NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_NoSource", buildErrorList[0].MessageId, "falsche Error Message ID geliefert");  
			}

			/// <summary>
			/// Adds net 6 and gives nets 5 and 6 several true entries. Net 2 has one and passes,
			/// net 5 has two and net 6 has three, and each of the last two yields one MoreSources
			/// error, so any count above one is treated alike.
			/// </summary>
			[NUnit.Framework.Test]
			public void Test_CheckNets_NetsMoreSource()
			{
				ProjecGetResourcesStub projectGetResourcesStub = new ProjecGetResourcesStub();
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
				// Resource 6 follows the same pattern as items 2 and 5, so the new net 6 has a
				// resource entry as well.
				projectGetResourcesStub.All_Test.Add(new ResourceItemStub(6, 0, string.Empty));

				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				const int NetIndex2 = 2;
				TestActiveConnectorNetSummary activeConnectorNetSummaryBoard2 = new TestActiveConnectorNetSummary(NetIndex2);
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, true));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));
				activeConnectorNetSummaryBoard2.List.Add(new ActiveConnectorStub(2, false));

				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummaryBoard2);
				const int NetIndex5 = 5;
				TestActiveConnectorNetSummary activeConnectorNetSummary5 = new TestActiveConnectorNetSummary(NetIndex5);
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, true));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, true));
				activeConnectorNetSummary5.List.Add(new ActiveConnectorStub(5, false ));
				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummary5);
				
				// Three of net 6's five connectors are flagged true, more than net 5's two, yet
				// the expected message id is the same.
				const int NetIndex6 = 6;
				TestActiveConnectorNetSummary activeConnectorNetSummary6 = new TestActiveConnectorNetSummary(NetIndex6);
				activeConnectorNetSummary6.List.Add(new ActiveConnectorStub(6, true));
				activeConnectorNetSummary6.List.Add(new ActiveConnectorStub(6, true));
				activeConnectorNetSummary6.List.Add(new ActiveConnectorStub(6, false));
				activeConnectorNetSummary6.List.Add(new ActiveConnectorStub(6, false));
				activeConnectorNetSummary6.List.Add(new ActiveConnectorStub(6, true));
				projectGetActiveConnectorStub.Test_NetSummarys.Add(activeConnectorNetSummary6);
				

				IProjectCore project = new ProjectStub(new ProjectGetStub(projectGetResourcesStub, projectGetActiveConnectorStub));
				BuildErrorList buildErrorList = checkNets(project);
				// Errors are expected in the order the summaries were added, net 5 first and then
				// net 6, with none from net 2.
				NUnit.Framework.Assert.AreEqual(2, buildErrorList.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
				NUnit.Framework.Assert.AreEqual(VerificationResource.Table_Name, buildErrorList[0].ObjectTableName);
				NUnit.Framework.Assert.AreEqual(NetIndex5, buildErrorList[0].ObjectIndex, "falsche Netznummer geliefert");
				NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_MoreSources", buildErrorList[0].MessageId, "falsche Error Message ID geliefert");
				NUnit.Framework.Assert.AreEqual(VerificationResource.Table_Name, buildErrorList[1].ObjectTableName);
				NUnit.Framework.Assert.AreEqual(NetIndex6, buildErrorList[1].ObjectIndex, "falsche Netznummer geliefert");
				NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_MoreSources", buildErrorList[1].MessageId, "falsche Error Message ID geliefert");
			}
	}
	}
}
