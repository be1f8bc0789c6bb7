/*
 * Unit tests for Generator_ProgrammAblaufPlan.checkFlags, run with NUnit, each of which builds a
 * fresh project from hand-written stubs, calls checkFlags once and then checks two results: which
 * connector ids were looked up in the base object provider, and in what order, and which build
 * errors came back. The stubs form a chain: ProjectStub.GetCore yields a ProjectGetStub, whose
 * ActiveConnector yields a ProjectGetActiveConnectorStub, whose All() returns the _All list filled
 * during setup. Across the four tests, a lookup is expected for each connector that is not
 * connected and for a connected one whose Net is -1. An error is expected only when that
 * connector's port belongs to a BaseFlagStub. Active connectors and base connector stubs are
 * registered under the same id and in the same order, so both expected lists follow the order of
 * _All.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using System.CodeDom;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {
		/// <summary>
		/// testklasse zu der Methode checkFlags
		/// </summary>
        public partial class Test_CheckFlags
        {
			/// <summary>
			/// test methode
			/// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlags()
            {			
				// Collects, in setup order, each connector id that checkFlags is expected to look
				// up; here only the connectors marked "nicht erfullt" are added, never the
				// connected ones.
				List<string> ids = new List<string>();
				// Only the flag-backed entries (connectors 6 and 7) get an expected error; the
				// unconnected app module and device connectors (3 to 5) are looked up but must
				// yield no error.
				List<IBuildError> buildErrorsExpected = new List<IBuildError>();
				List<IBuildError> buildErrorsOut;

				//debug: setup
				BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
				// Fresh stubs in every test keep each test's connector list separate from the
				// other tests.
				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				// The project is built before any connector is added; this works because All()
				// returns the _All list itself, so later additions are still seen through the
				// project.
				ProjectStub projectStoopid = new ProjectStub(new ProjectGetStub(projectGetActiveConnectorStub),baseObjectProviderStub);

				//1 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector1",1,"",0)); 
				// Each active connector gets a base connector stub with the same id; the owner
				// passed to its port stub (app module, device or flag) decides whether an
				// unconnected connector produces an error.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector1"));

				//2 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector2",1,"",0)); 
				// ActiveConnectorStub arguments read (connected, id, net, tableName, index), so
				// connector 2 is connected with Net 1 and therefore expects neither a lookup nor
				// an error.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

				//3 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector3", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));
				// Connector 3 is unconnected, so its id must appear in the lookup sequence, but
				// its port belongs to an app module, so no error is expected for it.
				ids.Add("Cyvofen_Id_Connector3");

				//4 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector4", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));
				ids.Add("Cyvofen_Id_Connector4");

				//5 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector5", -1,"",0)); 
				// Connector 5 differs from connectors 3 and 4 only by having a device as port
				// owner; it is still looked up and still produces no error.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));
				ids.Add("Cyvofen_Id_Connector5");

				//6 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector6", -1,"aport",123)); 
				// Connector 6 is unconnected and its port belongs to a flag, which is the case in
				// this test where an error is expected.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
				ids.Add("Cyvofen_Id_Connector6");
				// The expected error carries the connector's id, the NotConnected message id, and
				// the table name "aport" and index 123 from its ActiveConnectorStub; the project
				// argument is not compared by the asserts below.
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector6",
					"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
					"aport",
					123,
					projectStoopid));

				//7 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector7", 54,"aport",321)); 
				// Connector 7 has Net 54 rather than -1 and still expects NotConnected, so for an
				// unconnected flag the Connected value, not Net, decides the message.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector7"));
				ids.Add("Cyvofen_Id_Connector7");
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector7",
					"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
					"aport",
					321,
					projectStoopid));
				
				//ausfuehren
				buildErrorsOut = Generator_ProgrammAblaufPlan.checkFlags(projectStoopid); 
				//debug: logiken
				Assert.AreEqual(ids.Count,baseObjectProviderStub._idQuerys.Count,"falsche Anzahl von BaseObject anfragen");
				// The count is asserted just before this loop, and a failing NUnit assert ends the
				// test, so indexing _idQuerys with i cannot run past its end.
				for (int i = 0; i < ids.Count; i++)
				{
					// Comparing position by position pins the order: checkFlags must look
					// connectors up in the order in which All() returns them.
					Assert.AreEqual(ids[i],baseObjectProviderStub._idQuerys[i],"falsche Abfrage");
				}
				Assert.AreEqual(buildErrorsExpected.Count,buildErrorsOut.Count,"Falsche Anzahl von build errors");
				// Errors are matched by position and only on Id, MessageId, ObjectIndex and
				// ObjectTableName, so checkFlags must emit them in connector order.
				for (int i = 0; i < buildErrorsOut.Count; i++)
				{
					Assert.AreEqual(buildErrorsExpected[i].Id,buildErrorsOut[i].Id,"Id nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].MessageId,buildErrorsOut[i].MessageId,"MessageId nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectIndex,buildErrorsOut[i].ObjectIndex,"ObjectIndex nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectTableName,buildErrorsOut[i].ObjectTableName,"ObjectTableName nicht korrekt");
				}
			}

			/// <summary>
			/// test methode
			/// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlags2()
            {			
				// This variant puts an unconnected flag first and mixes in connected app module
				// connectors, checking that an error at the front of the list and a Net other than
				// -1 still yield NotConnected.
				List<string> ids = new List<string>();
				List<IBuildError> buildErrorsExpected = new List<IBuildError>();
				List<IBuildError> buildErrorsOut;
			
				//debug: setup
				BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				ProjectStub projectStoopid = new ProjectStub(new ProjectGetStub(projectGetActiveConnectorStub),baseObjectProviderStub);

				//1 nicht erfullter flag
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector1", 25,"portATable",87)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector1"));
				// Connector 1 has Net 25 but Connected false; the test expects both a lookup and a
				// NotConnected error with "portATable" and 87.
				ids.Add("Cyvofen_Id_Connector1");
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector1",
					"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
					"portATable",
					87,
					projectStoopid));

				//2 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector2",1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

				//3 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector3", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));
				ids.Add("Cyvofen_Id_Connector3");

				//4 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector4",65,"",0)); 
				// Connector 4 is connected with Net 65; like connector 2, it expects no lookup, so
				// its id is not added to ids.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

				//5 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector5", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));
				ids.Add("Cyvofen_Id_Connector5");

				//6 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector6", 26,"aport",123)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
				// Connector 6 carries Net 26 and still expects a NotConnected error, matching
				// connector 1.
				ids.Add("Cyvofen_Id_Connector6");
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector6",
					"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
					"aport",
					123,
					projectStoopid));

				//ausfuehren
				buildErrorsOut = Generator_ProgrammAblaufPlan.checkFlags(projectStoopid); 
				//debug: logiken
				Assert.AreEqual(ids.Count,baseObjectProviderStub._idQuerys.Count,"falsche Anzahl von BaseObject anfragen");
				for (int i = 0; i < ids.Count; i++)
				{
					Assert.AreEqual(ids[i],baseObjectProviderStub._idQuerys[i],"falsche Abfrage");
				}
				Assert.AreEqual(buildErrorsExpected.Count,buildErrorsOut.Count,"Falsche Anzahl von build errors");
				// The expected error order is connector 1 and then connector 6, which is their
				// order in _All.
				for (int i = 0; i < buildErrorsOut.Count; i++)
				{
					Assert.AreEqual(buildErrorsExpected[i].Id,buildErrorsOut[i].Id,"Id nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].MessageId,buildErrorsOut[i].MessageId,"MessageId nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectIndex,buildErrorsOut[i].ObjectIndex,"ObjectIndex nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectTableName,buildErrorsOut[i].ObjectTableName,"ObjectTableName nicht korrekt");
				}
			}

			/// <summary>
			/// test methode
			/// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlagsMissmatch()
            {			
				// Repeats the second test's first five connectors but makes connector 6 connected
				// with Net -1, the case expected to yield NetAndConnectedMissmatch instead of
				// NotConnected.
				List<string> ids = new List<string>();
				List<IBuildError> buildErrorsExpected = new List<IBuildError>();
				List<IBuildError> buildErrorsOut;

				//debug: setup
				BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				ProjectStub projectStoopid = new ProjectStub(new ProjectGetStub(projectGetActiveConnectorStub),baseObjectProviderStub);

				//1 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector1", 25,"portATable",87)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector1"));
				ids.Add("Cyvofen_Id_Connector1");
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector1",
					"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
					"portATable",
					87,
					projectStoopid));

				//2 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector2",1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

				//3 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector3", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));
				ids.Add("Cyvofen_Id_Connector3");

				//4 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector4",65,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

				//5 nicht erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(false, "Cyvofen_Id_Connector5", -1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));
				ids.Add("Cyvofen_Id_Connector5");

				//6 nicht erfullter connector		
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true,  "Cyvofen_Id_Connector6", -1,"aport",123)); 
				// Connector 6 is Connected true with Net -1; unlike the connected connectors 2 and
				// 4 (Net 1 and 65), it is still expected to be looked up.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
				// A lookup is therefore expected for a connected connector as well, whenever its
				// Net is -1.
				ids.Add("Cyvofen_Id_Connector6");
				// The expected message is NetAndConnectedMissmatch, with table "aport" and index
				// 123 taken from the connector stub, as in the NotConnected case.
				buildErrorsExpected.Add((IBuildError)new BuildError(
					"Cyvofen_Id_Connector6",
					"Cyvofen_Id_BuildError_NetAndConnectedMissmatch",
					"aport",
					123,
					projectStoopid));

				//ausfuehren
				buildErrorsOut = Generator_ProgrammAblaufPlan.checkFlags(projectStoopid); 
				//debug: logiken
				Assert.AreEqual(ids.Count,baseObjectProviderStub._idQuerys.Count,"falsche Anzahl von BaseObject anfragen");
				for (int i = 0; i < ids.Count; i++)
				{
					Assert.AreEqual(ids[i],baseObjectProviderStub._idQuerys[i],"falsche Abfrage");
				}
				Assert.AreEqual(buildErrorsExpected.Count,buildErrorsOut.Count,"Falsche Anzahl von build errors");
				for (int i = 0; i < buildErrorsOut.Count; i++)
				{
					Assert.AreEqual(buildErrorsExpected[i].Id,buildErrorsOut[i].Id,"Id nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].MessageId,buildErrorsOut[i].MessageId,"MessageId nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectIndex,buildErrorsOut[i].ObjectIndex,"ObjectIndex nicht korrekt");
					Assert.AreEqual(buildErrorsExpected[i].ObjectTableName,buildErrorsOut[i].ObjectTableName,"ObjectTableName nicht korrekt");
				}
			}

			/// <summary>
			/// test methode
			/// </summary>
			[Test]
			public void Test_CheckFlags_AllConnected()
			{			
				// Every connector here is connected with a Net of 1 or more, the flag-backed
				// connector 6 included, so ids and buildErrorsExpected stay empty.
				List<string> ids = new List<string>();
				List<IBuildError> buildErrorsExpected = new List<IBuildError>();
				List<IBuildError> buildErrorsOut;

				//debug: setup
				BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
				ProjectGetActiveConnectorStub projectGetActiveConnectorStub = new ProjectGetActiveConnectorStub();
				ProjectStub projectStoopid = new ProjectStub(new ProjectGetStub(projectGetActiveConnectorStub),baseObjectProviderStub);

				//1 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector1", 1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector1"));

				//2 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector2", 1,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

				//3 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector3", 5,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));

				//4 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector4", 9,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

				//5 erfullter connector
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector5", 5,"",0)); 
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));

				//6 erfullter flag
				projectGetActiveConnectorStub._All.Add(new ActiveConnectorStub(true, "Cyvofen_Id_Connector6", 21,"aport",123)); 
				// Even a flag-backed connector yields no lookup and no error when it is connected
				// and its Net is 21.
				baseObjectProviderStub._baseIdObjects.Add(
					new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));

				//ausfuehren
				buildErrorsOut = Generator_ProgrammAblaufPlan.checkFlags(projectStoopid); 
				//debug: logiken
				Assert.AreEqual(ids.Count,baseObjectProviderStub._idQuerys.Count,"falsche Anzahl von BaseObject anfragen");
				// With both expected lists empty, the two count asserts demand zero lookups and an
				// empty error list, so no per-item loop is needed.
				Assert.AreEqual(buildErrorsExpected.Count,buildErrorsOut.Count,"Falsche Anzahl von build errors");
			}
			

			/// <summary>
			/// stub klasse zu project
			/// </summary>
			public class ProjectStub : ProjectCoreStubTemplateEmpty
			{				
				/// <summary>
				/// stub klasse
				/// </summary>
				private IProjectGetCore _Get;
				/// <summary>
				/// stub klasse
				/// </summary>
				/// <value>
				/// stub klasse
				/// </value>
				public override IProjectGetCore GetCore
				{
					// Returns the getter passed to the constructor, the first link in the chain
					// that leads down to the connector list.
					get { return _Get; }
				}


				/// <summary>
				/// kontructor
				/// </summary>
				/// <param name="projectGet">parameter</param>
				/// <param name="baseObjectProvider">parameter</param>
				public ProjectStub(
					IProjectGetCore projectGet,
					iBaseObjectProvider baseObjectProvider)
				{
					// _Get is assigned only here, as GetCore has no setter, while
					// BaseObjectProvider stays publicly settable.
					_Get = projectGet;
					BaseObjectProvider = baseObjectProvider;
				}

				/// <summary>
				/// register
				/// </summary>
				/// <value>
				/// stub variable
                /// </value>
                public override iBaseObjectProvider BaseObjectProvider
                {
                    // Holds the same provider stub instance that the tests keep a reference to and
                    // whose recorded lookups they assert on.
                    get;
                    set;
                }
			}

			/// <summary>
			/// stub klasse zu project
			/// </summary>
			public class ProjectGetStub : ProjectGetCore_StubTemplateEmpty
			{				
				/// <summary>
				/// stub klasse
				/// </summary>
				private iProjectGetActiveConnector _activeConnector;

				/// <summary>
				/// stub klasse
				/// </summary>
				/// <value>
				/// stub klasse
				/// </value>
				public override iProjectGetActiveConnector ActiveConnector
				{
					// Returns the exact instance passed in, so the test fills the same object that
					// checkFlags reaches through the project.
					get { return _activeConnector; }
				}


				/// <summary>
				/// kontructor
				/// </summary>
				/// <param name="activeConnector">parameter</param>
				public ProjectGetStub(
					iProjectGetActiveConnector activeConnector)
				{
					// Stored without a null check; a null here would only surface when
					// ActiveConnector is used.
					_activeConnector = activeConnector;
				}
			}

			/// <summary>
			/// stub klasse
			/// </summary>
			public class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
			{
				/// <summary>
				/// gets alle connectoren
				/// </summary>
				/// <returns>alle connectoren</returns>
				public override List<iActiveConnector> All()
				{
					// Returns the field itself, not a copy, so connectors added after the project
					// is built are visible, and the order of All() is the order of the Add calls.
					return _All;
				}

				/// <summary>
				/// connectoren aus stub klasse
				/// </summary>
				public List<iActiveConnector> _All = new List<iActiveConnector>();
			}

			/// <summary>
			/// stub
			/// </summary>
			public class ActiveConnectorStub : ActiveConnectorStubTemplate
			{
				/// <summary>
				/// konstruktor
				/// </summary>
				public ActiveConnectorStub(
					bool connected,
					string id,
					int net,
					string tableName,
					int index)
				{
					// Each parameter is stored in its matching property; the parameter order
					// (connected, id, net, tableName, index) is the one the tests must follow when
					// building connectors.
					Id = id;
					Net = net;
					TableName = tableName;
					Index = index;
					Connected = connected;
				}

				///<summary>
				///id variable
				///</summary>
				public override string Id
				{
					get;
					set;
				}
				///<summary>
				///net variable
				///</summary>
				public override int Net
				{
					// In the tests, a Net of -1 on a connected connector is the mismatch case,
					// while on an unconnected connector Net does not change the expected result.
					get;
					set;
				}
				///<summary>
				///table name variable
				///</summary>
				public override string TableName
				{
					// Together with Index, this is copied into the expected ObjectTableName and
					// ObjectIndex of any error built for this connector.
					get;
					set;
				}
				///<summary>
				///index variable
				///</summary>
				public override int Index
				{
					get;
					set;
				}
				///<summary>
				///connected variable
				///</summary>
				public override bool Connected
				{
					// Connected is the first thing the expected results depend on: false always
					// expects a lookup, while true expects one only when Net is -1.
					get;
					set;
				}
			}

			/// <summary>
			/// stub zu base object provider
			/// </summary>
			public partial class BaseObjectProviderStub : iBaseObjectProvider
			{				
				/// <summary>
				/// stub
				/// </summary>
				private DelegateBaseObjectProviderAllowedBaseObjectsChanged fv;
			}
		}

	}
}
