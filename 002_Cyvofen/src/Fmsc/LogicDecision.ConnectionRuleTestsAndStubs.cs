/*
 * Checks LogicDecision.IsConnectionAllowed with NUnit, using stub connectors wired to a stub main
 * project. Each test creates a MainProjectStub, gives it a BaseObjectProviderStub and sets up
 * ActiveConnectorStub objects. Where a test needs it, each connector is also added to the
 * project's Test_Get.Test_ActiveConnector.TestAll list, and a BaseConnectorStub with the same Id
 * and a chosen Pairing is added to the provider's TestBaseList. The provider's Find resolves an Id
 * back to that BaseConnectorStub, and the project exposes the provider, its Get object and its
 * CombinationProjects collection through overridden members. Every test calls IsConnectionAllowed
 * in both argument orders and expects the same answer each way; only the last test expects true.
 */
namespace Cyvofen.Fmsc
{
	using Cyvofen.Core;
	using Cyvofen.Core.Interfaces;
	using Cyvofen.Core.Interfaces.ProjectInterfaces;
	using Cyvofen.Fmsc.Projects;
	using NUnit.Framework;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Logiken, die wiederholt im Programm benötigt werden. Noch nicht an die richtige Stelle geschoben.
	/// </summary>
	public static partial class LogicDecision
	{
		#region unit_test

		#region LogicDecision_IsConnectionAllowed_Tests
		/// <summary>
		/// Testklasse für LogicDecision.IsConnectionAllowed mit Stubs
		/// </summary>
        private partial class Test_LogicDecision_IsConnectionAllowed
		{
            /// <summary>
            /// Neef Hardware mit Flags beheben. aber nur eine Flag möglich.
            /// </summary>
            [Test]
            public void Test_NeedsHardwareOhnePairing_ViaFlag()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // Test_BaseObjectProvider has no initializer, so it must be assigned before the
                // TestBaseList.Add calls below; otherwise those calls dereference null and throw.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Combination connector
                ActiveConnectorStub sourceConnector = new ActiveConnectorStub()
                {
                    Index = 1,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                // The Id must equal the TestId of the BaseConnectorStub registered just below.
                // BaseObjectProviderStub.Find compares Ids with exact string equality, so any
                // difference in case or spelling makes the lookup return null.
                sourceConnector.Id = "Cyvofen_Id_Test_sourceConnector";
                (sourceConnector.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(sourceConnector);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sourceConnector",
                    TestPairing = string.Empty,
                });
                // BindIndex is given the same value as Index for each connector in this test (1,
                // 2, 3, 4).
                sourceConnector.BindIndex = 1;
                sourceConnector.Connected = false;
                sourceConnector.Data_Type = "testType";
                // The source side of the pair: marked as a source, Has_Source set, not connected,
                // and NO_HARDWARE.
                sourceConnector.TestIsSource = true;
                //Dieser hat Source
                sourceConnector.Has_Source = true;
                // Of the four connectors built here, only sinkNeedHardware is NEED_HARDWARE; this
                // one and both flag connectors stay NO_HARDWARE.
                sourceConnector.TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;

