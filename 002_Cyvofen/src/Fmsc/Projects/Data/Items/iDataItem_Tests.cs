using System;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Testing;
using NUnit.Framework;
namespace Cyvofen.Fmsc.Projects.Data.Items {
    /// <summary>
    /// Shared assertion helpers that any iDataItem implementation can run against itself; the
    /// concrete test fixtures call them, so a failure here points at the record under test, not at
    /// this class.
    /// </summary>
    public class iDataItem_Tests {
        /// <summary>
        /// Order matters: the duplicate check runs first so the later lookups by name can rely on a
        /// unique match, and the project re-registration test runs last because it swaps the
        /// record's project and only restores the one it found.
        /// </summary>
        public static void Test_iDataItem(iDataItem cut, Project_iDataItem_Stub project) {
            TestForDuplicateDataItemElements(cut);

            // Checks the "Index" accessor against the index column, starting from 2 and trying 1,
            // 3 and 4; all are boxed ints, so the equality branch of the helper applies.
            TestDataItemElement(cut, "Index", iDataItem_statics.ColumnName_Index, 2, new object[] {1,3,4});
            // project may be null; the auto-update helper then creates its own stub and registers
            // the record with it.
            TestDataItemElementAutoUpdate(cut, project);
            TestDataItemProjectSet(cut);
        }
        /// <summary>
        ///     prüft eine iDataItem ob es nacheinander durchsuchte DataItemElements gibt die den identischen Namen haben. Dies
        ///     ist ein Fehler, da bei der Suche nach ColumnName immer das erste gefunden wird und die weiteren duplicates nie
        ///     verwendet werden.
        /// </summary>
        /// <param name="cut"></param>
        public static void TestForDuplicateDataItemElements(iDataItem cut) {
            // Quadratic scan: each element is counted against the whole list, itself included, so
            // a unique name gives exactly 1; an empty list passes without any assertion.
            int i;
            foreach(IDataItemElement dataitemelement in cut.Items) {
                i = 0;
                foreach(IDataItemElement search in cut.Items) {
                    if(dataitemelement.Name == search.Name) i++;
                }
                // Fires on the first name seen more than once, so a record with two duplicate
                // pairs reports only the earlier one.
                Assert.AreEqual(i, 1, "Duplikat gefunden, DataItemElement " + dataitemelement.Name + " " + i + "x gefunden");
            }
        }

