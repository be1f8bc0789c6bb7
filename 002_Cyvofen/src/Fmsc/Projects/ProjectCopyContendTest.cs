/*
 * Tests ProjectCopyContend, which copies a template's row from a source ProjectDataSet into a
 * destination set together with the rows it is linked to through BIND_TABLE_NAME and BIND_INDEX.
 * The tests check that null arguments are rejected and that a destination without the
 * PassiveAppModule table is rejected. They also check that a copy brings along the parent rows
 * above the template and the child rows below it, points every binding at the new rows' indices,
 * returns the new index and leaves the source set unchanged. Each failure check follows one
 * pattern: catch the exception, cast it to FE_ErrorException, compare it with the expected Error
 * through ErrorTestFramework.TestError, then assert that a throw happened. Test_CopyFrom runs its
 * scenarios in sequence on the two dataset fields and resets them between scenarios.
 */
#region
using System;
using System.Data;
using System.Drawing;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using NUnit.Framework;
#endregion

namespace Cyvofen.Fmsc.Projects
{
    [TestFixture]
    class ProjectCopyContendTest
    {
        /// <summary>
        /// Test_CopyFrom fills, clears and replaces both sets as it goes, so later scenarios depend
        /// on the resets done before them.
        /// </summary>
        private ProjectDataSet _DestinationDataSet = new ProjectDataSet();
        private ProjectDataSet _SourceDataSet = new ProjectDataSet();

        #region Test Constructor

        [Test]
        public void Test_Constructor()
        {
            // Stays false if the constructor returns normally, which makes the assertion below
            // fail.
            bool BRethrow = false;
            try
            {
                new ProjectCopyContend(null);
            }
            catch(Exception ErrorInput)
            {
                BRethrow = true;
                // The as cast gives null for any other exception type, and that null is what
                // TestError then receives.
                FE_ErrorException ECyvofenException = ErrorInput as FE_ErrorException;
                ErrorTestFramework.TestError(ECyvofenException, new Error(1, 1, 153));
            }
            Assert.IsTrue(BRethrow, "Keine exception ausgelöst");
        }

        #endregion

        #region Test CopyFrom

