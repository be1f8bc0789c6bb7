/*
 * NUnit tests that call the static Generate_AppModuleCalls.determineConfiguration with hand-built
 * stubs and check what it returns and which build errors it reports. Each test fills a
 * ProjectStub, whose ProjectGetStub supplies the config items for an active port, and fills the
 * configuration elements of a BaseAppModuleStub. It then calls determineConfiguration once and
 * asserts on the returned array, on the entries added to a BuildErrorList, and on the ports
 * recorded in the config item stub's query log. Expected errors are built from the same
 * ActivePortStub and compared field by field by compareBuildError. The project stubs answer only a
 * few members and throw NotSupportedException from the rest, so a call to any other member ends
 * the test with that exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Build;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        /// <summary>
        /// für unit test
        /// </summary>
        [NUnit.Framework.TestFixture]
        private partial class Test_determine
        {
            /// <summary>
            /// testet die funktion determineConfiguration
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_determine_config_Fail()
            {
                // Every test creates fresh stubs, so nothing set up here can leak into another
                // test.
                ProjectStub projStub = new ProjectStub();
                // Config items are appended to the list taken from the stub's AppConfigItemStub.
                // The elements that select them go into the module's configuration stub, and each
                // element stub is given the address of the config item it refers to.
                System.Collections.Generic.List<IAppConfigItem> configItemsStubValues = projStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub baseAppModStub = new BaseAppModuleStub();
                List<IHandoverData> vergleichsDaten = new List<IHandoverData>(); //sind hier nicht wichtig, da fehler erwartet wird

                ActivePortStub aPort = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                // Id, TableName and Index are set because the expected BuildError further down is
                // constructed from these same three values.
                aPort.Id = "Cyvofen_Id_Test_ActivePort";
                aPort.TableName = "ActivePorts";
                aPort.Index = 23;

                // Both flags are true here. The NoCompleted tests set AppConfigCompleted to false
                // and expect the missingConfig message instead of
                // Build_Error_determineConfiguration.
                aPort.RequirementsCompleted = true;
                aPort.AppConfigCompleted = true;

                // die Config Items sind im stub unterschiedlich von den daten in der Element liste. 
                // die daten in der Element Liste werden benutzt um die daten aus der Config Items List zu holen.

                // Element 0
                AppConfigItemStub AInClist = new AppConfigItemStub();
                AInClist.Address = 5;
                AInClist.Value = 1024;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
                // The comparison entry pairs the same address and value as the config item, here
                // (5, 1024).
                vergleichsDaten.Add(new HandoverDataConstantStub(5, 1024));
                // Element 1
                AInClist = new AppConfigItemStub();
                AInClist.Address = 2;
                AInClist.Value = 69;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 69));
                // Element 2
                AInClist = new AppConfigItemStub();
                // Element 2 differs from the others: a config item exists at address 10, but no
                // element stub for address 10 is added. The configuration therefore holds three
                // elements (5, 2, 1) against four config items.
                AInClist.Address = 10;
                AInClist.Value = 99;
                configItemsStubValues.Add(AInClist);
                vergleichsDaten.Add(new HandoverDataConstantStub(10, 99));
                // Element 3
                AInClist = new AppConfigItemStub();
                AInClist.Address = 1;
                AInClist.Value = 0;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(1));
                vergleichsDaten.Add(new HandoverDataConstantStub(1, 0));

                // One call with the filled stubs; the result, the error list and the stub's query
                // log are all checked afterwards.
                IHandoverData[] data = Generate_AppModuleCalls.determineConfiguration(projStub, baseAppModStub, aPort, errorList);

                NUnit.Framework.Assert.IsNotNull(data, "Trotz Fehlern darf nicht null zurück geliefert werden");
                // Exactly one entry is expected in errorList. Its message id must be
                // Build_Error_determineConfiguration, not the missingConfig id used by the other
                // failing tests.
                NUnit.Framework.Assert.AreEqual(1, errorList.Count, "Falsche Anzahl an Buildfehlern geliefert");

                BuildError bError = new BuildError(aPort.Id,
                                                   Build_Error_determineConfiguration,
                                                   aPort.TableName,
                                                   aPort.Index, projStub);

                // compareBuildError checks only Id, MessageId, ObjectIndex and ObjectTableName;
                // the project passed to the BuildError constructor is not compared.
                this.compareBuildError(bError, errorList[0]);

                // The stub records each active port passed to its query. Exactly one query is
                // allowed, and AreSame checks reference identity, so a different port object with
                // equal fields would also fail.
                NUnit.Framework.Assert.AreEqual(1, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
                NUnit.Framework.Assert.AreSame(aPort, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");
            }

            /// <summary>
            /// testet die funktion determineConfiguration
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_determine_config_Fail_All()
            {
                // Same port values as the first test, but the stub is left without config items
                // and all four elements, including address 10, go into the configuration.
                ProjectStub projStub = new ProjectStub();
                //da die config items nicht durch lesen gelierfert werden, 
                //müssen sie auch nich vorbereitet werden
                BaseAppModuleStub baseAppModStub = new BaseAppModuleStub();
                List<IHandoverData> vergleichsDaten = new List<IHandoverData>();
                ActivePortStub aPort = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                aPort.Id = "Cyvofen_Id_Test_ActivePort";
                aPort.TableName = "ActivePorts";
                aPort.Index = 23;

                //kein ergebniss im ProjectGetStub erzwingen
                projStub.GetStub.AppConfigItemStub.AppConfigItemsListTest = null;

                // die Config Items sind im stub unterschiedlich von den daten in der Element liste. 
                // die daten in der Element Liste werden benutzt um die daten aus der Config Items List zu holen.

                // Element 0
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
                // The comparison entries repeat the values of the first test, although no config
                // item carries them here.
                vergleichsDaten.Add(new HandoverDataConstantStub(5, 1024));
                // Element 1
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 69));
                // Element 2
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(10));
                vergleichsDaten.Add(new HandoverDataConstantStub(10, 99));
                // Element 3
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(1));
                vergleichsDaten.Add(new HandoverDataConstantStub(1, 0));

                // The config item list is null while the configuration still lists four elements.
                IHandoverData[] data = Generate_AppModuleCalls.determineConfiguration(projStub, baseAppModStub, aPort, errorList);

                NUnit.Framework.Assert.IsNotNull(data, "Trotz Fehlern darf nicht null zurück geliefert werden");
                // Four elements without any config items still yield one error in total, not one
                // per element.
                NUnit.Framework.Assert.AreEqual(1, errorList.Count, "Falsche Anzahl an Buildfehlern geliefert");

                BuildError bError = new BuildError(aPort.Id,
                                                   Build_Error_determineConfiguration_missingConfig,
                                                   aPort.TableName,
                                                   aPort.Index, projStub);

                this.compareBuildError(bError, errorList[0]);

                NUnit.Framework.Assert.AreEqual(1, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
                NUnit.Framework.Assert.AreSame(aPort, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");
            }

            /// <summary>
            /// testet das hanldling wenn wärend der Appconfig keine Config hinterlegt ist
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_determine_config_noConfig()
            {
                ProjectStub projStub = new ProjectStub();
                BaseAppModuleStub baseAppModStub = new BaseAppModuleStub();
                ActivePortStub aPort = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                //kein ergebniss im ProjectGetStub erzwingen
                projStub.GetStub.AppConfigItemStub.AppConfigItemsListTest = null;
                // Both the config item list and the module's configuration are null. The test
                // expects an empty, non-null array and no errors, so a module without
                // configuration is treated as having nothing to configure.
                baseAppModStub.ConfigurationStub = null;

                // Unlike the other tests, neither the query log nor the port's fields are checked
                // here, so Id, TableName and Index stay at their defaults.
                IHandoverData[] data = Generate_AppModuleCalls.determineConfiguration(projStub, baseAppModStub, aPort, errorList);

                // Length is read without a prior null check, so a null result ends the test with a
                // NullReferenceException rather than this assertion's message.
                NUnit.Framework.Assert.AreEqual(data.Length, 0, "Ergebniss hat falsche Länge");
                NUnit.Framework.Assert.AreEqual(errorList.Count, 0, "Unerwartete BuildErrors");
            }

            /// <summary>
            /// testet die funktion determineConfiguration
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_determine_config_NoCompleted_AppConfig()
            {
                ProjectStub projStub = new ProjectStub();
                System.Collections.Generic.List<IAppConfigItem> configItemsStubValues = projStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;
                BaseAppModuleStub baseAppModStub = new BaseAppModuleStub();
                List<IHandoverData> vergleichsDaten = new List<IHandoverData>();
                ActivePortStub aPort = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                // AppConfigCompleted is false while RequirementsCompleted is true. A config item
                // exists for every element, yet the test expects one missingConfig error.
                aPort.AppConfigCompleted = false;
                aPort.RequirementsCompleted = true;

                // die Config Items sind im stub unterschiedlich von den daten in der Element liste. 
                // die daten in der Element Liste werden benutzt um die daten aus der Config Items List zu holen.

                // Element 0
                AppConfigItemStub AInClist = new AppConfigItemStub();
                AInClist.Address = 4;
                AInClist.Value = 678;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
                vergleichsDaten.Add(new HandoverDataConstantStub(4, 678));
                // Element 1
                AInClist = new AppConfigItemStub();
                AInClist.Address = 1;
                AInClist.Value = 45;
                configItemsStubValues.Add(AInClist);
                // Element 1 uses a decimal element stub, while the other plain elements are
                // binary, so two element kinds appear in one configuration.
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                vergleichsDaten.Add(new HandoverDataConstantStub(1, 45));
                // Element 2 - Gruppe 
                AppConfigGroupStub grpStub01 = new AppConfigGroupStub();
                // The group contributes three config items: its trigger at address 2 (value 18)
                // and two members at addresses 6 and 7 (both 125).
                AInClist = new AppConfigItemStub();
                AInClist.Address = 2;
                AInClist.Value = 18;
                configItemsStubValues.Add(AInClist);
                grpStub01.Trigger = new AppConfigBinaryElementStub(2);
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 18));
                AInClist = new AppConfigItemStub();
                AInClist.Address = 6;
                AInClist.Value = 125;
                configItemsStubValues.Add(AInClist);
                grpStub01.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                vergleichsDaten.Add(new HandoverDataConstantStub(6, 125));
                AInClist = new AppConfigItemStub();
                AInClist.Address = 7;
                AInClist.Value = 125;
                configItemsStubValues.Add(AInClist);
                grpStub01.ElementsStub.Add(new AppConfigBinaryElementStub(7));
                vergleichsDaten.Add(new HandoverDataConstantStub(7, 125));
                // The group is added only after its trigger and members are set. The configuration
                // ends up with four top-level entries: binary 4, decimal 1, the group, and the
                // list at 2.
                baseAppModStub.ConfigurationStub.ElementsStub.Add(grpStub01);
                // Element 3 - Liste
                AInClist = new AppConfigItemStub();
                // The list stub reuses address 2, already taken by the group's trigger, so the
                // config item list holds two items at address 2, with values 18 and 45.
                AInClist.Address = 2;
                AInClist.Value = 45;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigListStub(2));
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 45));


                // The returned array is not inspected; only the query count and the reported error
                // are checked.
                Generate_AppModuleCalls.determineConfiguration(projStub, baseAppModStub, aPort, errorList);

                NUnit.Framework.Assert.AreEqual(1, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
                NUnit.Framework.Assert.AreEqual(1, errorList.Count, "Es muß ein Fehler gemeldet werden");

                // This port's Id, TableName and Index were never set, so the expected error is
                // built from the same default values the port carries.
                BuildError bError = new BuildError(aPort.Id,
                                                   Build_Error_determineConfiguration_missingConfig,
                                                   aPort.TableName,
                                                   aPort.Index, projStub);

                this.compareBuildError(bError, errorList[0]);
            }

            /// <summary>
            /// testet die funktion determineConfiguration
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_determine_config_NoCompleted_AppConfigCompleted()
            {
                // Same stub setup, call and assertions as
                // Test_determine_config_NoCompleted_AppConfig: app config not completed, a config
                // item for every element, one query and one missingConfig error.
                ProjectStub projStub = new ProjectStub();
                System.Collections.Generic.List<IAppConfigItem> configItemsStubValues = projStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;
                BaseAppModuleStub baseAppModStub = new BaseAppModuleStub();
                List<IHandoverData> vergleichsDaten = new List<IHandoverData>();
                ActivePortStub aPort = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                aPort.AppConfigCompleted = false;
                aPort.RequirementsCompleted = true;

                // die Config Items sind im stub unterschiedlich von den daten in der Element liste. 
                // die daten in der Element Liste werden benutzt um die daten aus der Config Items List zu holen.

                // Element 0
                AppConfigItemStub AInClist = new AppConfigItemStub();
                AInClist.Address = 4;
                AInClist.Value = 678;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
                vergleichsDaten.Add(new HandoverDataConstantStub(4, 678));
                // Element 1
                AInClist = new AppConfigItemStub();
                AInClist.Address = 1;
                AInClist.Value = 45;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                vergleichsDaten.Add(new HandoverDataConstantStub(1, 45));
                // Element 2 - Gruppe 
                AppConfigGroupStub grpStub01 = new AppConfigGroupStub();
                AInClist = new AppConfigItemStub();
                AInClist.Address = 2;
                AInClist.Value = 18;
                configItemsStubValues.Add(AInClist);
                grpStub01.Trigger = new AppConfigBinaryElementStub(2);
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 18));
                AInClist = new AppConfigItemStub();
                AInClist.Address = 6;
                AInClist.Value = 125;
                configItemsStubValues.Add(AInClist);
                grpStub01.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                vergleichsDaten.Add(new HandoverDataConstantStub(6, 125));
                AInClist = new AppConfigItemStub();
                AInClist.Address = 7;
                AInClist.Value = 125;
                configItemsStubValues.Add(AInClist);
                grpStub01.ElementsStub.Add(new AppConfigBinaryElementStub(7));
                vergleichsDaten.Add(new HandoverDataConstantStub(7, 125));
                baseAppModStub.ConfigurationStub.ElementsStub.Add(grpStub01);
                // Element 3 - Liste
                AInClist = new AppConfigItemStub();
                AInClist.Address = 2;
                AInClist.Value = 45;
                configItemsStubValues.Add(AInClist);
                baseAppModStub.ConfigurationStub.ElementsStub.Add(new AppConfigListStub(2));
                vergleichsDaten.Add(new HandoverDataConstantStub(2, 45));


                // As in the previous test, the result is discarded and only the query log and the
                // error list are asserted.
                Generate_AppModuleCalls.determineConfiguration(projStub, baseAppModStub, aPort, errorList);

                NUnit.Framework.Assert.AreEqual(1, projStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
                NUnit.Framework.Assert.AreEqual(1, errorList.Count, "Es muß ein Fehler gemeldet werden");

                BuildError bError = new BuildError(aPort.Id,
                                                   Build_Error_determineConfiguration_missingConfig,
                                                   aPort.TableName,
                                                   aPort.Index, projStub);

                this.compareBuildError(bError, errorList[0]);
            }

            #region Member Funktionen --------------------------------------------------------
            /// <summary>
            /// vergleicht alle werte eines Build Errors
            /// </summary>
            /// <param name="soll">erwarteter Wert</param>
            /// <param name="ist">gelieferter Wert</param>
            private void compareBuildError(IBuildError soll, IBuildError ist)
            {
                // Only these four properties are compared. NUnit's AreEqual takes the expected
                // value first, so soll supplies it and each message names the property that
                // differs.
                NUnit.Framework.Assert.AreEqual(soll.Id, ist.Id, "Build Error Id ist nicht wie erwartet");
                NUnit.Framework.Assert.AreEqual(soll.MessageId, ist.MessageId, "Build Message Id ist nicht wie erwartet");
                NUnit.Framework.Assert.AreEqual(soll.ObjectIndex, ist.ObjectIndex, "ObjectIndex ist nicht wie erwartet");
                NUnit.Framework.Assert.AreEqual(soll.ObjectTableName, ist.ObjectTableName, "ObjectTableName ist nicht wie erwartet");
            }
            /// <summary>
            /// vergleicht die werte aus zwei listen mit BuildErros darin (Wert für wert)
            /// </summary>
            /// <param name="soll"></param>
            /// <param name="ist"></param>
            public static void compareBuildErrorList(BuildErrorList soll,
                                                     BuildErrorList ist)
            {
                // Counts must match first, so a shorter or longer actual list fails before any
                // entry is searched.
                NUnit.Framework.Assert.AreEqual(soll.Count, ist.Count, "Anzahl der erwarteen und tatsächlich vorhandenen Erros stimmt nich überein");
                //iteriere über alle Einträge, zu jedem Eintrag suche einen identischen Eintrag, wenn der nicht gefunden wird - fail
                bool found;
                // For each expected error, the whole actual list is scanned. The scan does not
                // stop on a hit and matched entries are not removed, so one actual entry can
                // satisfy several expected ones.
                foreach (IBuildError what in soll)
                {
                    // Reset for each expected entry, so a hit for an earlier entry cannot carry
                    // over.
                    found = false;
                    foreach (IBuildError where in ist)
                    {
                        // The four nested conditions together require Id, MessageId, ObjectIndex
                        // and ObjectTableName all to be equal before an entry counts as found.
                        if (what.Id == where.Id)
                        {
                            if (what.MessageId == where.MessageId)
                            {
                                if (what.ObjectIndex == where.ObjectIndex)
                                {
                                    if (what.ObjectTableName == where.ObjectTableName)
                                    {
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                    // Fails on the first expected entry without a match, so later entries are not
                    // checked.
                    NUnit.Framework.Assert.IsTrue(found, "erwarteter Error wurde nicht gefunden");
                }
            }
            /// <summary>
            /// vergleicht zwei array von handoverdata darauf dass alle werte im array auch in der vergleichsliste
            /// vorhanden sind, und das alle werte auch den richtigen Typ habe
            /// </summary>
            /// <param name="result">das zu prüfende array</param>
            /// <param name="vergleichsListe">die vergleichsliste</param>
            private void compareHandoverData(IHandoverData[] result, List<IHandoverData> vergleichsListe)
            {
                // A null result fails here with a message instead of throwing inside the loop
                // below.
                NUnit.Framework.Assert.IsNotNull(result, "Ergebniss muß daten enthalten damit verglichen werden kann");
                //iteriere über alle Vergleichseinträge
                IHandoverData found;
                // One pair of locals per handover kind holds the expected entry and the found
                // entry, both cast with as. The cast yields null instead of throwing when the
                // object does not implement the interface.
                IHandoverDataConstant IinCast;
                IHandoverDataConstant IfoundCast;
                IHandoverDataMemory memInCast;
                IHandoverDataMemory memfoundCast;
                IHandoverDataTimer tInCast;
                IHandoverDataTimer tfoundCast;
                IHandoverDataNoop nInCast;
                IHandoverDataNoop nfoundCast;
                IHandoverDataConnector cInCast;
                IHandoverDataConnector cfoundCast;
                // The check runs from the comparison list. Every expected entry must appear in
                // result, but extra entries in result go unreported and the two lengths are never
                // compared.
                foreach (IHandoverData inData in vergleichsListe)
                {
                    found = null;
                    //iteriere über alle gelieferten HandoverData
                    foreach (IHandoverData data in result)
                    {
                        //wenn die addressen gleich sind
                        if (data.Address == inData.Address)
                        {
                            // haben wir das gesuchte gefunden
                            found = data;
                            // Matching is by Address only and stops at the first hit. If result
                            // holds several entries at one address, every expected entry with that
                            // address is compared against the first of them.
                            break;
                        }
                    }
                    // A missing address fails before any type check, and the message names that
                    // address.
                    NUnit.Framework.Assert.NotNull(found, "Es wurde keine HandoverData mit Address " + inData.Address + " im Ergebniss gefunden");
                    // The expected entry's type picks the checks, tried in the order Constant,
                    // Memory, Timer, Noop, Connector. An object that implements more than one of
                    // these is handled only by the first branch it matches, since each branch ends
                    // with continue.
                    IinCast = inData as IHandoverDataConstant;
                    if (IinCast != null)
                    {
                        // The found entry must implement the same interface as the expected one;
                        // otherwise IsNotNull fails before any field is compared.
                        IfoundCast = found as IHandoverDataConstant;
                        NUnit.Framework.Assert.IsNotNull(IfoundCast, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConstant");
                        NUnit.Framework.Assert.AreEqual(IinCast.Direction, IfoundCast.Direction, "Falsche Driection im Ergebniss");
                        // Constants compare Direction and ValueRaw. The following branches compare
                        // Memory for memory entries, Timer for timers, only Direction for noops,
                        // and Memory plus Inverted for connectors.
                        NUnit.Framework.Assert.AreEqual(IinCast.ValueRaw, IfoundCast.ValueRaw, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }
                    memInCast = inData as IHandoverDataMemory;
                    if (memInCast != null)
                    {
                        memfoundCast = found as IHandoverDataMemory;
                        NUnit.Framework.Assert.IsNotNull(memfoundCast, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataMemory");
                        NUnit.Framework.Assert.AreEqual(memInCast.Direction, memfoundCast.Direction, "Falsche Driection im Ergebniss");
                        NUnit.Framework.Assert.AreEqual(memInCast.Memory, memfoundCast.Memory, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }
                    tInCast = inData as IHandoverDataTimer;
                    if (tInCast != null)
                    {
                        tfoundCast = found as IHandoverDataTimer;
                        NUnit.Framework.Assert.IsNotNull(tfoundCast, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataTimer");
                        NUnit.Framework.Assert.AreEqual(tInCast.Direction, tfoundCast.Direction, "Falsche Driection im Ergebniss");
                        NUnit.Framework.Assert.AreEqual(tInCast.Timer, tfoundCast.Timer, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }

                    nInCast = inData as IHandoverDataNoop;
                    if (nInCast != null)
                    {
                        nfoundCast = found as IHandoverDataNoop;
                        NUnit.Framework.Assert.IsNotNull(nfoundCast, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConnector");
                        NUnit.Framework.Assert.AreEqual(nInCast.Direction, nfoundCast.Direction, "Falsche Direction im Ergebniss");
                        continue;
                    }

                    cInCast = inData as IHandoverDataConnector;
                    if (cInCast != null)
                    {
                        cfoundCast = found as IHandoverDataConnector;
                        NUnit.Framework.Assert.IsNotNull(cfoundCast, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConnector");
                        NUnit.Framework.Assert.AreEqual(cInCast.Direction, cfoundCast.Direction, "Falsche Driection im Ergebniss");
                        NUnit.Framework.Assert.AreEqual(cInCast.Memory, cfoundCast.Memory, "Falsche ValueRaw im Ergebniss");
                        NUnit.Framework.Assert.AreEqual(cInCast.Inverted, cfoundCast.Inverted, "Inverted ist nicht korrekt gesetzt");
                        continue;
                    }
                    // Reached only when the expected entry implements none of the five interfaces,
                    // so a new handover kind needs its own branch above before it can appear in a
                    // comparison list.
                    NUnit.Framework.Assert.Fail("Unbekanter Typ, kein Vergleich möglich");
                }
            }
            #endregion

            /// <summary>
            /// Stub von Project
            /// </summary>
            private class ProjectStub : IProjectCore
            {
                /// <summary>
                /// Returns the ProjectGetStub held in the public GetStub field, so whatever a test
                /// sets on GetStub is what callers of GetCore see.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get { return this.GetStub; }
                }
                public System.Collections.ObjectModel.ObservableCollection<IProjectCore> CombinationProjects
                {
                    // This and the other members below throw NotSupportedException on every
                    // access, so any use of them during a test ends that test with the exception.
                    get { throw new NotSupportedException(); }
                }
                public iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        throw new NotSupportedException();
                    }
                    set
                    {
                        throw new NotSupportedException();
                    }
                }
                public bool IsCombination
                {
                    get
                    {
                        throw new NotSupportedException();
                    }
                    set
                    {
                        throw new NotSupportedException();
                    }
                }
                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotSupportedException();
                }
                public string Name
                {
                    get
                    {
                        throw new NotSupportedException();
                    }
                    set
                    {
                        throw new NotSupportedException();
                    }
                }
                public IUpdateResult Update(iDataItem itemToUpdate)
                {
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Daten für die Anfragen
                /// </summary>
                public ProjectGetStub GetStub = new ProjectGetStub();

                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new NotSupportedException();
                }

                public void EnableUndo(Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo)
                {
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Stub von projectGet
            /// </summary>
            private partial class ProjectGetStub : Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore
            {
                /// <summary>
                /// Returns AppConfigItemStub, the object whose config item list the tests fill or
                /// set to null and whose QueriedActivePortTEST log they check afterwards.
                /// </summary>
                public IProjectGetAppConfigItem AppConfigItem
                {
                    get
                    {
                        return this.AppConfigItemStub;
                    }
                }

                /// <summary>
                /// Resources and ActiveConnector also return stub members of this class; the
                /// remaining getters throw NotSupportedException.
                /// </summary>
                public IProjectGetResources Resources
                {
                    get
                    {
                        return this.ResourcesStub;
                    }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.iProjectGetActiveConnector ActiveConnector
                {
                    get { return this.ActiveConnectorStub; }
                }
                /// <summary>
                /// ActivePort lookups throw, so the port under test can reach
                /// determineConfiguration only as its direct argument.
                /// </summary>
                public Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.iProjectGetBaseObject BaseObject
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotSupportedException(); }
                }
            }
        }
    }
}