                // First flag connector: not a source, no source, not connected, placed in Net 1.
                // It is the second argument of the calls under test.
                ActiveConnectorStub flagConnector1 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                flagConnector1.Id = "Cyvofen_Id_Test_flagConnector1";
                (flagConnector1.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(flagConnector1);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_flagConnector1",
                    TestPairing = string.Empty,
                });
                flagConnector1.BindIndex = 2;
                flagConnector1.Connected = false;
                // flagConnector1, flagConnector2 and sinkNeedHardware all get Net 1.
                // sourceConnector gets no Net assignment.
                flagConnector1.Net = 1;
                flagConnector1.Data_Type = "testType";
                flagConnector1.TestIsSource = false;
                flagConnector1.Has_Source = false;
                flagConnector1.TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                
                // Second flag connector: same settings as flagConnector1 except Connected is true,
                // so Net 1 already holds a connected member.
                ActiveConnectorStub flagConnector2 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                flagConnector2.Id = "Cyvofen_Id_Test_flagConnector2";
                (flagConnector2.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(flagConnector2);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_flagConnector2",
                    TestPairing = string.Empty,
                });
                flagConnector2.BindIndex = 3;
                // Connected differs from flagConnector1, which remains unconnected.
                flagConnector2.Connected = true;
                flagConnector2.Net = 1;
                flagConnector2.Data_Type = "testType";
                flagConnector2.TestIsSource = false;
                flagConnector2.Has_Source = false;
                flagConnector2.TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                
                // The connector that needs hardware, connected and in Net 1. It is never passed to
                // IsConnectionAllowed here. It is reachable only through the project's TestAll
                // list and the provider's TestBaseList.
                ActiveConnectorStub sinkNeedHardware = new ActiveConnectorStub()
                {
                    Index = 4,
                    Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                sinkNeedHardware.Id = "Cyvofen_Id_Test_sinkNeedHardware";
                (sinkNeedHardware.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(sinkNeedHardware);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sinkNeedHardware",
                    TestPairing = string.Empty,
                });
                sinkNeedHardware.BindIndex = 4;
                // Like flagConnector2, this connector is marked connected in Net 1.
                sinkNeedHardware.Connected = true;
                sinkNeedHardware.Net = 1;
                sinkNeedHardware.Data_Type = "testType";
                sinkNeedHardware.TestIsSource = false;
                sinkNeedHardware.Has_Source = false;
                // NEED_HARDWARE makes this the only connector in the test whose hardware type is
                // not NO_HARDWARE.
                sinkNeedHardware.TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                // End Arrange