        /// <summary>
        /// Runs three argument or schema checks first, then three copy scenarios on freshly
        /// prepared data.
        /// </summary>
        [Test]
        public void Test_CopyFrom()
        {
            var Core = new ProjectCopyContend(_SourceDataSet);
            var PortCopy = new ActivePortStubTemplate();
            bool BRethrow = false;

            try
            {
                // A null destination must be reported with Error(1, 2, 153).
                Core.CopyTo(null, PortCopy);
            }
            catch (Exception ErrorInput)
            {
                BRethrow = true;
                FE_ErrorException ECyvofenException = ErrorInput as FE_ErrorException;
                ErrorTestFramework.TestError(ECyvofenException, new Error(1, 2, 153));
            }
            Assert.IsTrue(BRethrow, "Keine exception ausgelöst");
            // Reset so that each try block proves its own throw.
            BRethrow = false;

            try
            {
                // A null template must be reported with Error(2, 2, 153).
                Core.CopyTo(_DestinationDataSet, null);
            }
            catch (Exception ErrorInput)
            {
                BRethrow = true;
                FE_ErrorException ECyvofenException = ErrorInput as FE_ErrorException;
                ErrorTestFramework.TestError(ECyvofenException, new Error(2, 2, 153));
            }
            Assert.IsTrue(BRethrow, "Keine exception ausgelöst");

            var PassiveApp = new PassiveAppModuleStubTemplate();
            // The destination now lacks the PassiveAppModule table, while the source holds a
            // matching module row, so CopyTo must fail with Error(3, 2, 153).
            _DestinationDataSet.Tables.Remove(PassiveAppModule.Table_Name);
            var Row1 = _SourceDataSet.PassiveModules.NewPassiveModulesRow();
            // The template takes its Index from the source row so that CopyTo can find that row.
            PassiveApp.Index = Row1.INDEX;
            _SourceDataSet.PassiveModules.Rows.Add(Row1);
            BRethrow = false;
            try
            {
                Core.CopyTo(_DestinationDataSet, PassiveApp);
            }
            catch (Exception ErrorInput)
            {
                BRethrow = true;
                FE_ErrorException ECyvofenException = ErrorInput as FE_ErrorException;
                ErrorTestFramework.TestError(ECyvofenException, new Error(3, 2, 153));
            }
            Assert.IsTrue(BRethrow, "Keine exception ausgelöst");

            // A fresh destination has the table again, so it is removed once more below to
            // recreate the missing-table case; Clear empties the rows left in the source by the
            // previous step.
            _DestinationDataSet = new ProjectDataSet();
            _SourceDataSet.Clear();
            _DestinationDataSet.Tables.Remove(PassiveAppModule.Table_Name);
            Row1 = _SourceDataSet.PassiveModules.NewPassiveModulesRow();
            PassiveApp.Index = Row1.INDEX;
            _SourceDataSet.PassiveModules.Rows.Add(Row1);
            // This port is bound to the passive module, so copying it also needs the missing
            // table; the same Error(3, 2, 153) is expected.
            var Row2 = _SourceDataSet.ActivePorts.NewActivePortsRow();
            Row2.BIND_INDEX = PassiveApp.Index;
            Row2.BIND_TABLE_NAME = PassiveApp.TableName;
            // The template mirrors the port row's index and binding.
            PortCopy.Index = Row2.INDEX;
            PortCopy.BindIndex = Row2.BIND_INDEX;
            PortCopy.BindTableName = Row2.BIND_TABLE_NAME;
            _SourceDataSet.ActivePorts.Rows.Add(Row2);
            BRethrow = false;
            try
            {
                Core.CopyTo(_DestinationDataSet, PortCopy);
            }
            catch (Exception ErrorInput)
            {
                BRethrow = true;
                FE_ErrorException ECyvofenException = ErrorInput as FE_ErrorException;
                ErrorTestFramework.TestError(ECyvofenException, new Error(3, 2, 153));
            }
            Assert.IsTrue(BRethrow, "Keine exception ausgelöst");

            _DestinationDataSet = new ProjectDataSet();
            _SourceDataSet.Clear();
            // Two unrelated modules come before the target, so the copy must select by index and
            // not take the first row.
            _SourceDataSet.PassiveModules.Rows.Add(_SourceDataSet.PassiveModules.NewPassiveModulesRow());
            _SourceDataSet.PassiveModules.Rows.Add(_SourceDataSet.PassiveModules.NewPassiveModulesRow());
            Row1 = _SourceDataSet.PassiveModules.NewPassiveModulesRow();
            Row1.ID = "ToCopy1";
            PassiveApp.Index = Row1.INDEX;
            _SourceDataSet.PassiveModules.Rows.Add(Row1);
            Row2 = _SourceDataSet.ActivePorts.NewActivePortsRow();
            // A port bound to a table and index that nothing here uses; it must not be copied.
            Row2.BIND_TABLE_NAME = "noCopy";
            Row2.BIND_INDEX = 120;
            _SourceDataSet.ActivePorts.Rows.Add(Row2);
            Row2 = _SourceDataSet.ActivePorts.NewActivePortsRow();
            Row2.ID = "ToCopy2";
            Row2.BIND_INDEX = PassiveApp.Index;
            Row2.BIND_TABLE_NAME = PassiveApp.TableName;
            PortCopy.Index = Row2.INDEX;
            PortCopy.BindIndex = Row2.BIND_INDEX;
            PortCopy.BindTableName = Row2.BIND_TABLE_NAME;
            _SourceDataSet.ActivePorts.Rows.Add(Row2);
            var Connector = _SourceDataSet.ActiveConnectors.NewActiveConnectorsRow();
            // This connector and the one at "noCopy2" are bound elsewhere, so they must not be
            // copied either.
            Connector.BIND_TABLE_NAME = "noCopy1";
            Connector.BIND_INDEX = 100;
            _SourceDataSet.ActiveConnectors.Rows.Add(Connector);
            Connector = _SourceDataSet.ActiveConnectors.NewActiveConnectorsRow();
            Connector.ID = "ToCopy3";
            // This connector is bound to the template's port, so it is a child that must be
            // copied. Its field values are set so that they can be checked on the copy.
            Connector.BIND_TABLE_NAME = PortCopy.TableName;
            Connector.BIND_INDEX = PortCopy.Index;
            Connector.ADDRESS = 1;
            Connector.CONNECTED = true;
            Connector.DATA_DIRECTION = "in";
            // Held in a local so that AreSame can later require the copy to share this Bitmap
            // reference.
            var ImageRow = new Bitmap(1, 1);
            Connector.IMAGE_ROW = ImageRow;
            int ConnectorIndex = Connector.INDEX;
            _SourceDataSet.ActiveConnectors.Rows.Add(Connector);
            Connector = _SourceDataSet.ActiveConnectors.NewActiveConnectorsRow();
            Connector.BIND_TABLE_NAME = "noCopy2";
            Connector.BIND_INDEX = 201;
            _SourceDataSet.ActiveConnectors.Rows.Add(Connector);
            var PassivePort = _SourceDataSet.PassivePorts.NewPassivePortsRow();
            PassivePort.ID = "ToCopy4";
            // Both passive ports are bound to the same connector. Both must be copied and bound to
            // the one connector copy.
            PassivePort.BIND_TABLE_NAME = Data.Active.ActiveConnector.Table_Name;
            PassivePort.BIND_INDEX = ConnectorIndex;
            _SourceDataSet.PassivePorts.Rows.Add(PassivePort);
            PassivePort = _SourceDataSet.PassivePorts.NewPassivePortsRow();
            PassivePort.ID = "ToCopy5";
            PassivePort.BIND_TABLE_NAME = Data.Active.ActiveConnector.Table_Name;
            PassivePort.BIND_INDEX = ConnectorIndex;
            _SourceDataSet.PassivePorts.Rows.Add(PassivePort);
            // Marks all source rows as unchanged, so HasChanges becomes true only if CopyTo alters
            // the source.
            _SourceDataSet.AcceptChanges();
            // Three existing ports put the copied port at Rows[3], so the expected count is 4, and
            // the returned index is checked against that row.
            _DestinationDataSet.ActivePorts.Rows.Add(_DestinationDataSet.ActivePorts.NewActivePortsRow());
            _DestinationDataSet.ActivePorts.Rows.Add(_DestinationDataSet.ActivePorts.NewActivePortsRow());
            _DestinationDataSet.ActivePorts.Rows.Add(_DestinationDataSet.ActivePorts.NewActivePortsRow());

            // Expected copies: the one bound module, the one bound port, the one matching
            // connector and both passive ports under that connector. The decoy rows are not
            // copied.
            int NewIndex = Core.CopyTo(_DestinationDataSet, PortCopy);
            Assert.IsFalse(_SourceDataSet.HasChanges(), "Original DataSet wurde verändert");
            Assert.AreEqual(1, _DestinationDataSet.PassiveModules.Count, "Falsche anzahl von PassiveAppModuls");
            Assert.AreEqual(4, _DestinationDataSet.ActivePorts.Count, "Falsche anzahl von ActivePorts");
            Assert.AreEqual(1, _DestinationDataSet.ActiveConnectors.Count, "Falsche anzahl von ActiveConnectors");
            Assert.AreEqual(2, _DestinationDataSet.PassivePorts.Count, "Falsche anzahl von PassivePorts");

            // Each table except ActivePorts was empty before the copy, so its copies are read from
            // Rows[0] and Rows[1].
            var PAppKopie = (_DestinationDataSet.PassiveModules.Rows[0] as ProjectDataSet.PassiveModulesRow);
            var APort2Kopie = (_DestinationDataSet.ActivePorts.Rows[3] as ProjectDataSet.ActivePortsRow);
            var ConKopie = (_DestinationDataSet.ActiveConnectors.Rows[0] as ProjectDataSet.ActiveConnectorsRow);
            var PPort1 = (_DestinationDataSet.PassivePorts.Rows[0] as ProjectDataSet.PassivePortsRow);
            var PPort2 = (_DestinationDataSet.PassivePorts.Rows[1] as ProjectDataSet.PassivePortsRow);
            Assert.IsNotNull(PPort1);
            Assert.IsNotNull(PPort2);
            // The copied passive ports must share one binding, and it must name the copied
            // connector's table and INDEX.
            Assert.AreEqual(PPort1.BIND_INDEX, PPort2.BIND_INDEX, "Binding ungleich"); 
            Assert.AreEqual(PPort1.BIND_TABLE_NAME, PPort2.BIND_TABLE_NAME, "Binding ungleich"); 
            Assert.IsNotNull(ConKopie);
            Assert.AreEqual(PPort1.BIND_INDEX, ConKopie.INDEX, "Binding falsch");
            Assert.AreEqual(PPort1.BIND_TABLE_NAME, ConKopie.Table.TableName, "Binding falsch");
            Assert.IsNotNull(APort2Kopie);
            // The chain is checked upward: connector to port copy, then port copy to module copy.
            Assert.AreEqual(ConKopie.BIND_INDEX, APort2Kopie.INDEX, "Binding falsch");
            Assert.AreEqual(ConKopie.BIND_TABLE_NAME, APort2Kopie.Table.TableName, "Binding falsch");
            Assert.AreEqual("ToCopy3", ConKopie.ID, "nicht/falsch kopiert");
            Assert.AreEqual(1, ConKopie.ADDRESS, "nicht/falsch kopiert");
            Assert.AreEqual(true, ConKopie.CONNECTED, "nicht/falsch kopiert");
            Assert.AreSame(ImageRow, ConKopie.IMAGE_ROW, "nicht/falsch kopiert");
            Assert.IsNotNull(PAppKopie);
            Assert.AreEqual(APort2Kopie.BIND_INDEX, PAppKopie.INDEX, "Binding falsch");
            Assert.AreEqual(APort2Kopie.BIND_TABLE_NAME, PAppKopie.Table.TableName, "Binding falsch");
            // The return value of CopyTo must be the INDEX of the new port row.
            Assert.AreEqual(APort2Kopie.INDEX, NewIndex, "neuer index der kopie ist falsch");

            // Copying the same template again adds another port row at Rows[4], giving a count of
            // 5. The returned index must match that new row.
            NewIndex = Core.CopyTo(_DestinationDataSet, PortCopy);
            Assert.AreEqual(5, _DestinationDataSet.ActivePorts.Count, "Falsche anzahl von ActivePorts");
            APort2Kopie = (_DestinationDataSet.ActivePorts.Rows[4] as ProjectDataSet.ActivePortsRow);
            Assert.IsNotNull(APort2Kopie);
            Assert.AreEqual(APort2Kopie.INDEX, NewIndex, "neuer index der kopie ist falsch");

            Assert.IsFalse(_SourceDataSet.HasChanges(), "Original DataSet wurde verändert");

            // Both sets are replaced, so a new ProjectCopyContend is built below for the new
            // source.
            _DestinationDataSet = new ProjectDataSet();
            _SourceDataSet = new ProjectDataSet();

            // One template per active port; only Ports[1] is copied.
            var Ports = new[] { new ActivePortStubTemplate(), new ActivePortStubTemplate(), new ActivePortStubTemplate() };
            for (int i = 1; i < 4; i++)
            {
                // Modules get explicit INDEX values 1 to 3, which the passive ports bind to.
                var NewApp = _SourceDataSet.PassiveModules.NewPassiveModulesRow();
                NewApp.CallPosition = i;
                NewApp.ID = "App " + i;
                NewApp.INDEX = i;
                _SourceDataSet.PassiveModules.Rows.Add(NewApp);
            }
            for (int i = 1; i < 4; i++)
            {
                // Passive port i is bound to module i, so each chain runs from active port i to
                // passive port i to module i.
                var NewPassivePort = _SourceDataSet.PassivePorts.NewPassivePortsRow();
                NewPassivePort.INDEX = i;
                NewPassivePort.ID = "PassivePort " + i;
                NewPassivePort.BIND_INDEX = i;
                NewPassivePort.BIND_TABLE_NAME = _SourceDataSet.PassiveModules.TableName;
                _SourceDataSet.PassivePorts.Rows.Add(NewPassivePort);
            }
            for (int i = 1; i < 4; i++)
            {
                // Active port i is bound to passive port i. Copying port 2 must therefore bring
                // along passive port 2 and module 2, two levels up.
                var NewActivePort = _SourceDataSet.ActivePorts.NewActivePortsRow();
                NewActivePort.INDEX = i;
                NewActivePort.ID = "ActivePort " + i;
                NewActivePort.X = i;
                NewActivePort.BIND_INDEX = i;
                NewActivePort.BIND_TABLE_NAME = _SourceDataSet.PassivePorts.TableName;
                Ports[i - 1].Index = NewActivePort.INDEX;
                Ports[i - 1].X = NewActivePort.X;
                Ports[i - 1].BindIndex = i;
                Ports[i - 1].BindTableName = NewActivePort.BIND_TABLE_NAME;
                _SourceDataSet.ActivePorts.Rows.Add(NewActivePort);
                var NewText = _SourceDataSet.ActiveTexts.NewActiveTextsRow();
                // Count is read before Add, so the texts get INDEX 1 and 2 for port 1, 3 and 4 for
                // port 2, and 5 and 6 for port 3.
                NewText.INDEX = _SourceDataSet.ActiveTexts.Count + 1;
                NewText.ID = "ActiveText " + NewText.INDEX;
                NewText.BIND_TABLE_NAME = _SourceDataSet.ActivePorts.TableName;
                NewText.BIND_INDEX = NewActivePort.INDEX;
                _SourceDataSet.ActiveTexts.Rows.Add(NewText);
                NewText = _SourceDataSet.ActiveTexts.NewActiveTextsRow();
                NewText.INDEX = _SourceDataSet.ActiveTexts.Count + 1;
                NewText.ID = "ActiveText " + NewText.INDEX;
                NewText.BIND_TABLE_NAME = _SourceDataSet.ActivePorts.TableName;
                NewText.BIND_INDEX = NewActivePort.INDEX;
                _SourceDataSet.ActiveTexts.Rows.Add(NewText);
            }
            for (int i = 1; i < 13; i++)
            {
                var NewConnector = _SourceDataSet.ActiveConnectors.NewActiveConnectorsRow();
                NewConnector.INDEX = i;
                NewConnector.ID = "ActiveConnector " + i;
                NewConnector.Y = i;
                // Connectors 1 to 4 are bound to port 1, 5 to 8 to port 2, and 9 to 12 to port 3.
                // For example, i = 9 first gets 2 and is then overwritten with 3.
                NewConnector.BIND_INDEX = (i < 5) ? 1 : 2;
                NewConnector.BIND_INDEX = (i > 8) ? 3 : NewConnector.BIND_INDEX;
                NewConnector.BIND_TABLE_NAME = _SourceDataSet.ActivePorts.TableName;
                _SourceDataSet.ActiveConnectors.Rows.Add(NewConnector);
                var NewText = _SourceDataSet.ActiveTexts.NewActiveTextsRow();
                // Six port texts already exist, so connector i gets text 6 + i: connector 5 gets
                // text 11, and connector 8 gets text 14.
                NewText.INDEX = _SourceDataSet.ActiveTexts.Count + 1;
                NewText.ID = "ActiveText " + NewText.INDEX;
                NewText.BIND_TABLE_NAME = _SourceDataSet.ActiveConnectors.TableName;
                NewText.BIND_INDEX = NewConnector.INDEX;
                _SourceDataSet.ActiveTexts.Rows.Add(NewText);
            }
            Core = new ProjectCopyContend(_SourceDataSet);
            // Expected from copying ActivePort 2: App 2, PassivePort 2, ActivePort 2, connectors 5
            // to 8, and texts 3, 4 and 11 to 14.
            NewIndex = Core.CopyTo(_DestinationDataSet, Ports[1]);
            Assert.AreEqual(1, _DestinationDataSet.PassiveModules.Count, "Falsche anzahl von PassiveAppModuls");
            Assert.AreEqual("App 2", _DestinationDataSet.PassiveModules[0].ID, "Falsche Kopie");
            Assert.AreEqual(1, _DestinationDataSet.PassivePorts.Count, "Falsche anzahl von PassivePorts");
            Assert.AreEqual("PassivePort 2", _DestinationDataSet.PassivePorts[0].ID, "Falsche Kopie");
            Assert.AreEqual(1, _DestinationDataSet.ActivePorts.Count, "Falsche anzahl von ActivePorts");
            Assert.AreEqual("ActivePort 2", _DestinationDataSet.ActivePorts[0].ID, "Falsche Kopie");
            Assert.AreEqual(4, _DestinationDataSet.ActiveConnectors.Count, "Falsche anzahl von ActiveConnectors");
            // Counts destination rows whose ID names one of connectors 5 to 8.
            int NCountConnectors = 0;
            for (int i = 0; i < _DestinationDataSet.ActiveConnectors.Count; i++)
            {
                NCountConnectors += (_DestinationDataSet.ActiveConnectors[i].ID == "ActiveConnector 5") ? 1 : 0;
                NCountConnectors += (_DestinationDataSet.ActiveConnectors[i].ID == "ActiveConnector 6") ? 1 : 0;
                NCountConnectors += (_DestinationDataSet.ActiveConnectors[i].ID == "ActiveConnector 7") ? 1 : 0;
                NCountConnectors += (_DestinationDataSet.ActiveConnectors[i].ID == "ActiveConnector 8") ? 1 : 0;
            }
            Assert.AreEqual(4, NCountConnectors, "Mindestens eine Kopie falsch");
            Assert.AreEqual(6, _DestinationDataSet.ActiveTexts.Count, "Falsche anzahl von ActiveTexts");
            // The counter is reused for texts: 2 port texts plus 4 connector texts must give 6.
            NCountConnectors = 0;
            for (int i = 0; i < _DestinationDataSet.ActiveTexts.Count; i++)
            {
                // The port's texts must be bound to the single copied port, ActivePorts[0], by its
                // new INDEX.
                if (_DestinationDataSet.ActiveTexts[i].ID == "ActiveText 3" || _DestinationDataSet.ActiveTexts[i].ID == "ActiveText 4")
                {
                    NCountConnectors++;
                    Assert.AreEqual(_DestinationDataSet.ActivePorts.TableName, _DestinationDataSet.ActiveTexts[i].BIND_TABLE_NAME, "BindTableName falsch");
                    Assert.AreEqual(_DestinationDataSet.ActivePorts[0].INDEX, _DestinationDataSet.ActiveTexts[i].BIND_INDEX, "BindIndex falsch");
                }
                // Connector copies are found by ID because their INDEX in the destination can
                // differ from the source's. Each text must be bound to the INDEX of its
                // connector's copy.
                if (_DestinationDataSet.ActiveTexts[i].ID == "ActiveText 11")
                {
                    Assert.AreEqual(_DestinationDataSet.ActiveConnectors.TableName, _DestinationDataSet.ActiveTexts[i].BIND_TABLE_NAME, "BindTableName falsch");
                    foreach (var ActiveConnector1 in _DestinationDataSet.ActiveConnectors)
                    {
                        if (ActiveConnector1.ID == "ActiveConnector 5")
                        {
                            NCountConnectors++;
                            Assert.AreEqual(ActiveConnector1.INDEX, _DestinationDataSet.ActiveTexts[i].BIND_INDEX, "BindIndex falsch");
                            break;
                        }
                    }
                }
                if (_DestinationDataSet.ActiveTexts[i].ID == "ActiveText 12")
                {
                    Assert.AreEqual(_DestinationDataSet.ActiveConnectors.TableName, _DestinationDataSet.ActiveTexts[i].BIND_TABLE_NAME, "BindTableName falsch");
                    foreach (var ActiveConnector1 in _DestinationDataSet.ActiveConnectors)
                    {
                        if (ActiveConnector1.ID == "ActiveConnector 6")
                        {
                            NCountConnectors++;
                            Assert.AreEqual(ActiveConnector1.INDEX, _DestinationDataSet.ActiveTexts[i].BIND_INDEX, "BindIndex falsch");
                            break;
                        }
                    }
                }
                if (_DestinationDataSet.ActiveTexts[i].ID == "ActiveText 13")
                {
                    Assert.AreEqual(_DestinationDataSet.ActiveConnectors.TableName, _DestinationDataSet.ActiveTexts[i].BIND_TABLE_NAME, "BindTableName falsch");
                    foreach (var ActiveConnector1 in _DestinationDataSet.ActiveConnectors)
                    {
                        if (ActiveConnector1.ID == "ActiveConnector 7")
                        {
                            NCountConnectors++;
                            Assert.AreEqual(ActiveConnector1.INDEX, _DestinationDataSet.ActiveTexts[i].BIND_INDEX, "BindIndex falsch");
                            break;
                        }
                    }
                }
                if (_DestinationDataSet.ActiveTexts[i].ID == "ActiveText 14")
                {
                    Assert.AreEqual(_DestinationDataSet.ActiveConnectors.TableName, _DestinationDataSet.ActiveTexts[i].BIND_TABLE_NAME, "BindTableName falsch");
                    foreach (var ActiveConnector1 in _DestinationDataSet.ActiveConnectors)
                    {
                        if (ActiveConnector1.ID == "ActiveConnector 8")
                        {
                            NCountConnectors++;
                            Assert.AreEqual(ActiveConnector1.INDEX, _DestinationDataSet.ActiveTexts[i].BIND_INDEX, "BindIndex falsch");
                            break;
                        }
                    }
                }
            }
            Assert.AreEqual(6, NCountConnectors, "Mindestens eine Kopie falsch");
            
            // Every binding in the copied chain must name the destination tables and the INDEX of
            // the copied parent row.
            Assert.AreEqual(_DestinationDataSet.PassiveModules.TableName, _DestinationDataSet.PassivePorts[0].BIND_TABLE_NAME, "BindTableName falsch");
            Assert.AreEqual(_DestinationDataSet.PassivePorts.TableName, _DestinationDataSet.ActivePorts[0].BIND_TABLE_NAME, "BindTableName falsch");
            foreach (var ActiveConnector in _DestinationDataSet.ActiveConnectors)
            {
                Assert.AreEqual(_DestinationDataSet.ActivePorts.TableName, ActiveConnector.BIND_TABLE_NAME, "BindTableName falsch");
            }
            Assert.AreEqual(_DestinationDataSet.PassiveModules[0].INDEX, _DestinationDataSet.PassivePorts[0].BIND_INDEX, "BindIndex falsch");
            Assert.AreEqual(_DestinationDataSet.PassivePorts[0].INDEX, _DestinationDataSet.ActivePorts[0].BIND_INDEX, "BindIndex falsch");
            foreach (var ActiveConnector in _DestinationDataSet.ActiveConnectors)
            {
                Assert.AreEqual(_DestinationDataSet.ActivePorts[0].INDEX, ActiveConnector.BIND_INDEX, "BindIndex falsch");
            }
        }
        #endregion
    }
}
