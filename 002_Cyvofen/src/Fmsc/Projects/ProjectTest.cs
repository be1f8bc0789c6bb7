/*
 * NUnit tests nested in Project check how text rows are rebuilt, how resource rows are changed one
 * at a time, and which debug handlers the project registers. Setup installs a stub application
 * configuration before each test. The tests then build projects over stub base object providers
 * and layouts. The recoverTextRow test reads the calls recorded by ProjectTestStub through its
 * TEST_ fields. The resource tests create five internal memory resources and inspect the project's
 * data set rows directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Media.Animation;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core;
using System.Diagnostics;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.ApplicationConfiguration;
using NUnit.Framework;
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc.BaseObjects;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project : iProject
    {
        #region Tests

        [TestFixture]
        private partial class TestProject
        {
            /// <summary>
            /// Runs before each test and replaces ApplicationConfig.Instanz with a stub holding the
            /// two workspace page-size entries, height 15 and width 16.
            /// </summary>
            [SetUp]
            public void TestProject_Setup()
            {
                ApplicationConfig.Instanz = new appConfigStub
                {
                    Test_Entries = {
                        new Entry("Workspace_PageHeightCurrent", "15"),
                        new Entry("Workspace_PageWidthCurrent", "16")
                    }
                };
            }

            /// <summary>
            /// Checks both paths of recoverTextRow. With a null base text, the standard text
            /// generator must be used with the row's own layout and left alignment. With a base
            /// text, the formatted text generator must be used with the base's alignment and
            /// layout.
            /// </summary>
            [Test()]
            public void Test_Project_recoverTextRow()
            {

                #region ohne base

                // The first part builds one ActiveTexts row in a fresh data set and runs
                // recoverTextRow without a base text.
                BaseObjectProviderStub bpo = new BaseObjectProviderStub();
                BaseLayoutStub blayout = new BaseLayoutStub();
                ProjectTestStub p = new ProjectTestStub(bpo, blayout, new Size(10, 10), new Log(LoggingLevel.APP_FLOW));
                ProjectDataSet pds = new ProjectDataSet();

                //da pds null ist müssen wir erst einen regeln einfügen
                pds.ActiveTexts.AddActiveTextsRow(
                    "index",
                    1,
                    "bindtablename",
                    "",
                    "theText",
                    "theText",
                    true,
                    "",
                    false,
                    false,
                    10,
                    10,
                    "",
                    null,
                    false);

                // The row just inserted is the only one, so index 0 addresses it. Its ID, TEXT and
                // LAYOUT are then overwritten with the values the assertions compare against.
                ProjectDataSet.ActiveTextsRow atr = pds.ActiveTexts[0];
                String lId = "";
                String text = "Beispiel Text";
                atr.ID = lId;
                atr.TEXT = text;
                atr.LAYOUT = "Cyvofen_Id_Layout_ActiveText1";

                //Test initalisierung
                p.TEST_GenerateStandardText_WasCalled = false;
                // The recording flags are reset so that the assertions reflect only the following
                // call.
                p.TEST_BaseObjectProvider_Zugriff = false;

                //Test
                p.recoverTextRow(atr, null);   //aus den daten in der activeTextsRow muss der Formatted Text rekonstruiert werden

                //Result 
                Assert.True(p.TEST_GenerateStandardText_WasCalled, "GenerateFormattedText wurde nicht aufgerufen");
                // The provider must not be queried when no base text is involved.
                Assert.IsFalse(p.TEST_BaseObjectProvider_Zugriff, "Es wurde auf den BaseObjectProvider zugegriffen obwohl dieser Zugriff nicht nötig ist");
                // AreSame demands reference identity: the row must keep the very FormattedText
                // object the generator produced, not merely an equal one.
                Assert.AreSame(atr.FORMATTED_TEXT, p.TEST_GenerateStandardText_FormattedText, "Der erstellte Formatted Text wurde nicht in der ActiveTextsRow gespeichert");
                Assert.AreEqual(text, p.TEST_GenerateStandardText_Text, "Der Funktion generate Text wurde nicht der Text aus der activeTextRow übergeben");
                Assert.IsTrue(p.TEST_GenerateStandardText_status.Status_Normal, "Es wurde nicht der status normal angewand");
                Assert.AreEqual(atr.LAYOUT, p.TEST_GenerateStandardText_Layout, "Falsches Layout");
                Assert.AreEqual(p.TEST_GenerateStandardText_textAlignment, TextAlignment.Left, "Es wurde nicht das standart mäßige TextAlignment Left verwendet");
                #endregion



                #region mit base    
                // The second part passes a BaseTextStub directly and covers all four combinations
                // of FIX_POSITION and READ_ONLY over five cases, with the alignment switching
                // between Right and Left.
                TextAlignment alignment = TextAlignment.Left;
                String layout = "";



                //wir prüfen ob man auch bekommen kann fürt fix position,readonly
                for (int i = 1; i <= 5; i++)
                {
                    BaseTextStub basestub = new BaseTextStub();
                    switch (i)
                    {
                        case 1:
                            alignment = TextAlignment.Right;
                            layout = "Cyvofen_Id_Test_layout1";
                            atr.FIX_POSITION = false;
                            atr.READ_ONLY = false;
                            atr.LAYOUT = "hrrmpf";
                            basestub.TEST_Layout = layout;
                            break;
                        case 2:
                            alignment = TextAlignment.Left;
                            layout = "Cyvofen_Id_Test_layout2";
                            atr.FIX_POSITION = false;
                            atr.READ_ONLY = false;
                            atr.LAYOUT = "brrmpf";

                            basestub.TEST_Layout = layout;
                            break;
                        case 3:
                            alignment = TextAlignment.Right;
                            layout = "Cyvofen_Id_Test_layout3";
                            atr.FIX_POSITION = true;
                            atr.READ_ONLY = false;
                            atr.LAYOUT = "ioeruo";

                            basestub.TEST_Layout = layout;
                            break;
                        case 4:
                            alignment = TextAlignment.Left;
                            layout = "Cyvofen_Id_Test_layout4";
                            atr.FIX_POSITION = false;
                            atr.READ_ONLY = true;
                            atr.LAYOUT = "ioeruo";

                            basestub.TEST_Layout = layout;
                            break;
                        case 5:
                            alignment = TextAlignment.Left;
                            layout = "Cyvofen_Id_Test_layout5";
                            atr.FIX_POSITION = true;
                            atr.READ_ONLY = true;
                            atr.LAYOUT = "uijkhz9";

                            basestub.TEST_Layout = layout;
                            break;

                    }
                    // ID, TEXT and LAYOUT are set to the same fixed values in every case,
                    // replacing the LAYOUT chosen in the switch. The cases therefore differ only
                    // in the flags, the alignment and the base stub's layout.
                    lId = "Cyvofen_Id_Test_recoverTextRow";
                    String layoutId = "Cyvofen_Id_Test_LayoutId";
                    text = "Beispiel Text";
                    atr.ID = lId;
                    atr.LAYOUT = layoutId;
                    atr.TEXT = text;

                    basestub.TEST_Alignment = alignment;

                    // A new provider and project per case keep the recorded flags and arguments of
                    // one case from carrying into the next; the provider is handed the stub as the
                    // base it would deliver.
                    bpo = new BaseObjectProviderStub();
                    bpo.TEST_zuLieferndesBase = basestub;
                    p = new ProjectTestStub(bpo, blayout, new Size(10, 10), new Log(LoggingLevel.APP_FLOW));

                    //Test
                    p.recoverTextRow(atr, basestub);

                    //Result 
                    Assert.True(p.TEST_GenerateFormattedText_WasCalled, "GenerateFormattedText wurde nicht aufgerufen");
                    // Because the base is passed in, the provider must not be consulted at all.
                    Assert.IsFalse(p.TEST_BaseObjectProvider_Zugriff, "CASE" + i + " Es wurde auf den BaseObjectProvider zugegriffen obwohl ein Basetext für die weitere abarbeitung übergeben wurde");
                    Assert.AreEqual(p.TEST_GenerateFormattedText_textAlignment, alignment, "CASE" + i + " Es wurde nicht das im BaseText angegebene TextAlignment verwendet");
                    Assert.IsTrue(p.TEST_GenerateFormattedText_status.Status_Normal, "CASE" + i + " Es wurde nicht der status normal angewand");
                    Assert.AreSame(p.TEST_GenerateFormattedText_baseText, basestub, "CASE" + i + " Der Funktion getFormatedText wurde nicht das korrekte base übergeben.");
                    // The row arrives with layoutId, so this passes only if recoverTextRow writes
                    // the base's layout back into the row, for example Cyvofen_Id_Test_layout3 in
                    // case 3.
                    Assert.AreEqual(atr.LAYOUT, layout, "CASE" + i + " Es wurde nicht das erwartete Layout in der ActiveTextRow gespeichert");
                }

                #endregion
            }


            /// <summary>
            /// Creates five internal memory resources. For each row it clears INTERNAL through
            /// SetResourceInternalFlag, checks that only that row changed, and restores the flag
            /// before moving on.
            /// </summary>
            [Test]
            public void Test_Project_SetResourceInternalFlag()
            {
                Messages.Global = new MessagesStub("m");
                BaseObjectProviderStub bpo = new BaseObjectProviderStub();
                BaseLayoutStub blayout = new BaseLayoutStub();
                Project project = new MainProject(bpo, bpo, blayout, new Size(10, 10), new Log(LoggingLevel.APP_FLOW));

                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);


                // Rows are read straight from the project's data set, so each assertion sees the
                // INTERNAL value stored there.
                foreach (ProjectDataSet.ResourcesRow resR in project._pProjectDataSet.Resources)
                {
                    Assert.IsTrue(resR.INTERNAL, "Falsches Internal");
                    project.Resources.SetResourceInternalFlag(resR.INDEX, false);
                    Assert.IsFalse(resR.INTERNAL, "Falsches Internal gesetzt");
                    // Restoring the flag before the inner loop is required, since the inner loop
                    // expects every row, this one included, to be true.
                    resR.INTERNAL = true;  //wieder umsetzen

                    foreach (ProjectDataSet.ResourcesRow resOther in project._pProjectDataSet.Resources) //jetzt müssen noch alle anderen überprüft werden
                    {
                        Assert.AreEqual(true, resOther.INTERNAL, "Es wurde ein unbeteiligtes Internal mitgeändert");
                    }
                }
            }

            /// <summary>
            /// Gives each of five new resources its own mapping value, 4 for the first row up to 8
            /// for the fifth. It checks that SetResourceMapping touches only the row named by
            /// INDEX.
            /// </summary>
            [Test]
            public void Test_Project_SetResourceMapping()
            {
                Messages.Global = new MessagesStub("m");
                BaseObjectProviderStub bpo = new BaseObjectProviderStub();
                BaseLayoutStub blayout = new BaseLayoutStub();
                Project project = new MainProject(bpo, bpo, blayout, new Size(10, 10), new Log(LoggingLevel.APP_FLOW));

                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);
                project.Resources.GetNewInternal(ResourceType.Memory);

                int test = 4;
                foreach (ProjectDataSet.ResourcesRow resR in project._pProjectDataSet.Resources)
                {
                    project.SetResourceMapping(resR.INDEX, test);
                    Assert.AreEqual(test, resR.MAPPING, "Falsches Mapping gesetzt");
                    // Resetting to -1 before the inner loop is required because the inner check
                    // expects every row to hold -1. In its first pass this also requires new
                    // resources to start with a mapping of -1.
                    resR.MAPPING = -1;  //wieder umsetzen

                    foreach (ProjectDataSet.ResourcesRow resOther in project._pProjectDataSet.Resources) //jetzt müssen noch alle anderen überprüft werden
                    {
                        Assert.AreEqual(-1, resOther.MAPPING, "Es wurde ein unbeteiligtes Mapping mitgeändert");
                    }
                    test++;
                }
            }



            /// <summary>
            /// Verifies that constructing a MainProject registers handler_ProjectDebugModeChanged
            /// on DebugModeChanged and handler_ProjectDebugNewDebugData on NewDebugData of
            /// _ProjectDebug. Events and handlers are passed to EventTester as strings, so renaming
            /// any of them breaks this test.
            /// </summary>
            [Test]
            public void Test_HandlersRegisterToProjectDebug_Events()
            {
                // Messages.Global is replaced with a stub before the project is built, as in the
                // resource tests.
                Messages.Global = new MessagesStub("m");
                BaseObjectProviderStub bpo = new BaseObjectProviderStub();
                BaseLayoutStub blayout = new BaseLayoutStub();
                Project project = new MainProject(bpo, bpo, blayout, new Size(10, 10), new Log(LoggingLevel.APP_FLOW));

                bool test = EventTester.IsHandlerRegisteredToEvent(project._ProjectDebug, "DebugModeChanged", "handler_ProjectDebugModeChanged");
                Assert.IsTrue(test);

                test = EventTester.IsHandlerRegisteredToEvent(project._ProjectDebug, "NewDebugData", "handler_ProjectDebugNewDebugData");
                Assert.IsTrue(test);

            }
        }
        #endregion

    }
}
