/*
 * Gives each passive app module and each passive combination of a project a call position, by
 * sorting them on the X and then the Y coordinate of the first active port of their first port.
 * Sort reads both lists from the project and passes each to readObjectsToList. That helper turns
 * every item with an active port into a CallPositionSortObject, which records the item's kind and
 * its index in its source list; items without one get -1 instead. After sorting, an entry's place
 * in the sorted list becomes the item's CallPosition, so both kinds share one numbering from 0
 * upwards. Only items whose value changed are collected, and all of them go to project.Update in
 * one call. The nested NUnit fixture builds a stub project and checks the numbering after several
 * port edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Errorhandling;
using System.Reflection;
using System.IO;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Holds no instance state; the only shared state is the static error configuration, so
    /// separate instances of this class behave alike.
    /// </summary>
    public class CallPosition : ICallPosition
    {
        /// <summary>
        /// Static field initializers run in textual order, so this stream must stay declared before
        /// _pEC, which reads it; moved below, _pEC would receive null. GetManifestResourceStream
        /// also returns null when no resource of that name is embedded.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Error configuration for this class; the unit test expects errors raised with it to
        /// report class id 126.
        /// </summary>
        protected static ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 126);



        /// <summary>
        /// Sortiert die Funktionen innerhalb des Projekts.
        /// Außerdem werden die aktiven Ports nach X und danach Y sortiert.
        /// Daraus ergibt sich jedem passiven AppModul die CallPosition.
        /// Bei einer Combination wird nur der erste Port der Combination für die Sortierung verwendet.
        /// </summary>
        public void Sort(iProject project)
        {
            // kontrolle der Argumente
            if (project == null)
            {
                // A null project is rejected before any list is read or any item changed; the test
                // expects class id 126, method id 1 and error id 1 on this error.
                throw new FE_ErrorException(new Error(_pEC, 1, 1));
            }
            // erzeugen der Objektliste
            List<CallPositionSortObject> sortingList = new List<CallPositionSortObject>();

            // einlesen der PassiveApmodul
            List<IPassiveAppModule> passiveAppModuleList = project.Get.PassiveAppModul.All();
            // Elemente ohne aktiven Port, deren CallPosition noch nicht -1 ist, müssen ebenfalls geschrieben werden
            List<iDataItem> updateList = new List<iDataItem>();
            // Modules go in first; their sort entries and their -1 resets land in the same
            // sortingList and updateList as the combinations that follow. An item reset to -1 gets
            // no sort entry, so it cannot be added to updateList a second time by the loop below.
            readObjectsToList<IPassiveAppModule>(SortObjectType.PassiveAppModul, passiveAppModuleList, sortingList, updateList);

            // einlesen der PassiveKombinationen
            List<IPassiveCombination> passiveCombinationList = project.Get.PassiveCombination.All();
            // Combinations pass through the same generic helper, which casts every item to
            // IPassiveAppModule, so each combination object must also implement that interface or
            // the cast throws an InvalidCastException.
            readObjectsToList<IPassiveCombination>(SortObjectType.PassiveCombination, passiveCombinationList, sortingList, updateList);

            // sortieren der Liste nach Port X und Y Koordinaten
            sortingList.Sort();

            // The loop index is the new call position, so positions run without gaps across both
            // kinds and -1 items take no slot. With the test's stub: module 1 (1,2), combination 1
            // (1,5), module 2 (1,10) and module 3 (3,4) get 0, 1, 2 and 3. After the loop
            // project.Update is called once with every collected item, also when that array is
            // empty.
            for (int i = 0; i < sortingList.Count; i++)
            {
                // ElementType says which of the two source lists ListIndex refers to; an entry's
                // index is only valid in the list of its own kind.
                switch (sortingList[i].ElementType)
                {
                    // The continue here acts on the for loop, not the switch, so unchanged items
                    // are skipped and only items whose position really moved are written.
                    case SortObjectType.PassiveAppModul:
                        // wenn die Position nicht verändert wurde, gehe zum nächsten Element
                        if (passiveAppModuleList[sortingList[i].ListIndex].CallPosition == i)
                            continue;
                        // neue Position setzen
                        passiveAppModuleList[sortingList[i].ListIndex].CallPosition = i;
                        // Element in die Updateliste aufnehmen
                        updateList.Add(passiveAppModuleList[sortingList[i].ListIndex]);
                        // break leaves only the switch; the for loop goes on with the next sorted
                        // entry.
                        break;
                    // Same steps as for modules, but reading passiveCombinationList with the
                    // entry's ListIndex.
                    case SortObjectType.PassiveCombination:
                        // wenn die Position nicht verändert wurde, gehe zum nächsten Element
                        if (passiveCombinationList[sortingList[i].ListIndex].CallPosition == i)
                            continue;

                        // neue Position setzen
                        passiveCombinationList[sortingList[i].ListIndex].CallPosition = i;
                        // Element in die Updateliste aufnehmen
                        updateList.Add(passiveCombinationList[sortingList[i].ListIndex]);
                        break;
                }
            }
            // schreiben der neuen Werte
            project.Update(updateList.ToArray());


        }

        /// <summary>
        /// Appends one sort entry per item of passiveObjectList that has an active port, and sets
        /// CallPosition to -1 on the others; those whose position was not -1 yet go on updateList.
        /// </summary>
        private static void readObjectsToList<T>(SortObjectType type, List<T> passiveObjectList, List<CallPositionSortObject> sortingList, List<iDataItem> updateList)
        {
            // Position of the current item in passiveObjectList; it counts every item, with or
            // without a sort entry, so it equals the list index Sort uses to find the item again.
            int ListIndex = 0;
            // Items are visited in list order. That order can only matter among entries with equal
            // X and Y, and List.Sort is not stable, so such ties get no fixed order.
            foreach (T passiveObject in passiveObjectList)
            {
                // Both callers' element types are handled through IPassiveAppModule, which is why
                // one helper serves both lists; a T that does not implement it makes this cast
                // throw.
                IPassiveAppModule passiveObjectInstance = (IPassiveAppModule)passiveObject;

                // wenn keine Ports vorhanden sind, werden die den CallPositions -1
                if (passiveObjectInstance.Ports.Count == 0 || passiveObjectInstance.Ports[0].ActivePorts.Count == 0)
                {
                    // -1 marks "no call position". The item goes on the update list if its stored
                    // position was not -1 yet.
                    if (passiveObjectInstance.CallPosition != -1)
                        updateList.Add(passiveObjectInstance);
                    // Set only after the check above, so that check still sees the stored value;
                    // an item already at -1 is neither changed nor written again.
                    passiveObjectInstance.CallPosition = -1;
                }
                else
                {
                    // Only the first active port of the first port is used, so further ports or
                    // further active ports of a combination do not affect its place.
                    sortingList.Add(new CallPositionSortObject()
                    {
                        ElementType = type,
                        ListIndex = ListIndex,
                        X = passiveObjectInstance.Ports[0].ActivePorts[0].X,
                        Y = passiveObjectInstance.Ports[0].ActivePorts[0].Y
                    });
                }

                // Incremented outside the if/else so that skipped items still use up an index;
                // inside the else branch alone, later ListIndex values would point at the wrong
                // items.
                ListIndex++;
            }
        }

        /// <summary>
        /// Tags a sort entry with the list it came from, so Sort knows which list ListIndex belongs
        /// to.
        /// </summary>
        internal enum SortObjectType
        {
            PassiveAppModul,
            PassiveCombination
        }

        /// <summary>
        /// Sort key for one item: its kind, its index in the source list and the coordinates of its
        /// first active port. It is only compared with other entries of sortingList, so CompareTo
        /// never gets null or another type there.
        /// </summary>
        private class CallPositionSortObject : IComparable
        {
            public SortObjectType ElementType { get; set; }
            /// <summary>
            /// Index into the list that ElementType selects, not into sortingList.
            /// </summary>
            public int ListIndex { get; set; }
            /// <summary>
            /// Copied from the first active port when the entry is built, so later port edits only
            /// count on the next Sort.
            /// </summary>
            public int X { get; set; }
            public int Y { get; set; }

            /// <summary>
            /// Orders by X ascending, then by Y ascending; equal X and Y yield 0. Example: (1,10)
            /// against (3,4) gives -1 because X decides before Y is looked at, while (9,27) against
            /// (9,37) gives -1 through Y.
            /// </summary>
            public int CompareTo(object obj)
            {
                // as yields null for a null argument or an object of another type, and the X
                // access below then throws a NullReferenceException.
                CallPositionSortObject other = obj as CallPositionSortObject;
             
                if (this.X < other.X)
                    return -1;
                if (this.X > other.X)
                    return 1;
                // Reached only when both X values are equal, so Y breaks the tie.
                if (this.X == other.X)
                {
                    if (this.Y < other.Y)
                        return -1;
                    if (this.Y > other.Y)
                        return 1;
                    return 0;
                }
                return 0;
            }
        }

        #region UnitTest

        /// <summary>
        /// Nested NUnit fixture; it uses stub templates instead of a real project and reads every
        /// result back through project.Get after each Sort.
        /// </summary>
        [TestFixture]
        public class Test_CallPosition
        {
            /// <summary>
            /// Builds ten app modules and four combinations, each with one passive port; an active
            /// port is added only where the starting call position is not -1, so those items start
            /// without coordinates.
            /// </summary>
            private ProjectStubTemplate generateStubProject()
            {
                ProjectStubTemplate project = new ProjectStubTemplate();

                // Coordinates for the first eight modules only; modules 9 and 10 start at -1, get
                // no active port and so never read past the end of these arrays.
                int[] x = new int[] { 1, 1, 3, 5, 9, 9, 10, 17 };
                int[] y = new int[] { 2, 10, 4, 14, 27, 37, 04, 03 };

                // passive App modules    
                int[] callPosition = new int[] { 1, 3, 4, 5, 8, 9, 10, 11 , -1, -1};
                // Index values of the modules; the assertions find items by this Index, not by
                // list position.
                int[] index = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

                for (int i = 0; i < callPosition.Length; i++)
                {
                    PassiveAppModuleStubTemplate apmStub = new PassiveAppModuleStubTemplate();
                    apmStub.Index = index[i];
                    // Several starting positions differ from what Sort computes (module 1 starts
                    // at 1 and ends at 0), so the first Sort has changes to write.
                    apmStub.CallPosition = callPosition[i];

                    ((ProjectGetPassiveAppModuleStubTemplate)((ProjectGet_StubTemplate)project._Get)._PassiveAppModul)._PassiveAppModules.Add(apmStub);

                    // Every item gets exactly one passive port, so Ports[0] exists even without an
                    // active port, and later steps can add an active port to it.
                    PassivePortStubTemplate port = new PassivePortStubTemplate();
                    apmStub._Ports.Add(port);

                    // A starting position of -1 also marks an item without an active port, which
                    // is the same rule Sort applies.
                    if (callPosition[i] != -1)
                    {
                        iActivePort tPort = new ActivePortStubTemplate();
                        tPort.X = x[i];
                        tPort.Y = y[i];
                        port._ActivePorts.Add(tPort);
                    }
                }

                // passive combinations
                x = new int[] { 1, 6, 9 };
                // With the x values above, combination 1 sits at (1,5), combination 4 at (6,90)
                // and combination 3 at (9,4); combination 2 gets no active port.
                y = new int[] { 5, 90, 04 };

                callPosition = new int[] { 2, 6, 7, -1 };
                // Index order 1, 4, 3, 2 differs from list order, so checking by Index also shows
                // that ListIndex maps each sort entry back to the right item.
                index = new int[] { 1, 4, 3, 2 };

                for (int i = 0; i < callPosition.Length; i++)
                {
                    PassiveCombinationStubTemplate apIStub = new PassiveCombinationStubTemplate();
                    apIStub.Index = index[i];
                    apIStub.CallPosition = callPosition[i];

                    ((ProjectGetPassiveCombinationStubTemplate)((ProjectGet_StubTemplate)project._Get)._PassiveCombination)._PassiveCombinations.Add(apIStub);

                    PassivePortStubTemplate port = new PassivePortStubTemplate();
                    apIStub._Ports.Add(port);

                    // Same rule as for the modules: only entries not at -1 get an active port.
                    if (callPosition[i] != -1)
                    {
                        iActivePort tPort = new ActivePortStubTemplate();
                        tPort.X = x[i];
                        tPort.Y = y[i];
                        port._ActivePorts.Add(tPort);
                    }
                }
                return project;
            }

            [Test]
            public void Test_CallPosition_Sort()
            {
                ICallPosition testObject;

                // test project gleich null
                try
                {
                    testObject = new CallPosition();
                    testObject.Sort(null);
                    // Assert.Fail throws an NUnit AssertionException, which the catch below also
                    // receives; that exception then fails the type check, so a missing exception
                    // still fails the test.
                    Assert.Fail("Übergabeparameter == null");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 126u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1u, "Falsche Fehler Id");
                }

                // test passive Appmodule
                ProjectStubTemplate project = generateStubProject();

                testObject = new CallPosition();

                // First run on the fresh stub. Sorted order: module 1 (1,2), combination 1 (1,5),
                // module 2 (1,10), module 3 (3,4), module 4 (5,14), combination 4 (6,90),
                // combination 3 (9,4), modules 5 to 8 at (9,27), (9,37), (10,4) and (17,3). This
                // gives positions 0 to 10; modules 9 and 10 and combination 2 stay -1.
                testObject.Sort(project);

                // erwartet Ergebnis
                List<IPassiveAppModule> appModulelist = project.Get.PassiveAppModul.All();
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    // Chain of checks by Index; an item whose Index is not listed is not checked.
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 0, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, 2, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 4, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 10, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "InitValue generateStubProject falsch");
                }


                // test passive Appmodule und Combinationen
                List<IPassiveCombination> combinationList = project.Get.PassiveCombination.All();
                // Combination positions sit between the module positions: combination 1 takes 1
                // between modules 1 and 2, combination 4 takes 5 and combination 3 takes 6.
                foreach (IPassiveCombination passiveAppModul in combinationList)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 1, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 6, "InitValue generateStubProject falsch");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 5, "InitValue generateStubProject falsch");
                }

                // Verändern der Position des PassiveAppmodul 2
                IPassiveAppModule change = project.Get.PassiveAppModul.ByIndex(2);
                // Moving module 2 to (1,1) puts it before module 1 at (1,2), since X is equal and
                // Y smaller. Module 2 takes 0, and module 1 and combination 1 each move up one
                // place.
                change.Ports[0].ActivePorts[0].X = 1;
                change.Ports[0].ActivePorts[0].Y = 1;

                // Callen der Methode
                project._UpdateItemArrayCount = 0;
                // The stub's update counter is reset before each Sort, so the check after the call
                // sees only that call.
                testObject = new CallPosition();
                testObject.Sort(project);

                // test update
                Assert.IsTrue(project._UpdateItemArrayCount > 0, "Update wurde nicht aufgerufen");

                // test Ergebnis
                appModulelist = project.Get.PassiveAppModul.All();
                // Module 3 stays at 3, because module 2 left slot 2 for combination 1; the shift
                // only touches entries with X = 1.
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 1, "Wert nicht geändert");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, 0, "Wert nicht geändert");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 4, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 10, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert wurde verändert");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert wurde verändert");
                }
                // Combination 1 moves to 2; combinations 3 and 4 keep 6 and 5.
                combinationList = project.Get.PassiveCombination.All();
                foreach (IPassiveCombination pC in combinationList)
                {
                    if (pC.Index == 1)
                        Assert.AreEqual(pC.CallPosition, 2, "Wert nicht geändert");
                    else if (pC.Index == 2)
                        Assert.AreEqual(pC.CallPosition, -1, "Wert wurde verändert");
                    else if (pC.Index == 3)
                        Assert.AreEqual(pC.CallPosition, 6, "Wert wurde verändert");
                    else if (pC.Index == 4)
                        Assert.AreEqual(pC.CallPosition, 5, "Wert wurde verändert");
                }

                // Löschen eines ActivePorts Test
                iActivePort actPort = change.Ports[0].ActivePorts[0];
                // Clearing the active ports turns module 2 into a -1 item. Its port object is kept
                // in actPort, still holding X = 1 and Y = 1, so it can be given to combination 2
                // later.
                change.Ports[0].ActivePorts.Clear();

                // Callen der Methode
                project._UpdateItemArrayCount = 0;
                testObject = new CallPosition();
                // Without module 2 every later entry moves down by one: module 1 gets 0,
                // combination 1 gets 1, module 3 gets 2 and so on up to module 8 at 9.
                testObject.Sort(project);

                // test update
                Assert.IsTrue(project._UpdateItemArrayCount > 0, "Update wurde nicht aufgerufen");

                // test Ergebnis
                appModulelist = project.Get.PassiveAppModul.All();
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 0, "Wert unverändert");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert unverändert");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 2, "Wert unverändert");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "Wert unverändert");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 6, "Wert unverändert");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "Wert unverändert");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "Wert unverändert");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "Wert unverändert");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                }
                // After the removal combinations 1, 3 and 4 hold 1, 5 and 4; combination 2 is
                // still -1.
                combinationList = project.Get.PassiveCombination.All();
                foreach (IPassiveCombination pC in combinationList)
                {
                    if (pC.Index == 1)
                        Assert.AreEqual(pC.CallPosition, 1, "Wert unverändert");
                    else if (pC.Index == 2)
                        Assert.AreEqual(pC.CallPosition, -1, "Wert verändert");
                    else if (pC.Index == 3)
                        Assert.AreEqual(pC.CallPosition, 5, "Wert unverändert");
                    else if (pC.Index == 4)
                        Assert.AreEqual(pC.CallPosition, 4, "Wert unverändert");
                }

                // zurückschreiben eines ActivePorts
                IPassiveCombination ap = project.Get.PassiveCombination.ByIndex(2);
                // The same port object gives combination 2 the coordinates (1,1), the smallest
                // pair, so combination 2 takes position 0. This shows that a -1 item gets a
                // regular position once it has an active port.
                ap.Ports[0].ActivePorts.Add(actPort);

                // Callen der Methode
                project._UpdateItemArrayCount = 0;
                testObject = new CallPosition();
                testObject.Sort(project);

                // test update
                Assert.IsTrue(project._UpdateItemArrayCount > 0, "Update wurde nicht aufgerufen");

                // test Ergebnis
                appModulelist = project.Get.PassiveAppModul.All();
                // Module positions return to the values they had before module 2 lost its port:
                // module 1 is 1, module 3 is 3, up to module 8 at 10.
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 1, "Wert unverändert");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "Wert unverändert");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 4, "Wert unverändert");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "Wert unverändert");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "Wert unverändert");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "Wert unverändert");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 10, "Wert unverändert");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                }

                combinationList = project.Get.PassiveCombination.All();
                foreach (IPassiveCombination pC in combinationList)
                {
                    // Combination 2 is now first at 0, and combination 1 moves back to 2.
                    if (pC.Index == 1)
                        Assert.AreEqual(pC.CallPosition, 2, "Wert unverändert");
                    else if (pC.Index == 2)
                        Assert.AreEqual(pC.CallPosition, 0, "Wert unverändert");
                    else if (pC.Index == 3)
                        Assert.AreEqual(pC.CallPosition, 6, "Wert unverändert");
                    else if (pC.Index == 4)
                        Assert.AreEqual(pC.CallPosition, 5, "Wert unverändert");
                }

                // Verändern der Position des Combination 2 (ActivePort[0])
                ap.Ports[0].ActivePorts[0].X = 1;
                // Moving combination 2 to (1,15) places it after combination 1 at (1,5) and before
                // module 3 at (3,4). The order becomes module 1 at 0, combination 1 at 1,
                // combination 2 at 2 and module 3 at 3.
                ap.Ports[0].ActivePorts[0].Y = 15;

                // Callen der Methode
                project._UpdateItemArrayCount = 0;
                testObject = new CallPosition();
                testObject.Sort(project);

                // test update
                Assert.IsTrue(project._UpdateItemArrayCount > 0, "Update wurde nicht aufgerufen");

                // test Ergebnis
                appModulelist = project.Get.PassiveAppModul.All();
                // Modules 3 to 8 keep positions 3 to 10, because combination 2 only moved within
                // the X = 1 group.
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 0, "Wert unverändert");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "Wert verändert");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 4, "Wert verändert");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "Wert verändert");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "Wert verändert");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "Wert verändert");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 10, "Wert verändert");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                }

                combinationList = project.Get.PassiveCombination.All();
                foreach (IPassiveCombination pC in combinationList)
                {
                    if (pC.Index == 1)
                        Assert.AreEqual(pC.CallPosition, 1, "Wert unverändert");
                    else if (pC.Index == 2)
                        Assert.AreEqual(pC.CallPosition, 2, "Wert unverändert");
                    else if (pC.Index == 3)
                        Assert.AreEqual(pC.CallPosition, 6, "Wert verändert");
                    else if (pC.Index == 4)
                        Assert.AreEqual(pC.CallPosition, 5, "Wert verändert");
                }

                // Test löschen ActivePort vor X = -1 (ActivePort in Combination ist nicht mehr das obere)
                ap = project.Get.PassiveCombination.ByIndex(4);
                // Without an active port combination 4 at (6,90) leaves the sorting. Every entry
                // after it (combination 3 and modules 5 to 8) drops one place, while entries
                // before it keep theirs.
                ap.Ports[0].ActivePorts.Clear();

                // Callen der Methode
                project._UpdateItemArrayCount = 0;
                testObject = new CallPosition();
                testObject.Sort(project);

                // test update
                Assert.IsTrue(project._UpdateItemArrayCount > 0, "Update wurde nicht aufgerufen");

                // test Ergebnis
                appModulelist = project.Get.PassiveAppModul.All();
                // Modules 1 to 4 are unchanged, and modules 5 to 8 now hold 6 to 9.
                foreach (IPassiveAppModule passiveAppModul in appModulelist)
                {
                    if (passiveAppModul.Index == 1)
                        Assert.AreEqual(passiveAppModul.CallPosition, 0, "Wert verändert");
                    else if (passiveAppModul.Index == 2)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 3)
                        Assert.AreEqual(passiveAppModul.CallPosition, 3, "Wert verändert");
                    else if (passiveAppModul.Index == 4)
                        Assert.AreEqual(passiveAppModul.CallPosition, 4, "Wert verändert");
                    else if (passiveAppModul.Index == 5)
                        Assert.AreEqual(passiveAppModul.CallPosition, 6, "Wert unverändert");
                    else if (passiveAppModul.Index == 6)
                        Assert.AreEqual(passiveAppModul.CallPosition, 7, "Wert unverändert");
                    else if (passiveAppModul.Index == 7)
                        Assert.AreEqual(passiveAppModul.CallPosition, 8, "Wert unverändert");
                    else if (passiveAppModul.Index == 8)
                        Assert.AreEqual(passiveAppModul.CallPosition, 9, "Wert unverändert");
                    else if (passiveAppModul.Index == 9)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                    else if (passiveAppModul.Index == 10)
                        Assert.AreEqual(passiveAppModul.CallPosition, -1, "Wert verändert");
                }

                // Combination 3 moves from 6 to 5 and combination 4 ends at -1; combinations 1 and
                // 2 keep 1 and 2.
                combinationList = project.Get.PassiveCombination.All();
                foreach (IPassiveCombination pC in combinationList)
                {
                    if (pC.Index == 1)
                        Assert.AreEqual(pC.CallPosition, 1, "Wert verändert");
                    else if (pC.Index == 2)
                        Assert.AreEqual(pC.CallPosition, 2, "Wert verändert");
                    else if (pC.Index == 3)
                        Assert.AreEqual(pC.CallPosition, 5, "Wert unverändert");
                    else if (pC.Index == 4)
                        Assert.AreEqual(pC.CallPosition, -1, "Wert unverändert");
                }
            }

        }

        #endregion
    }
}
