/*
 * NUnit tests that drive a Project through its debug hooks, its IsChanged flag, data recovery and
 * page-background printing, using stub providers, layouts and debug objects in place of real ones.
 * Each test builds its own project, so no state is shared between tests apart from the global
 * Messages instance set in the first one. The debug test moves the project's event subscriptions
 * onto a stub before swapping it in, then checks the draw calls and pen choices the stub and
 * layout record. The recovery test fills a fresh ProjectDataSet, runs RecoverData, and checks the
 * rendered texts, placeholder triggers, restored images, crossing points and resource totals
 * against values traced from that data.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project : iProject, IProjectCore, iUpdateData, IDisposable
    {
        #region Unit Tests

        #region Test-Framework-Class

        private partial class TestProject
        {
            /// <summary>
            /// Checks that Draw consults the debug object only while debug mode is on. In that mode
            /// it asks once per net segment for a bool, picks a pen per answer and forwards the
            /// drawing context. After debug mode is switched off, none of these calls happen.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_InteractionsWithProjectDebug()
            {
                //+++++++++++++++++++++++++++++++++++++++++++
                //Mock
                //+++++++++++++++++++++++++++++++++++++++++++

                Messages.Global = new MessagesStub("m");

                // Stubs record the calls made on them, so the assertions below can count calls and
                // inspect arguments instead of looking at rendered output.
                var BaseObjectProviderStubMock = new BaseObjectProviderStub();
                var iBaseLayoutStubMock = new BaseLayoutStub();
                // Typed as the interface so that the event subscriptions below go through
                // IProjectDebug; it is cast back to ProjectDebugStub wherever the recorded
                // counters are read.
                IProjectDebug iProjectDebugMock = new ProjectDebugStub();

                // RenderOpen yields a DrawingContext that stays open until Close is called at the
                // end of the test; the same instance is later compared by reference with what the
                // debug stub received.
                var viusual = new DrawingVisual();
                var drawContext = viusual.RenderOpen();

                //+++++++++++++++++++++++++++++++++++++++++++
                //Constructor
                //+++++++++++++++++++++++++++++++++++++++++++

                Project obj = new MainProject(BaseObjectProviderStubMock, BaseObjectProviderStubMock, iBaseLayoutStubMock, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                //+++++++++++++++++++++++++++++++++++++++++++
                //Transfer the events subsriptions to the iProjectDebug mock
                //+++++++++++++++++++++++++++++++++++++++++++

                var tmpList = EventTester.GetRegisteredHandlers(obj._ProjectDebug, "DebugModeChanged");
                // Handlers the project attached to its own debug object are re-attached to the
                // stub. This lets events fired on the stub reach the project after the swap;
                // without it, firing DebugModeChanged on the stub would call no project code.
                foreach (Delegate eventHandler in tmpList)
                {
                    // The cast throws if a registered handler is not of type
                    // DelegateDebugModeChanged.
                    iProjectDebugMock.DebugModeChanged += (DelegateDebugModeChanged)eventHandler;
                }

                // Same transfer for NewDebugData, whose handlers are plain Action delegates.
                tmpList = EventTester.GetRegisteredHandlers(obj._ProjectDebug, "NewDebugData");
                foreach (Delegate eventHandler in tmpList)
                {
                    // Re-attaching these keeps the final NewDebugData firing wired to the project
                    // once the stub replaces the original object.
                    iProjectDebugMock.NewDebugData += (System.Action)eventHandler;
                }
                // The swap must come after both transfers, because GetRegisteredHandlers reads
                // from obj._ProjectDebug and would otherwise inspect the stub.
                obj._ProjectDebug = iProjectDebugMock;

                //+++++++++++++++++++++++++++++++++++++++++++
                //Transfer dataBaseObjects to the iProjectDebug mock
                //+++++++++++++++++++++++++++++++++++++++++++

                // --> NET's: 5, 8 and 10
                var tmpActiveNetSegment = obj._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
                // Three segments with nets 5, 8 and 10 give Draw three lookups. The dictionary
                // below answers 5 with true and 8 with false and has no entry for 10, which lines
                // up with the one True, one False and one Standard pen expected later.
                tmpActiveNetSegment.NET = 5;
                tmpActiveNetSegment.HAS_SOURCE = true;
                obj._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(tmpActiveNetSegment);

                // Second segment, net 8, mapped to false in the stub's table.
                tmpActiveNetSegment = obj._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
                tmpActiveNetSegment.NET = 8;
                tmpActiveNetSegment.HAS_SOURCE = true;
                obj._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(tmpActiveNetSegment);

                // Third segment, net 10, left out of the stub's table.
                tmpActiveNetSegment = obj._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
                tmpActiveNetSegment.NET = 10;
                tmpActiveNetSegment.HAS_SOURCE = true;
                obj._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(tmpActiveNetSegment);

                // --> filling dictionary
                ((ProjectDebugStub)iProjectDebugMock).Test_TableBool.Add(5, true);
                ((ProjectDebugStub)iProjectDebugMock).Test_TableBool.Add(8, false);

                //+++++++++++++++++++++++++++++++++++++++++++
                //Firing event and confirm redrawing
                //+++++++++++++++++++++++++++++++++++++++++++

                EventTester.FirePublicEvent(iProjectDebugMock, "DebugModeChanged", new DebugSourceStub(), true);

                //+++++++++++++++++++++++++++++++++++++++++++
                //Drawing
                //+++++++++++++++++++++++++++++++++++++++++++

                obj.Draw(drawContext, new Rect());

                //+++++++++++++++++++++++++++++++++++++++++++
                //Validations
                //+++++++++++++++++++++++++++++++++++++++++++

                NUnit.Framework.Assert.AreEqual(3, ((ProjectDebugStub)iProjectDebugMock).Test_GetBoolResourceByIndexCallsCount, "Die Methode GetBoolResourceByIndex() in ProjectDebug wurde nicht angerufen");

                // Counts are taken from the layout stub's recorded pen requests. Matching three
                // segments against the dictionary gives exactly one request for each of
                // DebugBoolTrue, DebugBoolFalse and DebugStandard.
                int testColorEvaluationTrue = ((BaseLayoutStub)obj._Layout).Test_PenWithRatioCalls.FindAll(item => item == BaseLayout.PenWithRatioStatus.DebugBoolTrue).Count();
                int testColorEvaluationFalse = ((BaseLayoutStub)obj._Layout).Test_PenWithRatioCalls.FindAll(item => item == BaseLayout.PenWithRatioStatus.DebugBoolFalse).Count();
                int testColorEvaluationStandard = ((BaseLayoutStub)obj._Layout).Test_PenWithRatioCalls.FindAll(item => item == BaseLayout.PenWithRatioStatus.DebugStandard).Count();
                // These three equalities, together with the three GetBoolResourceByIndex calls
                // checked above, tie each net segment to exactly one pen status.
                NUnit.Framework.Assert.AreEqual(1, testColorEvaluationTrue, "BaseLayout.GetColor(kID.LAYOUT.ActiveConnectionLine.COLOR.DebugBoolTrue) wurde nicht angerufen");
                NUnit.Framework.Assert.AreEqual(1, testColorEvaluationFalse, "BaseLayout.GetColor(kID.LAYOUT.ActiveConnectionLine.COLOR.DebugBoolFalse) wurde nicht angerufen");
                NUnit.Framework.Assert.AreEqual(1, testColorEvaluationStandard, "BaseLayout.GetColor(kID.LAYOUT.ActiveConnectionLine.COLOR.ConnectionLine) wurde nicht angerufen");

                // AreSame checks reference identity, so the debug object must receive the very
                // context that was passed to Draw, not a copy or a new one.
                NUnit.Framework.Assert.AreSame(drawContext, ((ProjectDebugStub)iProjectDebugMock).Test_ReceivedDrawingContext, "Falscher DrawingContext wurde weitergegeben and ProjectDebug");
                NUnit.Framework.Assert.AreEqual(1, ((ProjectDebugStub)iProjectDebugMock).Test_DrawCallsCount, "Die Methode Draw() in ProjectDebug wurde nicht angerufen");

                //+++++++++++++++++++++++++++++++++++++++++++
                //Disable
                //+++++++++++++++++++++++++++++++++++++++++++

                ((ProjectDebugStub)iProjectDebugMock).Test_GetBoolResourceByIndexCallsCount = 0;
                ((ProjectDebugStub)iProjectDebugMock).Test_DrawCallsCount = 0;
                ((ProjectDebugStub)iProjectDebugMock).Test_ReceivedDrawingContext = null;

                ((BaseLayoutStub)obj._Layout).Test_GetColorCalls.Clear();
                // Counters and the recorded colour calls are reset just before this, so the checks
                // after the next Draw see only calls made with debug mode off.
                EventTester.FirePublicEvent(iProjectDebugMock, "DebugModeChanged", new DebugSourceStub(), false);

                //+++++++++++++++++++++++++++++++++++++++++++
                //Check the drawing without DebugMode
                //+++++++++++++++++++++++++++++++++++++++++++

                obj.Draw(drawContext, new Rect());

                //+++++++++++++++++++++++++++++++++++++++++++
                //Validations
                //+++++++++++++++++++++++++++++++++++++++++++

                NUnit.Framework.Assert.AreEqual(0, ((ProjectDebugStub)iProjectDebugMock).Test_GetBoolResourceByIndexCallsCount, "Die Methode GetBoolResourceByIndex() in ProjectDebug wurde nicht angerufen");

                // Colour requests are now matched by the status name's string form, and neither
                // debug status may appear once debug mode is off.
                testColorEvaluationTrue = ((BaseLayoutStub)obj._Layout).Test_GetColorCalls.FindAll(item => item == BaseLayout.PenWithRatioStatus.DebugBoolTrue.ToString()).Count();
                testColorEvaluationFalse = ((BaseLayoutStub)obj._Layout).Test_GetColorCalls.FindAll(item => item == BaseLayout.PenWithRatioStatus.DebugBoolFalse.ToString()).Count();
                NUnit.Framework.Assert.AreEqual(0, testColorEvaluationTrue, "BaseLayout.GetColor(kID.LAYOUT.ActiveConnectionLine.COLOR.DebugBoolTrue) wurde nicht angerufen");
                NUnit.Framework.Assert.AreEqual(0, testColorEvaluationFalse, "BaseLayout.GetColor(kID.LAYOUT.ActiveConnectionLine.COLOR.DebugBoolFalse) wurde nicht angerufen");

                // With debug mode off, Draw must not delegate to the debug object at all.
                NUnit.Framework.Assert.AreEqual(0, ((ProjectDebugStub)iProjectDebugMock).Test_DrawCallsCount, "Die Methode Draw() in ProjectDebug wurde nicht angerufen");

                //+++++++++++++++++++++++++++++++++++++++++++
                //enable
                //+++++++++++++++++++++++++++++++++++++++++++

                EventTester.FirePublicEvent(iProjectDebugMock, "DebugModeChanged", new DebugSourceStub(), true);
                // obj._ProjectDebug is the stub at this point, so this reaches the NewDebugData
                // handlers copied over earlier; the test only requires that firing it does not
                // throw.
                EventTester.FirePublicEvent(obj._ProjectDebug, "NewDebugData");
                // Closing the context ends the RenderOpen session started at the top of the test.
                drawContext.Close();

            }

            /// <summary>
            /// Switching IsChanged from false to true must store the value and raise
            /// EventProjectIsChanged.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_SetTrue()
            {
                // ProjectTestStub takes one object provider, unlike the two passed to MainProject
                // in the first test.
                Project obj = new ProjectTestStub(new BaseObjectProviderStub(), new BaseLayoutStub(), new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                if (obj.IsChanged) // --> set to false to avoid GUI-Updates (called from event)
                {
                    obj.IsChanged = false;
                }
                // The flag is captured by the anonymous handler and set only if the event fires
                // during the assignment below.
                bool isRaised = false;
                obj.EventProjectIsChanged += delegate
                {
                    isRaised = true;
                };
                bool variant = true;
                // This assignment is a real change from false to true, which is the case that must
                // raise the event.
                obj.IsChanged = variant;

                NUnit.Framework.Assert.AreEqual(variant, obj.IsChanged, "Wert muss nicht geändert sein");
                NUnit.Framework.Assert.IsTrue(isRaised, "Als Wert wird auf TRUE verändert, ein Ereigniss soll ausgelöst werden");
            }

            /// <summary>
            /// Switching IsChanged from true to false must store the value without raising
            /// EventProjectIsChanged.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_SetFalse()
            {
                Project obj = new ProjectTestStub(new BaseObjectProviderStub(), new BaseLayoutStub(), new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                if (!obj.IsChanged) // --> set to true to avoid GUI-Updates (called from event)
                {
                    obj.IsChanged = true;
                }
                // Subscribing only after the value has been forced to true keeps the event raised
                // by that preparatory set from being counted.
                bool isRaised = false;
                obj.EventProjectIsChanged += delegate
                {
                    isRaised = true;
                };
                bool variant = false;
                // Setting the flag back to false is expected to be silent: the assertion below
                // demands isRaised stays false.
                obj.IsChanged = variant;

                NUnit.Framework.Assert.AreEqual(variant, obj.IsChanged, "Wert muss geändert sein");
                NUnit.Framework.Assert.IsFalse(isRaised, "Als Wert wird auf FALSE verändert, kein Ereigniss soll ausgelöst werden");
            }

            /// <summary>
            /// Assigning IsChanged its current value must still raise EventProjectIsChanged, so the
            /// event depends on the assigned value, not on whether it differs from the old one.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_NoValueChange()
            {
                Project obj = new ProjectTestStub(new BaseObjectProviderStub(), new BaseLayoutStub(), new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                bool isRaised = false;
                obj.EventProjectIsChanged += delegate
                {
                    isRaised = true;
                };
                // Reading the current value first makes the following assignment a no-op change
                // whatever the constructor left the flag at.
                bool variant = obj.IsChanged;
                obj.IsChanged = variant;

                NUnit.Framework.Assert.AreEqual(variant, obj.IsChanged, "Wert muss nicht geändert sein");
                NUnit.Framework.Assert.IsTrue(isRaised, "Als Wert wird nicht verändert, jedoch bereits gesetzt. Ereignis soll ausgelöst werden");
            }

            /// <summary>
            /// Runs RecoverData on a hand-built ProjectDataSet and checks every derived result. It
            /// covers missing ports, text rendering, placeholder trigger counts, restored connector
            /// and port images, crossing points and resource usage.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_RecoverData()
            {
                //+++++++++++++++++++++++++++++++++++++++++++
                //Construction
                //+++++++++++++++++++++++++++++++++++++++++++

                var baseObjProvider = new ManyBaseObjectProviderStub();

                //-------------------- Text
                var baseText = new BaseTextStub();
                // Each stub text's Id equals the last argument of a PassiveTexts or ActiveTexts
                // row below, and its TEST_Text equals that row's original text, so each data row
                // has a matching base object.
                baseText.Id = "Cyvofen_Id_Dev_0_Master-AI1-DeviceNrAndNameInPassiveView";
                baseText.TEST_Text = "[$[PassiveDevices,DEVICE_NR]] I1a";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                baseText.Id = "Cyvofen_Id_Dev_0_Master-BI1-DeviceNrAndNameInPassiveView";
                baseText.TEST_Text = "[$[PassiveDevices,DEVICE_NR]] I1b";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                baseText.Id = "Cyvofen_Id_Dev_0_Master-FastSwitchOffMute2-DeviceNrAndNameInPassiveView";
                baseText.TEST_Text = "[$[PassiveDevices,DEVICE_NR]] FSD2";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                // Module name text without placeholders; its rendered text must equal the original
                // unchanged.
                baseText.Id = "Cyvofen_Id_AppModule_500-Name";
                baseText.TEST_Text = "AND 2x";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                // The CallPosition placeholder here is the single hit counted for
                // PassiveModules.CallPosition in the expected triggers.
                baseText.Id = "Cyvofen_Id_AppModule_500-CallPosition";
                baseText.TEST_Text = "[$[PassiveModules,CallPosition]]";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                baseText.Id = "Cyvofen_Id_AppModule_500-Port-Input1-Name";
                baseText.TEST_Text = "I1";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                // The &[NET] placeholder is rendered from a connector's net number, which the
                // active-text check below expects to be portInput2NetNummer.
                baseText.Id = "Cyvofen_Id_AppModule_500-Port-Input1-NetAddress";
                baseText.TEST_Text = "&[NET]";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);
                baseText = new BaseTextStub();
                // The matching ActiveTexts row for this Id also carries a DEVICE_NR placeholder,
                // making it the fourth DEVICE_NR hit alongside the three passive port texts.
                baseText.Id = "Cyvofen_Id_Dev_0_Master-AI1-DeviceNrAndName";
                baseText.TEST_Text = "[$[PassiveDevices,DEVICE_NR]] I1a";
                baseText.TEST_Layout = "Cyvofen_Id_Test_layout1";
                baseText.TEST_Alignment = TextAlignment.Left;
                baseObjProvider.TEST_zuLieferndesBaseList.Add(baseText);

                //--------------------BaseDevice
                var devMaster = new BaseDeviceMasterStub();
                // The master device offers 25 memory and 18 timer units. The usage checked at the
                // end counts only what the Resources rows consume, not these quantities.
                devMaster.Id = "Cyvofen_Id_Dev_0_Master";
                var testBaseRessource = new BaseResourceStub();
                testBaseRessource.TestType = ResourceType.Memory;
                testBaseRessource.TestQuantity = 25;
                devMaster.Test_BaseResources.Add(testBaseRessource);
                testBaseRessource = new BaseResourceStub();
                testBaseRessource.TestType = ResourceType.Timer;
                testBaseRessource.TestQuantity = 18;
                devMaster.Test_BaseResources.Add(testBaseRessource);
                baseObjProvider.TEST_zuLieferndesBaseList.Add(devMaster);

                //--------------------iBaseLayout
                var baseLayout = new BaseLayoutStub();

                //--------------------Project
                var project = new ProjectTestStub(baseObjProvider, baseLayout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                //-------------------- pProjectDataSet
                //---------- Fill the data after the initilizition of the project
                var pProjectDataSet = new ProjectDataSet();

                // Rendering expects the placeholders to resolve to these values. With 0 and 3,
                // "[$[PassiveDevices,DEVICE_NR]] I1a" becomes "[0] I1a" and
                // "[$[PassiveModules,CallPosition]]" becomes "[3]".
                int devNumberMaster = 0;
                // Passed to the PassiveModules row below; it must match what the CallPosition
                // placeholder renders to.
                int moduleCallPosition = 3;
                // Used as the net of connector Input2, and expected as the rendered text of
                // &[NET].
                int portInput2NetNummer = 3;

                //PassiveTexts
                pProjectDataSet.PassiveTexts.AddPassiveTextsRow(2, "PassivePorts", "", "[$[PassiveDevices,DEVICE_NR]] I1a", "Cyvofen_Id_Dev_0_Master-AI1-DeviceNrAndNameInPassiveView");
                // Three PassivePorts texts contain the DEVICE_NR placeholder, contributing three
                // of the four expected DEVICE_NR hits.
                pProjectDataSet.PassiveTexts.AddPassiveTextsRow(3, "PassivePorts", "", "[$[PassiveDevices,DEVICE_NR]] I1b", "Cyvofen_Id_Dev_0_Master-BI1-DeviceNrAndNameInPassiveView");
                pProjectDataSet.PassiveTexts.AddPassiveTextsRow(4, "PassivePorts", "", "[$[PassiveDevices,DEVICE_NR]] FSD2", "Cyvofen_Id_Dev_0_Master-FastSwitchOffMute2-DeviceNrAndNameInPassiveView");
                // Both PassiveModules texts share owner index 1; only the second holds a
                // placeholder.
                pProjectDataSet.PassiveTexts.AddPassiveTextsRow(1, "PassiveModules", "", "AND 2x", "Cyvofen_Id_AppModule_500-Name");                    
                pProjectDataSet.PassiveTexts.AddPassiveTextsRow(1, "PassiveModules", "", "[$[PassiveModules,CallPosition]]", "Cyvofen_Id_AppModule_500-CallPosition");

                //ActiveTexts
                pProjectDataSet.ActiveTexts.AddActiveTextsRow("Cyvofen_Id_AppModule_500-Port-Input1-Name", 1, "ActiveConnectors", "", "", "I1", true, "", false, true, 42, 24, "", null, false);
                // The only text with &[NET], giving the single ActiveConnectors.NET hit expected
                // in the trigger list.
                pProjectDataSet.ActiveTexts.AddActiveTextsRow("Cyvofen_Id_AppModule_500-Port-Input1-NetAddress", 2, "ActiveConnectors", "", "", "&[NET]", false, "?[Settings,ShowConnectionLines]", true, true, 42, 25, "Cyvofen_Id_Layout_ActiveText", null, true);
                // Fourth DEVICE_NR occurrence; the passive rows give three, so the expected
                // HitCount is 4.
                pProjectDataSet.ActiveTexts.AddActiveTextsRow("Cyvofen_Id_Dev_0_Master-AI1-DeviceNrAndName", 1, "ActivePorts", "", "", "[$[PassiveDevices,DEVICE_NR]] I1a", true, "", true, true, 25, 25, "Cyvofen_Id_Layout_ActiveText", null, true);
                
                // ActiveNetSegment
                pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(1, false, true, false, 1, 1, 0, 10, "");
                // The pair (1, 11) appears as the fifth and sixth arguments of this row and the
                // next one, and GridPoint(1, 11) is the one crossing point expected after
                // recovery.
                pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(2, false, true, false, 1, 11, 10, 0, "");
                pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(3, false, true, false, 1, 11, 0, 5, "");
                
                // PassivePorts
                pProjectDataSet.PassivePorts.AddPassivePortsRow("Cyvofen_Id_AppModule_500-Port", 1, "PassiveModules", "", "", false, "", true, "", 1.0);
                // Ports AI1 to AI3 of the master device are listed as passive ports; recovery must
                // report none of them as missing.
                pProjectDataSet.PassivePorts.AddPassivePortsRow("Cyvofen_Id_Dev_0_Master-AI1", 1, "PassiveDevices", "", "", false, "", true, "", 1.0);
                pProjectDataSet.PassivePorts.AddPassivePortsRow("Cyvofen_Id_Dev_0_Master-AI2", 1, "PassiveDevices", "", "", false, "", true, "", 1.0);
                pProjectDataSet.PassivePorts.AddPassivePortsRow("Cyvofen_Id_Dev_0_Master-AI3", 1, "PassiveDevices", "", "", false, "", true, "", 1.0);

                // PassiveDevices
                pProjectDataSet.PassiveDevices.AddPassiveDevicesRow("Cyvofen_Id_Dev_0_Master", devNumberMaster, "");
                
                // PassiveModules
                pProjectDataSet.PassiveModules.AddPassiveModulesRow("Cyvofen_Id_AppModule_500", "", moduleCallPosition, true);
                
                // ActiveConnectors
                pProjectDataSet.ActiveConnectors.AddActiveConnectorsRow("ActivePorts", 1, "Cyvofen_Id_AppModule_500-Port-Input1", "", "Boolean", "Senke", false, true, false, false, false, true, true, 41, 25, "", "1", 1, 1, null, "", 1, 2, -1, "NO_HARDWARE");
                // Input2 differs from Input1 in its index and in carrying portInput2NetNummer
                // where Input1 carries 2. Both connector Ids are counted among the restored items
                // later.
                pProjectDataSet.ActiveConnectors.AddActiveConnectorsRow("ActivePorts", 2, "Cyvofen_Id_AppModule_500-Port-Input2", "", "Boolean", "Senke", false, true, false, false, false, true, true, 41, 25, "", "1", 1, 1, null, "", 1, portInput2NetNummer, -1, "NO_HARDWARE");

                // ActivePorts
                pProjectDataSet.ActivePorts.AddActivePortsRow("Cyvofen_Id_Dev_0_Master-AI3-Port", "PassivePorts", 3, true, "", 10, 10, 5, 3, null, -1, 0, 8, 9, null, false);
                // This port's Id is the third item counted in the restored-images check.
                pProjectDataSet.ActivePorts.AddActivePortsRow("Cyvofen_Id_AppModule_500-Port", "PassivePorts", 1, true, "", 16, 15, 5, 3, null, -1, 0, 8, 9, null, false);
                
                // Settings
                pProjectDataSet.Settings.AddSettingsRow("");
                 
                // Resources
                pProjectDataSet.Resources.AddResourcesRow(ResourceType.Memory, -1, 2, 2, "ActivePorts", 1, true); //master memory
                pProjectDataSet.Resources.AddResourcesRow(ResourceType.Timer, -1, 3, 2, "ActivePorts", 1, true); //master timer
                pProjectDataSet.Resources.AddResourcesRow(ResourceType.Memory, -1, 2, 2, "ActivePorts", 2, true); //AND memory
                // ---------------

                //----take care of placeholder names in Texts
                project._pProjectDataSet = pProjectDataSet;
                // Built after the data set swap so that ProjectGet reads from the same
                // ProjectDataSet the test filled and hands the project as its owner.
                project._GetFunctions = new ProjectGet(pProjectDataSet, project);

                // Expected placeholder targets, never given to the project and only compared with
                // _TextRenderingSourceTriggers. The hit counts come from the texts: DEVICE_NR 4
                // (three passive plus one active), CallPosition 1, NET 1.
                List<TextPlaceholderTarget> testDataListTextPlaceholderSources = new List<TextPlaceholderTarget>()
                    {
                        new TextPlaceholderTarget()
                            {
                                TargetTable = "PassiveDevices",
                                TargetColumn = "DEVICE_NR",
                                HitCount = 4
                            },
                            new TextPlaceholderTarget()
                            {
                                TargetTable = "PassiveModules",
                                TargetColumn = "CallPosition",
                                HitCount = 1
                            },
                            new TextPlaceholderTarget()
                            {
                                TargetTable = "ActiveConnectors",
                                TargetColumn = "NET",
                                HitCount = 1
                            } 

                    };
                //-------------------

                //+++++++++++++++++++++++++++++++++++++++++++
                //Operation
                //+++++++++++++++++++++++++++++++++++++++++++

                List<string> @out_lstMissingPorts;
                // The out list receives the names RecoverData could not match to a base object;
                // the assertion below expects it to be empty.
                project.RecoverData(out @out_lstMissingPorts);

                //+++++++++++++++++++++++++++++++++++++++++++
                //Assertions
                //+++++++++++++++++++++++++++++++++++++++++++

                //--------------------
                NUnit.Framework.Assert.AreEqual(0, @out_lstMissingPorts.Count, "Fehlende Objekte erkannt");

                //--------------------
                string csTextRendered;
                // Each passive text must equal its TEXT_ORIGINAL with both placeholders
                // substituted, so texts without placeholders must come back unchanged.
                for (int i = 0; i < pProjectDataSet.PassiveTexts.Count; i++)
                {
                    // Computing the expected value from TEXT_ORIGINAL means the check holds for
                    // every row without restating its text.
                    csTextRendered = pProjectDataSet.PassiveTexts[i].TEXT_ORIGINAL;
                    csTextRendered = csTextRendered.Replace("[$[PassiveDevices,DEVICE_NR]]", "[" + devNumberMaster + "]" );
                    csTextRendered = csTextRendered.Replace("[$[PassiveModules,CallPosition]]", "[" + moduleCallPosition + "]");
                    NUnit.Framework.Assert.AreEqual(csTextRendered, pProjectDataSet.PassiveTexts[i].TEXT, "Passive Text wurde falsch gerendert");
                }

                string csActiveTextRendered;
                // Same check for active texts. Here &[NET] becomes "3" with no brackets, while
                // DEVICE_NR still becomes "[0]".
                for (int i = 0; i < pProjectDataSet.ActiveTexts.Count; i++)
                {
                    csActiveTextRendered = pProjectDataSet.ActiveTexts[i].TEXT_ORIGINAL;
                    csActiveTextRendered = csActiveTextRendered.Replace("[$[PassiveDevices,DEVICE_NR]]", "[" + devNumberMaster + "]");
                    csActiveTextRendered = csActiveTextRendered.Replace("&[NET]", portInput2NetNummer.ToString());
                    NUnit.Framework.Assert.AreEqual(csActiveTextRendered, pProjectDataSet.ActiveTexts[i].TEXT, "Passive Text wurde falsch gerendert");
                }

                //--------------------
                NUnit.Framework.Assert.AreEqual(testDataListTextPlaceholderSources.Count, project._TextRenderingSourceTriggers.Count, "Falsche Anzahl der Platzhalterziele gefunden");
                foreach (var triggerItem in testDataListTextPlaceholderSources)
                {
                    // All three fields must match. Together with the preceding count check, this
                    // means the recovered triggers hold exactly three entries and include each
                    // expected one.
                    var ele = project._TextRenderingSourceTriggers.FirstOrDefault(p => p.TargetTable == triggerItem.TargetTable 
                                                                                    && p.TargetColumn == triggerItem.TargetColumn 
                                                                                    && p.HitCount == triggerItem.HitCount);
                    NUnit.Framework.Assert.NotNull(ele, "Platzhalterziele-Liste falsch erstellt");
                }

                //--------------------
                var myList = project.Test_Update_items[0].ToList();

                // Counts the restored items whose Ids belong to the module: two connectors and one
                // port, for an expected total of 3.
                int devIdExpectedHit = 0;
                foreach (var item in myList)
                {
                    // Each item is tested against both interfaces independently, so one object
                    // that implements both could be counted twice.
                    if (item is iActiveConnector)
                    {
                        var tItem = item as ActiveConnector;
                        if (tItem.Id == "Cyvofen_Id_AppModule_500-Port-Input1" || tItem.Id == "Cyvofen_Id_AppModule_500-Port-Input2")
                        {
                            devIdExpectedHit++;
                        }
                    }
                    // Ports are matched through the interface without a cast to a concrete class.
                    if (item is iActivePort)
                    {
                        var tport = item as iActivePort;
                        if (tport.Id == "Cyvofen_Id_AppModule_500-Port")
                        {
                            devIdExpectedHit++;
                        }
                    }
                }

                // A total other than 3 means a connector or the module port was missing from the
                // restored list or appeared more often than expected.
                NUnit.Framework.Assert.AreEqual(3, devIdExpectedHit, "Images des ActiveConnectors and ActivePorts wurde nicht korrekt wiederherstellt");

                //--------------------
                NUnit.Framework.Assert.AreEqual(1, project.CrossingPoints.Count, "Falsche Anzahl der Kreuzungspunkte in der Liste");
                // Compared with Equals, so the check depends on GridPoint value equality rather
                // than reference identity.
                GridPoint exp = new GridPoint(1, 11);
                NUnit.Framework.Assert.IsTrue(exp.Equals(project.CrossingPoints[0]), "Falsche Kreuzungspunkt wurde in der Liste hinzugefügt");

                //--------------------
                var @out = project.Resources.GetResourceStatus;
                // Usage counts come from the Resources rows: two Memory rows give 2 and one Timer
                // row gives 1, independent of the quantities the master device offers.
                NUnit.Framework.Assert.AreEqual(2, @out.MemoryUsage, "Falsche Memory usage");
                NUnit.Framework.Assert.AreEqual(1, @out.TimerUsage, "Falsche Timer usage");

            }

            /// <summary>
            /// Sets a 60 by 90 grid page and prints its background at offset 0, 0 into a fresh
            /// PrintDrawingContext. The test passes when printBackground completes without
            /// throwing.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_printBackground_1()
            {
                //+++++++++++++++++++++++++++++++++++++++++++
                //Construction
                //+++++++++++++++++++++++++++++++++++++++++++
                var baseObjProvider = new BaseObjectProviderStub();
                var baseLayout = new BaseLayoutStub();

                //+++++++++++++++++++++++++++++++++++++++++++
                //Construction
                //+++++++++++++++++++++++++++++++++++++++++++
                var project = new ProjectTestStub(baseObjProvider, baseLayout, new Size(10, 10), new Log(LoggingLevel.EXCEPTIONS));

                // Page size is set in grid units before printing, since printBackground draws
                // against the project's current page dimensions.
                project.CurrentPageWidthGrids = 60;
                project.CurrentPageHeightGrids = 90;

                // A new context per run, so nothing drawn by other tests is seen here.
                var printDrawingContext = new PrintDrawingContext();

                //+++++++++++++++++++++++++++++++++++++++++++
                //Operation
                //+++++++++++++++++++++++++++++++++++++++++++
                project.printBackground(printDrawingContext, 0, 0);

            }
        }
        #endregion

        #endregion
    }
}