                // Act
                string message;
                // Both orders (source then flag, flag then source) must return false. The out
                // message is overwritten by the second call and never checked.
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(sourceConnector, flagConnector1, out message), "Connection nicht erlaubt, hardware gefordert");
                // back
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(flagConnector1, sourceConnector, out message), "Connection nicht erlaubt, hardware gefordert");
            }

            /// <summary>
			/// Teste: IsConnectionAllowed darf nicht erlaubt sein, da zwei Combination Connectoren im selben Netz sind.
			/// </summary>
			[Test]
            public void Test_NichtErlaubt_ZweiCombinationConnectorenImSelbenNetz()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // The two connectors below are built without Project, Index or an owner port. They
                // are not added to TestAll or TestBaseList, so this project and its provider are
                // not linked to them.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Combination connector
                ActiveConnectorStub current = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = true,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                //First passiv connector -> Combination connector
                ActiveConnectorStub inserted = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = true,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // End Arrange
                //
                // Act
                string message;
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 combination connectoren im selben Netz");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 combination connectoren im selben Netz");
            }

            /// <summary>
			/// Teste: IsConnectionAllowed darf nicht erlaubt sein, da zwei Sourcen verbunden werden sollen.
			/// </summary>
			[Test]
            public void Test_NichtErlaubt_ZweiSourcen()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // Four scenarios, each checked in both argument orders, all expected to be false.
                // Both connectors are always sources with Has_Source set, not connected, not
                // combination connectors and of the same data type; only the hardware types vary.
                // The pairs are NO/NO, B/NO, A/NO and B/A. The project built here is never linked
                // to the connectors.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Combination connector
                ActiveConnectorStub current = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    //
                    // Hardware ist was anderes als RegularModule, somit dann der Flag nach RegularModule setzen
                    // RegularModule läßt keiner zu nur der Flag des anderen soll gesetzt werden können.
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                //First passiv connector -> Combination connector
                ActiveConnectorStub inserted = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    //
                    // Hardware ist was anderes als RegularModule, somit dann der Flag nach RegularModule setzen
                    // RegularModule läßt keiner zu nur der Flag des anderen soll gesetzt werden können.
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // End Arrange
                //
                // Act
                string message;
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                //
                // Arrange
                //First activ connector -> Combination connector
                current = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                };
                //First passiv connector -> Combination connector
                inserted = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // End Arrange
                //
                // Act
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                //
                // Arrange
                //First activ connector -> Combination connector
                current = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                };
                //First passiv connector -> Combination connector
                inserted = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // End Arrange
                //
                // Act
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                //
                // Arrange
                //First activ connector -> Combination connector
                current = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                };
                //First passiv connector -> Combination connector
                inserted = new ActiveConnectorStub()
                {
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                };
                // End Arrange
                //
                // Act
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 Sourcen dürfen nicht verbunden werden");
            }

            /// <summary>
			/// NeedHardware nur YesHardware anschließen
			/// - NeedsHardware
			/// </summary>
			[Test]
            public void Test_NichtErlaubt_NeedHardwareNoHardware()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // Runs the NO_HARDWARE source against NEED_HARDWARE sink case twice. The first
                // round registers the base connectors with an empty Pairing, the second with a
                // null Pairing. Both rounds must reject the connection in both orders.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Combination connector
                ActiveConnectorStub current = new ActiveConnectorStub()
                {
                    Index = 1,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                // Matches the TestId "Cyvofen_Id_Test_source" used in the provider entry below.
                current.Id = "Cyvofen_Id_Test_source";
                (current.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(current);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_source",
                    TestPairing = string.Empty,
                });
                // BindIndex is set equal to Index (1) here, and to 2 for the sink below.
                current.BindIndex = 1;
                current.Connected = false;
                current.Data_Type = "testType";
                current.TestIsSource = true;
                // The source side: marked as a source with Has_Source set, and NO_HARDWARE.
                current.Has_Source = true;
                current.TestHardwareType = global::Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                //First passiv connector -> Combination connector
                ActiveConnectorStub inserted = new ActiveConnectorStub()
                {
                    Index = 2,
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                // Matches the TestId "Cyvofen_Id_Test_sink" in the provider entry below.
                inserted.Id = "Cyvofen_Id_Test_sink";
                (inserted.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(inserted);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sink",
                    TestPairing = string.Empty,
                });
                inserted.BindIndex = 2;
                inserted.Connected = false;
                inserted.Data_Type = "testType";
                // The sink side: not a source and without a source of its own.
                inserted.TestIsSource = false;
                //Der hat KEINE Source
                inserted.Has_Source = false;
                // NEED_HARDWARE on the sink, facing the NO_HARDWARE source, is the mismatch both
                // assertions expect to be rejected.
                inserted.TestHardwareType = global::Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                // End Arrange
                //
                // Act
                string message;
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, Non Hardware Sourcen dürfen nicht an NeedHardware verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, Non Hardware Sourcen dürfen nicht an NeedHardware verbunden werden");
                
                //
                // Arrange
                //First activ connector -> Combination connector
                mainProject = new MainProjectStub();
                // A fresh project and provider are needed because the second round reuses the same
                // Ids. Added to the old TestBaseList, the new null-pairing entries would sit
                // behind the earlier empty-pairing ones, and List.Find would keep returning the
                // first match, so the null case would never be reached.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                // Rebuilt with the same Index, owner and Project wiring as the first round; only
                // the Pairing stored for it changes.
                current = new ActiveConnectorStub()
                {
                    Index = 1,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                // Same Id as in the first round, looked up in the new provider.
                current.Id = "Cyvofen_Id_Test_source";
                (current.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(current);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_source",
                    TestPairing = null,
                });
                // From here on, the connector settings repeat the first round exactly, so the only
                // difference between the rounds is the Pairing value.
                current.BindIndex = 1;
                current.Connected = false;
                current.Data_Type = "testType";
                current.TestIsSource = true;
                current.Has_Source = true;
                current.TestHardwareType = global::Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                //First passiv connector -> Combination connector
                inserted = new ActiveConnectorStub()
                {
                    Index = 2,
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    Project = mainProject,
                    Test_IsCombinationConnector = false,
                };
                // Same sink Id as before, now resolving to the entry whose Pairing is null.
                inserted.Id = "Cyvofen_Id_Test_sink";
                (inserted.Project as MainProjectStub).Test_Get.Test_ActiveConnector.TestAll.Add(inserted);
                //Pairing eintragen, da über pairing der Have_Source ermittelt wird
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sink",
                    TestPairing = null,
                });
                // Sink setup repeats the first round: index 2, not connected, not a source, no
                // source.
                inserted.BindIndex = 2;
                inserted.Connected = false;
                inserted.Data_Type = "testType";
                inserted.TestIsSource = false;
                //Der hat KEINE Source
                inserted.Has_Source = false;
                // Same NEED_HARDWARE sink as before. The expected result stays false, so it must
                // not depend on whether Pairing is empty or null.
                inserted.TestHardwareType = global::Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                // End Arrange
                //
                // Act
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, Non Hardware Sourcen dürfen nicht an NeedHardware verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, Non Hardware Sourcen dürfen nicht an NeedHardware verbunden werden");

            }

            /// <summary>
			/// Teste: IsConnectionAllowed darf nicht erlaubt sein, da zwei Flags verbunden werden sollen.
			/// </summary>
			[Test]
            public void Test_NichtErlaubt_ZweiFlags()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // Both connectors get Project, Index and Id but are neither added to TestAll nor
                // registered in TestBaseList, so the provider here stays empty. Test_IsFlag is set
                // after each initializer, and is the only setting that separates this test from
                // the allowed case at the end.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Combination connector
                ActiveConnectorStub current = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_Flag1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    //
                    // AXXXXXXXXXXXACHTUNNNNNNGGGGGGGG
                    // Durch das eingeführte verifikationslevel 2 wird der hardwaretyp nicht mehr wirklich abgefragt, weil eine logikflag auch
                    // eingestellt werden kann. somit ist dieser test nichtnotwendig
                    //
                    Has_Source = false,
                    //
                    // Hardware ist was anderes als RegularModule, somit dann der Flag nach RegularModule setzen
                    // RegularModule läßt keiner zu nur der Flag des anderen soll gesetzt werden können.
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                //Flag aber auf true setzen
                current.Test_IsFlag = true;
                //First passiv connector -> Combination connector
                ActiveConnectorStub inserted = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_Flag2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    //
                    // Hardware ist was anderes als RegularModule, somit dann der Flag nach RegularModule setzen
                    // RegularModule läßt keiner zu nur der Flag des anderen soll gesetzt werden können.
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                //Flag aber auf true setzen
                inserted.Test_IsFlag = true;
                // End Arrange
                //
                // Act
                string message;
                // hin
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                                "Connection darf nicht erlaubt werden, 2 Flags dürfen nicht verbunden werden");
                // zurück
                Assert.IsFalse(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                                "Connection darf nicht erlaubt werden, 2 Flags dürfen nicht verbunden werden");
            }
            
            /// <summary>
			/// Teste: IsConnectionAllowed muß erlaubt sein, da keine der beiden angehangen ist.
			/// keines ist combination connector
			/// </summary>
			[Test]
            public void Test_ERLAUBT_2Connectoren_NochKeinerVerbunden_KeinPairing()
            {
                //
                // Arrange
                MainProjectStub mainProject = new MainProjectStub();
                // Same setup as the two-flag test, but Test_IsFlag is never set: no flags, no
                // sources, no combination connectors, NO_HARDWARE, not connected, and nothing
                // registered in the provider. With these settings both argument orders must be
                // allowed.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //First activ connector -> Restrearch instrument -> Combination connector
                ActiveConnectorStub current = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                //First passiv connector -> Restrearch instrument -> Combination connector
                ActiveConnectorStub inserted = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // End Arrange
                //
                // Act
                string message;
                // hin
                Assert.IsTrue(LogicDecision.IsConnectionAllowed(current, inserted, out message),
                              "Connection muß erlaubt werden, combination connector darf mit normalem Connector verbunden werden");
                // zurück
                Assert.IsTrue(LogicDecision.IsConnectionAllowed(inserted, current, out message),
                              "Connection muß erlaubt werden, combination connector darf mit normalem Connector verbunden werden");
            }
            
            #region Test BaseObjectProvider
            /// <summary>
            /// Test IBaseObjectProvider
            /// </summary>
            private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// Holds the base objects that Find searches. Tests add one BaseConnectorStub per
                /// registered connector, and the list starts empty for each new provider.
                /// </summary>
                public List<IBaseIdObject> TestBaseList = new List<IBaseIdObject>();

                /// <summary>
                /// Resolves an Id to a registered base object, which is how the Pairing given in a
                /// test reaches the code under test.
                /// </summary>
                public override IBaseIdObject Find(string baseObjectID)
                {
                    // List.Find scans in insertion order and returns the first element whose Id
                    // equals the argument. It returns null when nothing matches, including on an
                    // empty list. With duplicate Ids the earliest entry wins, and a null argument
                    // matches an entry whose Id is null.
                    return TestBaseList.Find(b => b.Id == baseObjectID);
                }
            }
            #endregion Test BaseObjectProvider

            #region Test BaseConnector
            /// <summary>
            /// Test Base Connector
            /// </summary>
            private class BaseConnectorStub : BaseConnectorStubTemplateEmpty
            {
                /// <summary>
                /// Returned unchanged by Id; it must equal the connector's Id for Find to match it.
                /// </summary>
                public string TestId;
                /// <summary>
                /// Returned unchanged by Pairing. Tests store both string.Empty and null here to
                /// check that each gives the same outcome.
                /// </summary>
                public string TestPairing;

				/// <summary>
				/// Reads the public field on every access, so changing TestId after registration
				/// changes what Find matches.
				/// </summary>
				public override string Id
				{
					get
					{
						return TestId;
					}
				}

				/// <summary>
				/// Passes TestPairing through as is: null stays null and empty stays empty.
				/// </summary>
				public override string Pairing
				{
				    get
				    {
				        return TestPairing;
				    }
				}
            }
            #endregion Test BaseObjectProvider

            #region Mock Main Project (necessary for ActivConnector since its a projeckt child/.

            /// <summary>
            /// MAIN Project
            /// - MainProjectGet -> ActiveConnector(with list of Connectors)
            /// - BaseObjectProvider
            /// </summary>
            private class MainProjectStub : MainProjectStubTemplateEmpty, IMainProject
            {
                /// <summary>
                /// Created together with the project, so tests can reach
                /// Test_Get.Test_ActiveConnector right after construction without assigning
                /// anything.
                /// </summary>
                public MainProjectGetStub Test_Get = new MainProjectGetStub();
                /// <summary>
                /// Returns the same Test_Get instance on every access, so connectors added through
                /// Test_Get are visible to code that reads Get.
                /// </summary>
                public override Cyvofen.Fmsc.Projects.Get.iProjectGet Get
                {
                    get
                    {
                        return Test_Get;
                    }
                }

				public event DelegateDeviceNumberChanged EventDeviceNumberChanged;
				public event DelegateAppModuleListChanged EventAppModuleListChanged;

                /// <summary>
                /// Null until a test assigns it. Each test here assigns a new
                /// BaseObjectProviderStub right after creating the project.
                /// </summary>
                public BaseObjectProviderStub Test_BaseObjectProvider;
                /// <summary>
                /// The getter hands the stored field out through an as-conversion, so an unassigned
                /// field yields null. The setter uses a hard cast: storing null gives null, while
                /// an iBaseObjectProvider of any other type throws InvalidCastException.
                /// </summary>
                public override Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        return Test_BaseObjectProvider as iBaseObjectProvider;
                    }
                    set
                    {
                        Test_BaseObjectProvider = (BaseObjectProviderStub)value;
                    }
                }

                /// <summary>
                /// Starts empty and nothing in these tests adds to it, so CombinationProjects is
                /// always an empty collection here.
                /// </summary>
                public ObservableCollection<ICombinationCore> TestCombinationProjects = new ObservableCollection<ICombinationCore>();
                /// <summary>
                /// Returns the same collection each time, so items added by a caller stay visible
                /// to later reads.
                /// </summary>
                public override ObservableCollection<ICombinationCore> CombinationProjects
                {
                    get
                    {
                        return TestCombinationProjects;
                    }
                }
            }
            #endregion Test IMainProject

            #endregion LogicDecision_IsConnectionAllowed_Tests
        }
		#endregion unit_test
	}
}