        /// <summary>
        /// Every externally passed element must appear in the record by name with an equal Value;
        /// extra elements in the record are not checked, and on duplicate names only the first
        /// match is compared.
        /// </summary>
        public static void SharedTest_DataItemElement_ElementTakeover(iDataItem ClassUnderTest,IDataItemElement[] dataItemElements) {
            bool found;
            foreach(IDataItemElement element in dataItemElements) {
                found = false;
                foreach(IDataItemElement ba in ClassUnderTest.Items) {
                    if(ba.Name == element.Name) {
                        Assert.AreEqual(ba.Value,element.Value,"Der Wert des extern übergebene DataItemElement " + ba.Name + " stimmt nicht mit dem gefunden DataItemElement.Value überein");
                        found = true;
                        break;
                    }
                }
                Assert.True(found,"Das gesuchte DataItemElement " + element.Name + " wurde in der Liste von DataItemElements überhaupt nicht gefunden");
            }
        }
        /// <summary>
        /// Expects exactly one event per value change, whether the change comes through the
        /// property setter or straight through the element, and the sender must be the record
        /// itself; the counter is cumulative, so the expected counts run 1, 2, 3, 4.
        /// </summary>
        public static void TestDataItemElementEvents(iDataItem ClassUnderTest,string NameAccessor,string NameDataItemElement,string NameEvent,object startvalue,object testvalue) {

            // Looked up before the setter is touched so a missing element fails with its own
            // message rather than later with a null reference.
            IDataItemElement DataItemElementObject = FindDataItemElement(NameDataItemElement,ClassUnderTest);

            System.Type objecttype = ClassUnderTest.GetType();
            System.Reflection.MethodInfo accessorSet = objecttype.GetProperty(NameAccessor).GetSetMethod();
            // Sets the start value before the handler is attached, so this change is not counted;
            // startvalue and testvalue must differ or the following count checks fail.
            accessorSet.Invoke(ClassUnderTest,new object[] { startvalue });      // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist

            EventCallBack EventHandlerCounter = new EventCallBack();

            // The handler method is bound by name, so renaming it on EventCallBack breaks every
            // event test at run time, not at compile time.
            System.Reflection.MethodInfo method = typeof(EventCallBack).GetMethod("EventHandler_OnlySender");

            // get an instance of EventInfo via reflection
            EventInfo rInfo = objecttype.GetEvent(NameEvent);

            // get the type of delegates the event expects
            Type delegateType = rInfo.EventHandlerType;

            // create a new delegate instance using our instance and
            // and wrap our method with it
            System.Delegate d = System.Delegate.CreateDelegate(delegateType,EventHandlerCounter,method);

            // add the delegate to the event via reflection            
            rInfo.AddEventHandler(ClassUnderTest,d);

            // First counted change: start value to test value through the property setter.
            accessorSet.Invoke(ClassUnderTest,new object[] { testvalue });
            Assert.AreEqual(1,EventHandlerCounter.Count,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " wurde nicht oder zu oft ausgelößt bei einer Änderung der Value über die Set Methode \"" + NameAccessor + "\" ");
            Assert.AreSame(ClassUnderTest,EventHandlerCounter.Sender,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " lieferte nicht den korrekten Sender bei einer Änderung der Value über die Set Methode \"" + NameAccessor + "\" ");

            // Back to the start value through the setter; the counter must now read 2, so a setter
            // that fires only on the first change is caught here.
            accessorSet.Invoke(ClassUnderTest,new object[] { startvalue });      // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
            Assert.AreEqual(2,EventHandlerCounter.Count,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " wurde nicht oder zu oft ausgelößt bei einer Änderung der Value über die Set Methode \"" + NameAccessor + "\" ");
            Assert.AreSame(ClassUnderTest,EventHandlerCounter.Sender,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " lieferte nicht den korrekten Sender bei einer Änderung der Value über die Set Methode \"" + NameAccessor + "\" ");


            // Same two changes again, this time written directly into the element, which must
            // still raise the record's event.
            DataItemElementObject.Value = testvalue;
            Assert.AreEqual(3,EventHandlerCounter.Count,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " wurde nicht oder zu oft ausgelößt bei einer Änderung der Value über das DataItemElement \"" + NameDataItemElement + "\" ");
            Assert.AreSame(ClassUnderTest,EventHandlerCounter.Sender,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " lieferte nicht den korrekten Sender bei einer Änderung der Value über das DataItemElement \"" + NameDataItemElement + "\" ");

            DataItemElementObject.Value = startvalue;
            Assert.AreEqual(4,EventHandlerCounter.Count,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " wurde nicht oder zu oft ausgelößt bei einer Änderung der Value über das DataItemElement \"" + NameDataItemElement + "\" ");
            Assert.AreSame(ClassUnderTest,EventHandlerCounter.Sender,"Das Event \"" + NameEvent + "\" der Klasse " + ClassUnderTest.ToString() + " lieferte nicht den korrekten Sender bei einer Änderung der Value über das DataItemElement \"" + NameDataItemElement + "\" ");
        }
        /// <summary>
        /// Diese Methode prüft eine Get Set Accessor in Bezug auf das setzen in die IDataitemelement und umgekert.
        /// </summary>
        /// <param name="ClassUnderTest"></param>
        /// <param name="NameAccessor">Name des Accessors wie zb "name"</param>
        /// <param name="NameDataItemElement">Name des Dataitemelements das mittels Accessor bearbeitet wird, zb "name_projekt"</param>
        /// <param name="startvalue">Startwert, der vor jedem Testwert gesetzt wird</param>
        /// <param name="testvalues">array von objecten die als Wert testweise für den accessor geeignet sind, muss dementsprechend auch für das DataItemElement mit der Value möglich sein das die Type getyped ist.</param>
        public static void TestDataItemElement(iDataItem ClassUnderTest,string NameAccessor,string NameDataItemElement,object startvalue,params object[] testvalues) {

            // The cast yields null for elements without a verification value; those checks are
            // then skipped, not failed.
            IDataItemElement DataItemElementObject = FindDataItemElement(NameDataItemElement,ClassUnderTest);
            IVerificationValue VDataItemElementObject = DataItemElementObject as IVerificationValue;

            #region get members
            // Only public accessors are found, so a private setter or getter makes the not-null
            // asserts below fail.
            System.Type objecttype = ClassUnderTest.GetType();
            System.Reflection.PropertyInfo pinfoObject = objecttype.GetProperty(NameAccessor);
            System.Reflection.MethodInfo accessorSet = pinfoObject.GetSetMethod();
            Assert.IsNotNull(accessorSet,"Der SetAccessor \"" + NameAccessor + "\" ist nicht vorhanden");

            System.Reflection.MethodInfo accessorGet = pinfoObject.GetGetMethod();
            Assert.IsNotNull(accessorGet,"Der GetAccessor \"" + NameAccessor + "\" ist nicht vorhanden");
            #endregion
            // An empty testvalues array passes without running any round trip, only the
            // accessor-existence checks.
            foreach(object testvalue in testvalues) {
                #region set set - test with start value              
                // Every test value is preceded by the start value, so each round trip begins from
                // the same known state regardless of the previous iteration.
                accessorSet.Invoke(ClassUnderTest,new object[] { startvalue });                                         // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                // Value types are boxed on each reflective call, so identity would never hold;
                // they are compared by equality, while reference types must be the very same
                // instance. The branch goes by startvalue's type, so start and test values must be
                // of the same kind.
                if(startvalue.GetType().IsValueType) {
                    Assert.AreEqual(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich");
                    if(VDataItemElementObject != null) {
                        Assert.AreEqual(startvalue,VDataItemElementObject.VerificationValue,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElementVerificationValue sind nicht gleich");
                    }
                } else {
                    Assert.AreSame(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich");
                    if(VDataItemElementObject != null) {
                        Assert.AreSame(startvalue,VDataItemElementObject.VerificationValue,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElementVerificationValue sind nicht gleich");
                    }
                }

                object accessorStartGet = accessorGet.Invoke(ClassUnderTest,new object[] { });                                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,accessorStartGet,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); } else { Assert.AreSame(startvalue,accessorStartGet,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); }
                #endregion
                #region set set - test with second value               
                // Setter-to-element direction: the value written through the property must land in
                // the element and in its verification value.
                accessorSet.Invoke(ClassUnderTest,new object[] { testvalue });                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) {
                    Assert.AreEqual(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich");
                    if(VDataItemElementObject != null) {
                        Assert.AreEqual(testvalue,VDataItemElementObject.VerificationValue,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElementVerificationValue sind nicht gleich");
                    }
                } else {
                    Assert.AreSame(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich");
                    if(VDataItemElementObject != null) {
                        Assert.AreSame(testvalue,VDataItemElementObject.VerificationValue,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElementVerificationValue sind nicht gleich");
                    }
                }

                object accessorGet2 = accessorGet.Invoke(ClassUnderTest,new object[] { });                                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist           
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); } else { Assert.AreSame(testvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); }
                #endregion
                #region set DataItemElementObjectectvalue - test with start value
                // Element-to-accessor direction: a value written into the element must come back
                // unchanged from the getter.
                DataItemElementObject.Value = startvalue;

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorStartGet2 = accessorGet.Invoke(ClassUnderTest,new object[] { });                                                           // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,accessorStartGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); } else { Assert.AreSame(startvalue,accessorStartGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); }
                #endregion
                #region set test with second value

                #region set DataItemElementObjectectvalue - test with second value
                DataItemElementObject.Value = testvalue;
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }


                object accessorGet3 = accessorGet.Invoke(ClassUnderTest,new object[] { });
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); } else { Assert.AreSame(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); }
                #endregion
                #endregion
            }

        }
        /// <summary>
        /// Hier wird eine zweiweg binding von einem get only accessor mit Sub items getestet.
        /// die etyped items duerfen aber nur entweder als get or as sub item den accessor liefern
        /// Oder das item liefert ein subobject welches dann mittels pulled object in liste kommt
        /// </summary>
        /// <param name="ClassUnderTest"></param>
        /// <param name="NameAccessor"></param>
        /// <param name="NameDataItemElement"></param>
        /// <param name="startvalue"></param>
        /// <param name="testvalues"></param>
        public static void TestDataItemElementTwoWayBinding(iDataItem ClassUnderTest,string NameAccessor,string NameDataItemElement,object startvalue,params object[] testvalues) {
            // test verwendet eine x2x verteilung dataitemelement > objeekt > accessor

            IDataItemElement DataItemElementObject = FindDataItemElement(NameDataItemElement,ClassUnderTest);

            #region get members
            // The outer property must be get-only; its returned object carries the writable Value
            // that is bound to the element.
            System.Type objecttype = ClassUnderTest.GetType();
            System.Reflection.PropertyInfo pinfoObject = objecttype.GetProperty(NameAccessor);
            System.Reflection.MethodInfo accessorSet = pinfoObject.GetSetMethod();
            Assert.IsNull(accessorSet,"Der SetAccessor \"" + NameAccessor + "\" ist vorhanden, ein TwoWayBinding darf aber nicht setzbar sein");
            System.Reflection.MethodInfo accessorGet = pinfoObject.GetGetMethod();
            Assert.IsNotNull(accessorGet,"Der GetAccessor \"" + NameAccessor + "\" ist nicht vorhanden");
            #endregion

            // The returned object is the binding target; for min/max items it is only checked for
            // its shape and the round trips are not run at all.
            object TestobjectUndert = accessorGet.Invoke(ClassUnderTest,new object[] { });
            System.Reflection.MethodInfo AccessorSetundert = null;
            System.Reflection.MethodInfo AccessorGetundert = null;
            // Min/max items expose Value read-only and edit through TextValue instead.
            if(TestobjectUndert is ITwoWayBindingMinMaxItem) {  // min max obejcks liefern Set evtl nicht setzbar sein
                Type type = TestobjectUndert.GetType();
                System.Reflection.PropertyInfo piGetOnly = type.GetProperty("Value");
                Assert.IsNull(piGetOnly.GetSetMethod(),"Set auf Int Value möglich");
                Assert.IsNotNull(piGetOnly.GetGetMethod(),"Der GetAccessor Value ist nicht vorhanden");

                System.Reflection.PropertyInfo pinfoObjectundert = type.GetProperty("TextValue");
                AccessorSetundert = pinfoObjectundert.GetSetMethod();
                Assert.IsNotNull(AccessorSetundert,"Der SetAccessor Value ist nicht vorhanden");
                AccessorGetundert = pinfoObjectundert.GetGetMethod();
                Assert.IsNotNull(AccessorGetundert,"Der GetAccessor Value ist nicht vorhanden");
                // Leaves before the round-trip loop, so testvalues are ignored for this kind of
                // item.
                return;
            } else {
                Type type = TestobjectUndert.GetType();
                System.Reflection.PropertyInfo pinfoObjectundert = type.GetProperty("Value");
                AccessorSetundert = pinfoObjectundert.GetSetMethod();
                Assert.IsNotNull(AccessorSetundert,"Der SetAccessor Value ist nicht vorhanden");
                AccessorGetundert = pinfoObjectundert.GetGetMethod();
                Assert.IsNotNull(AccessorGetundert,"Der GetAccessor Value ist nicht vorhanden");
            }

            // Same four-step round trip as for a settable accessor, but writes go through the
            // sub-object's Value instead of the record's property.
            foreach(object testvalue in testvalues) {

                #region set set - test with start value                                 
                AccessorSetundert.Invoke(TestobjectUndert,new object[] { startvalue });                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorStartGet = AccessorGetundert.Invoke(TestobjectUndert,new object[] { });                                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,accessorStartGet,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); } else { Assert.AreSame(startvalue,accessorStartGet,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); }
                #endregion
                #region set set - test with second value
                AccessorSetundert.Invoke(TestobjectUndert,new object[] { testvalue });                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über set Gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorGet2 = AccessorGetundert.Invoke(TestobjectUndert,new object[] { });                                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); } else { Assert.AreSame(testvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); }
                #endregion
                #region set DataItemElementObjectectvalue - test with start value
                DataItemElementObject.Value = startvalue;

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorStartGet2 = AccessorGetundert.Invoke(TestobjectUndert,new object[] { });                                                           // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,accessorStartGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); } else { Assert.AreSame(startvalue,accessorStartGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); }
                #endregion
                #region set test with second value
                #region set DataItemElementObjectectvalue - test with second value
                DataItemElementObject.Value = testvalue;

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorGet3 = AccessorGetundert.Invoke(TestobjectUndert,new object[] { });
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); } else { Assert.AreSame(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); }
                #endregion
                #endregion
            }

        }
        /// <summary>
        /// test von get only prop, dabei ist nicht auf Set Accessor in der klass zu achten aktuell
        /// d.h bei diesem test werden äußerlich kein set accesseros geprüft, wird mit übernommen nehme i an
        /// </summary>
        /// <param name="ClassUnderTest"></param>
        /// <param name="NameAccessor"></param>
        /// <param name="NameDataItemElement"></param>
        /// <param name="startvalue"></param>
        /// <param name="testvalues"></param>
        public static void TestDataItemElementGetOnly(iDataItem ClassUnderTest,string NameAccessor,string NameDataItemElement,object startvalue,params object[] testvalues) {
            // Only the element can be written here, so each test value is set on the element and
            // read back through the getter.
            IDataItemElement DataItemElementObject = FindDataItemElement(NameDataItemElement,ClassUnderTest);

            #region get members
            System.Type objecttype = ClassUnderTest.GetType();
            System.Reflection.PropertyInfo pinfoObject = objecttype.GetProperty(NameAccessor);
            System.Reflection.MethodInfo accessorSet = pinfoObject.GetSetMethod();
            // Fails if a public setter exists, so a property that is meant to stay get-only cannot
            // silently gain one.
            Assert.IsNull(accessorSet,"Der SetAccessor \"" + NameAccessor + "\" ist vorhanden");

            System.Reflection.MethodInfo accessorGet = pinfoObject.GetGetMethod();
            Assert.IsNotNull(accessorGet,"Der GetAccessor \"" + NameAccessor + "\" ist nicht vorhanden");
            #endregion
            foreach(object testvalue in testvalues) {

                #region set - test with start value               
                DataItemElementObject.Value = startvalue;

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(startvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorGet2 = accessorGet.Invoke(ClassUnderTest,new object[] { });                                                                 // Anmerkung wenn es eine Exception gibt koennte es sein dass der Accessor nicht gefunden wird weil er privat ist

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(startvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); } else { Assert.AreSame(startvalue,accessorGet2,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value die mit Set gesetzt wurde zurückgegeben"); }
                #endregion
                #region set test with second value
                #region set DataItemElementObjectectvalue - test with second value
                DataItemElementObject.Value = testvalue;

                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); } else { Assert.AreSame(testvalue,DataItemElementObject.Value,NameDataItemElement + ": über gesetzte Value und Value im DataItemElement sind nicht gleich"); }

                object accessorGet3 = accessorGet.Invoke(ClassUnderTest,new object[] { });
                if(startvalue.GetType().IsValueType) { Assert.AreEqual(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); } else { Assert.AreSame(testvalue,accessorGet3,NameDataItemElement + ": Beim holen über Get Methode wurde nicht die Value des DataItemElements zurückgegeben"); }
                #endregion
                #endregion
            }

        }

        /// <summary>
        /// Diese Funktion sucht das erste DataItemElement in der ClassUnderTest aufgrund des übergebenen Property Names
        /// Ist dieser nicht vorhanden führt dies zu einem Fehler und durch den Assert.IsNotNull wird vorzeitig aus der Funktion gesprungen.
        /// </summary>
        /// <param name="ClassUnderTest">Die klasse die das DataItemElement enthalten soll</param>
        /// <param name="NameDataItemElement">Der Column Name des DataItemelements in der DB</param>
        /// <returns></returns>
        public static IDataItemElement FindDataItemElement(string NameDataItemElement,iDataItem ClassUnderTest) {
            // Returns the first element with a matching name; later duplicates are never reached,
            // which is why the duplicate check runs first.
            IDataItemElement DataItemElementObject = null;
            // A null item list fails here with a clear message instead of a null reference in the
            // loop.
            Assert.NotNull(ClassUnderTest.Items,"Liste der DataItemElements ist Null");

            foreach(IDataItemElement search in ClassUnderTest.Items) {
                if(search.Name == NameDataItemElement) {
                    DataItemElementObject = search;
                    break;
                }
            }
            Assert.IsNotNull(DataItemElementObject,"Das DataItemElement \"" + NameDataItemElement + "\" wurde nicht gefunden");

            return DataItemElementObject;
        }

        /// <summary>
        /// Im Fmsc Model gibt es Änderungen an Daten die das Interfaces IDataItem implementieren und die folgenden Schalter:
        /// 1. Project.Autoupdate .Index und .IsChanged
        /// 2. DataitemElement.IsChanged
        /// In diesem Test wird geprüft ob die Funktion sowohl in Kombination als auch einzeln funktionieren.
        /// 
        /// Wenn die ID eines Items geändert wird wird nicht die ID geändert wenn AutoUpdate false
        /// Wenn die ID eines Items geändert wird wird nicht die ID geändert wenn eines der DataItemElements isChanged hat
        /// 
        /// </summary>
        /// <param name="ClassUnderTest"></param>
        public static void TestDataItemElementAutoUpdate(iDataItem ClassUnderTest, Project_iDataItem_Stub project) {



            // es gibt entweder ein übergebenes project, oder ein hier neu erzeugtes

            Project_iDataItem_Stub testproject = null;
            // Keeps the index element found in the first pass; the second pass reuses it, so the
            // first pass must find it or the IsChanged step later dereferences null.
            IDataItemElement ColumnnameDataItemElement = null;

            // Two passes: first with the given or a new project and the index element's IsChanged
            // cleared, then again after re-registering with a fresh project to show the
            // subscription survives a project swap.
            for(int i = 1; i < 3; i++) {

                switch(i) {
                    case 1:
                    if(project != null) {
                        testproject = project;
                    } else {
                        testproject = new Project_iDataItem_Stub();
                        ClassUnderTest.Project = (IProjectCore)testproject;
                    }



                    foreach(IDataItemElement dataitemelement in ClassUnderTest.Items) {     // das Feld der Ienterfaceklasse wird nicht geändert da eine Funktion am Projekt die Id ändert, nicht etwapr das DataItemElement
                        if(dataitemelement.Name == iDataItem_statics.ColumnName_Index) {
                            // A pending change on the index would block the auto-update that the
                            // first assertion below expects.
                            dataitemelement.IsChanged = false;              // damit sich er Index nicht autromatisch aend4ert...
                            ColumnnameDataItemElement = dataitemelement;
                            break;
                        }
                    }
                    ClassUnderTest.AutoUpdate = true;
                    break;

                    case 2:
                    ClassUnderTest.AutoUpdate = true;
                    testproject = new Project_iDataItem_Stub();
                    ClassUnderTest.Project = (IProjectCore)testproject;
                    break;
                }


                // Without the subscription none of the simulated project changes below can reach
                // the record.
                Assert.True(testproject.TEST_IsValueChangedEventActive,"Das DataItem hat sich nicht am Project Value Changed Event angemeldet. Das Event liefert null");


                // The current index is the key the simulated changes address; ++randomID then both
                // targets this record and moves its index, so 2 becomes 3 in the first pass.
                int randomID = ClassUnderTest.Index;
                // deckt als Test alles ab was  projektinterface ausmacht
                string randomString = "testtableName";

                // Changes are matched by table name as well, so the record is pointed at the same
                // table name the simulated events use.
                ClassUnderTest.TableName = randomString;
                testproject.TEST_ValueChanged(testproject,randomString,randomID,iDataItem_statics.ColumnName_Index,++randomID);
                Assert.AreEqual(randomID,ClassUnderTest.Index,"Index hat sich trotz Autoupdate nicht geändert");
                foreach(IDataItemElement dataitemelement in ClassUnderTest.Items) {
                    if(dataitemelement.Name != iDataItem_statics.ColumnName_Index) {
                        // A plain object is the fallback value; strings and ints get a typed value
                        // so elements that check the type accept it.
                        object valueobject = new object();
                        if(dataitemelement.Value is string) // string kann nicht einfach so als value setzen
                        {
                            valueobject = "S";
                        }
                        if(dataitemelement.Value is int)    // für Einheitlichkeit, alle items mit 3 als Änderung checken
                        {
                            valueobject = 3;
                        }
                        testproject.TEST_ValueChanged(testproject,randomString,randomID,dataitemelement.Name,valueobject);
                        // A boxed 3 comes back as a new box, so ints are compared by equality and
                        // all other values by identity.
                        if(!(valueobject is int)) {
                            Assert.AreSame(valueobject,dataitemelement.Value,"Autoupdate wurde nicht ausgeführt für DataItemElement " + dataitemelement.Name + " Es wurde die falsche Value geliefert");
                        } else {
                            Assert.AreEqual(valueobject,dataitemelement.Value,"Autoupdate wurde nicht ausgeführt für DataItemElement " + dataitemelement.Name + " Es wurde die falsche Value geliefert");      // da int Werte wrepped werden beim TestMethodCall
                        }


                    }
                }
                // With auto-update off the index change, addressed to the current index, must be
                // ignored and the index stays put.
                ClassUnderTest.AutoUpdate = false;
                testproject.TEST_ValueChanged(testproject,randomString,randomID,iDataItem_statics.ColumnName_Index,randomID + 1);
                Assert.AreEqual(randomID,ClassUnderTest.Index,"Index hat sich trotz deaktiviertem Autoupdate geändert");
                foreach(IDataItemElement dataitemelement in ClassUnderTest.Items) {
                    if(dataitemelement.Name != iDataItem_statics.ColumnName_Index) {
                        object valueobject1 = dataitemelement.Value;
                        object valueobject2 = new object();
                        // A fresh object can never be identical to the stored value, so AreSame
                        // proves the element kept its old value.
                        testproject.TEST_ValueChanged(testproject,randomString,randomID,dataitemelement.Name,valueobject2);
                        Assert.AreSame(valueobject1,dataitemelement.Value,"Autoupdate wurde trotz deaktivierung ausgeführt für DataItemElement " + dataitemelement.Name + " Es wurde die neue  Value geliefert");
                    }
                }
                ClassUnderTest.AutoUpdate = true;
                // Auto-update is on again, but a pending local change on the index must still win
                // over the project's value.
                ColumnnameDataItemElement.IsChanged = true;
                testproject.TEST_ValueChanged(testproject,randomString,randomID,iDataItem_statics.ColumnName_Index,randomID + 1);
                Assert.AreEqual(randomID,ClassUnderTest.Index,"Index hat sich trotz gesetztem IsChanged Flag des DataItemElements geändert");
                // Cleared again so the second pass starts with auto-update able to change the
                // index.
                ColumnnameDataItemElement.IsChanged = false;
                foreach(IDataItemElement dataitemelement in ClassUnderTest.Items) {
                    if(dataitemelement.Name != iDataItem_statics.ColumnName_Index) {
                        object valueobject1 = dataitemelement.Value;
                        object valueobject2 = new object();
                        // Each element is blocked by its own IsChanged only while it is checked,
                        // then cleared, so one element's flag cannot hide a fault in another.
                        dataitemelement.IsChanged = true;
                        testproject.TEST_ValueChanged(testproject,randomString,randomID,dataitemelement.Name,valueobject2);
                        Assert.AreSame(valueobject1,dataitemelement.Value,"Autoupdate wurde trotz gesetztem IsChanged ausgeführt für DataItemElement " + dataitemelement.Name + " Es wurde die neue  Value geliefert");
                        dataitemelement.IsChanged = false;
                    }
                }

            }
        }

        public static void TestDataItemProjectSet(iDataItem ClassUnderTest) {
            // Remembered so the record is handed back to its original project at the end and
            // leaves no subscription on the stubs.
            IProjectCore project_referenz = ClassUnderTest.Project;
            Project_iDataItem_Stub testproject = new Project_iDataItem_Stub();
            Project_iDataItem_Stub testproject2 = new Project_iDataItem_Stub();

            // Guards the test itself: fresh stubs must report no subscriber, otherwise the later
            // checks prove nothing.
            Assert.AreEqual(false,testproject.TEST_IsValueChangedEventActive,"Testfehler, testproject muß false bei Abfrage ob Event angemledet ist melden");              // Testfehler
            Assert.AreEqual(false,testproject2.TEST_IsValueChangedEventActive,"Testfehler, testproject muß false bei Abfrage ob Event angemledet ist melden");            // Testfehler

            ClassUnderTest.Project = testproject;
            Assert.AreEqual(true,testproject.TEST_IsValueChangedEventActive,"Dataitem hat sich nicht am neuen Project angemeldet");
            Assert.AreEqual(false,testproject2.TEST_IsValueChangedEventActive,"Testfehler, testproject muß false bei Abfrage ob Event angemledet ist melden");            // Testfehler
            // Switching projects must move the subscription: the old stub loses it and the new one
            // gains it.
            ClassUnderTest.Project = testproject2;
            Assert.AreEqual(false,testproject.TEST_IsValueChangedEventActive,"Dataitem hat sich nichtvom alten Project angemeldet");
            Assert.AreEqual(true,testproject2.TEST_IsValueChangedEventActive,"Dataitem hat sich nicht am neuen Project angemeldet");

            ClassUnderTest.Project = project_referenz;
            // Restoring the original project must also unsubscribe from the last stub; this holds
            // even when the original project is null.
            Assert.AreEqual(false,testproject2.TEST_IsValueChangedEventActive,"Dataitem hat sich nichtvom alten Project angemeldet");

        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }


        /// <summary>
        /// Project stub passed to records under test; the checks above rely on its TEST_ members to
        /// raise value changes and to report whether the event is subscribed.
        /// </summary>
        public class Project_iDataItem_Stub :ProjectStubTemplate {
            public Project_iDataItem_Stub() {
            }




        }


    }

}
