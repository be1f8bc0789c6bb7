using System;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;


using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    /// <summary>
    /// Klasse einer PassiveBase
    /// </summary>
    public class PassiveBaseContent : Id_Item, iPassiveBaseContent
    {
        static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Error codes for this class use 123 as their configuration number, while Id_Item uses 0.
        /// </summary>
        Core.Errorhandling.ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 123);


        /// <summary>
        /// Konstruktor - PassiveBase
        /// Dieser Konstruktor erwartet ein DataItemElement-Array, ein iProject sowie eine Type. <br />
        /// Für weitre Informationen siehe den Basis Konstruktor von Id_Item.
        /// </summary>
        /// <param name="initElements">
        /// DataItemElement[]
        /// </param>
        /// <param name="correspondingProject">
        /// iProject
        /// </param>
        /// <param name="dataItemElementType">
        /// Type
        /// </param>
        public PassiveBaseContent(IDataItemElement[] initElements, iProject correspondingProject, Type dataItemElementType)
            : base(initElements, correspondingProject, dataItemElementType)
        {
        }


        /// <summary>
        /// Konstruktor - PassiveBase
        /// Dieser Konstruktor erwartet eine BaseObject und eine Type <br />
        /// Anschließend werden die in der BaseObject vorhandenen Passiven Texte <br />
        /// und Passiven Ports in internen Enumeration hinzugefügt.
        /// </summary>
        /// <param name="baseObject">
        /// BaseObject
        /// </param>
        /// <param name="dataItemElementType">
        /// Type
        /// </param>
        public PassiveBaseContent(iBaseObject baseObject, Type dataItemElementType)
            : base(baseObject, dataItemElementType)
        {
            // The base constructor already throws for a null baseObject with its own error
            // configuration, so that error is the one a caller actually sees.
            if (baseObject == null)
                throw new FE_ErrorException(new Error(_EC, 1, 1));

            PassivePort pPort;
            // A base object without ports or texts is allowed. The lists then stay empty, and the
            // properties will load from the project on first access.
            if (baseObject.Ports != null)
            {
                foreach (var item in baseObject.Ports)
                {
                    // Diese Ports sind immer Passiv, habe da gespeicherte ein Basis Port keine eigene Aktiv-
                    // flag, da diese im Passiven-Port liegt.

                    pPort = new PassivePort(this, item);
                    // _Ports is already a list here, because field initializers run before the
                    // base constructor and this body.
                    _Ports.Add(pPort);
                }
            }

            PassiveText pText;
            if (baseObject.Texts != null)
            {
                // Only inactive texts are taken. Active texts are skipped, so Texts can hold fewer
                // entries than baseObject.Texts.
                foreach (var item in baseObject.Texts)
                {
                    // Hier werden nur Passive Texte angenommen.

                    if (item.IsActive) continue;
                        
                        pText = new PassiveText(this, item);
                        _Texts.Add(pText);
                }
            }
            
        }


        #region Deklarationen

        /// <summary>
        /// Filled by the base-object constructor. After the array constructor they stay empty, so
        /// the first read of Ports or Texts loads them from the project.
        /// </summary>
        System.Collections.Generic.List<iPassivePort> _Ports = new System.Collections.Generic.List<iPassivePort>();
        System.Collections.Generic.List<iPassiveText> _Texts = new System.Collections.Generic.List<iPassiveText>();
        #endregion

        #region Funktionen

        /// <summary>
        /// Methode - RefreshPorts
        /// Diese Methode resettet die Enumeration der PassiveBase-Ports. <br />
        /// Dies hat zur Folge, das die PassivePorts Eigenschaft die komplette <br />
        /// Portliste revidert und anschließend wieder aufbaut. Dies ist z.B. bei <br />
        /// Änderungen der Ganzen Portliste sinnvoll.
        /// </summary>
        public void RefreshPorts()
        {
            // Setting the list to null does not load anything now. The next read of Ports reloads
            // it from the project through the binding of TableName and Index.
            _Ports = null;
        }

        #endregion

        #region properties

        /// <summary>
        /// Eigenschaft - PassivePorts
        /// Diese Eigenschaft liest alle Passiven Ports aus. Werden weitere Passive-Ports von außen hinzugefügt oder sind <br />
        /// keine Ports im internen Speicher so werden alle Ports aus der Datenbank ausgelesen und im internen Speicher vorgehalten, <br />
        /// wird die Eigenschaft ein weitres mal aufgerufen so werden die Ports nicht erneut ausgelesen. <br />
        /// Um den kompletten Speicher manuel zu revidieren gibt es die RefreshPorts Methode.
        /// </summary>
        /// <value type="System.Collections.Generic.List&lt;iPassivePort&gt;">
        /// Get-Methode - Lesend auf alle Ports
        /// </value>
        /// <returns>
        /// System.Collections.Generic.List&lt;Cyvofen.Core.Interfaces.iPassivePort&gt;
        /// </returns>
        /// <exception cref="Exception">
        /// GebundenesProject darf nicht NULL sein!
        /// </exception>
        public System.Collections.Generic.List<iPassivePort> Ports
        {
            get
            {

                // An empty list counts the same as null, so a base without passive ports queries
                // the project again on every read. A non-empty list is returned unchanged even
                // when the project data have changed.
                if (_Ports == null || _Ports.Count == 0)
                {
                    // This load needs _GebundenesProject. For an item built only from a base
                    // object without ports, this is the first place that depends on a project.
                    _Ports = _GebundenesProject.Get.PassivePort.ByBinding(TableName, Index);
                }


                return _Ports;
            }
        }

        /// <summary>
        /// Eigenschaft - Texts
        /// Diese Eigenschaft listet alle Passiven Texte dieser PassiveBaseContent auf. Siehe analog der Eigenschaft Ports
        /// </summary>
        /// <value type="System.Collections.Generic.List&lt;iPassiveText&gt;">
        /// Get-Methode - Lesend auf alle Texte
        /// </value>
        /// <returns>
        /// System.Collections.Generic.List&lt;Cyvofen.Core.Interfaces.iPassiveText&gt;
        /// </returns>
        /// <exception cref="Exception">
        /// GebundenesProject darf nicht NULL sein!
        /// </exception>
        public System.Collections.Generic.List<iPassiveText> Texts
        {
            get
            {
                // The same rule as for Ports applies: empty or null triggers a load from the
                // project, and a non-empty list is kept as it is.
                if (_Texts == null || _Texts.Count == 0)
                {
                    _Texts = _GebundenesProject.Get.PassiveText.ByBinding(TableName, Index);
                }

                return _Texts;
            }
        }
        #endregion

        #region Tests
        #region PassiveBaseContent_Test

        [NUnit.Framework.TestFixture]
        class PassiveBaseContent_Test
        {
            /// <summary>
            /// The IDs are distinct, so when the counts match, finding every port in this list
            /// means there are no duplicates.
            /// </summary>
            public static System.Collections.Generic.List<string> PortIdsToTest = new System.Collections.Generic.List<string> { "Port_ID1", "ID_PORT2", "333" };
            public static System.Collections.Generic.List<string> TestTexts = new System.Collections.Generic.List<string> { "MyTest-Text-1", "blablabla", "Hello World" };

            public class BasePortStub : Cyvofen.Core.Interfaces.BasePortStubTemplate
            {
                string _ID;

                public BasePortStub(string id)
                {
                    _ID = id;
                }

                public override string Id
                {
                    get
                    {
                        return _ID;
                    }
                }
            }

            public class BaseTextStub : Cyvofen.Core.Interfaces.BaseTextStubTemplate
            {
                string _Text;

                public BaseTextStub(string text)
                {
                    _Text = text;
                }


                public override string Text
                {
                    get
                    {
                        return _Text;
                    }
                }
            }

            /// <summary>
            /// Klasse BaseObjectStub
            /// </summary>
            public class BaseObjectStub : Cyvofen.Core.Interfaces.BaseObjectStubTemplate
            {
                System.Collections.Generic.List<Cyvofen.Core.Interfaces.iBasePort> _Ports;
                System.Collections.Generic.List<Cyvofen.Core.Interfaces.iBaseText> _Texts;

                public BaseObjectStub()
                {
                    _Ports = new System.Collections.Generic.List<iBasePort>();
                    foreach (var item in PortIdsToTest)
                    {
                        _Ports.Add(new BasePortStub(item));
                    }

                    _Texts = new System.Collections.Generic.List<iBaseText>();
                    foreach (var item in TestTexts)
                    {
                        _Texts.Add(new BaseTextStub(item));
                    }
                }

                #region Properties Override

                public override iBasePort[] Ports
                {
                    get
                    {
                        return _Ports.ToArray();
                    }
                }

                public override iBaseText[] Texts
                {
                    get
                    {
                        // The stub's texts are never marked active, so all of them pass the filter
                        // in the constructor.
                        return _Texts.ToArray();
                    }
                }
                #endregion

            }

            [NUnit.Framework.Test]
            public void Test_PassiveBaseContent_Constructor()
            {
                var p = new BaseObjectStub();

                // Test des Konstruktors
                // mit null pointer

                try
                {
                    // Expects the FE_ErrorException raised by the base constructor's null check.
                    var cut = new PassiveBaseContent(null, typeof(DataItemElement));
                    NUnit.Framework.Assert.Fail("Exception erwartet: Aufruf von PassiveBaseContent > null-Pointer auf Übergabe-Parameter-1 > ungültig");
                }
                catch (FE_ErrorException ee)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ee, "FE_ErrorException erwartet");
                }
            }

            [NUnit.Framework.Test]
            public void Test_PassiveBaseContent_Ports()
            {
                var item = new BaseObjectStub();

                PassiveBaseContent cut = new PassiveBaseContent(item, typeof(DataItemElement));

                NUnit.Framework.Assert.AreEqual(PortIdsToTest.Count, cut.Ports.Count, "Zuviele oder zuwenig Ports aus dem BaseObject ermittelt");

                bool istGefunden;

                foreach (PassivePort item2 in cut.Ports)
                {
                    istGefunden = false;

                    foreach (var item3 in PortIdsToTest)
                    {
                        if (item2.Id == item3)
                        {
                            istGefunden = true;
                        }
                    }

                    NUnit.Framework.Assert.AreEqual(true, istGefunden, "mindestens ein Port wurde nicht gefunden obwohl die Anzahl der Ports korrekt ist. Dies deutet auf Duplikate hin");
                }
            }

            [NUnit.Framework.Test]
            public void Test_PassiveBaseContent_Texts()
            {
                var item = new BaseObjectStub();

                PassiveBaseContent cut = new PassiveBaseContent(item, typeof(DataItemElement));

                NUnit.Framework.Assert.AreEqual(TestTexts.Count, cut.Texts.Count, "Fehler: zuwenige oder zuviele Texte aus dem BaseObject ermittelt.");

                bool istGefunden;

                foreach (PassiveText item2 in cut.Texts)
                {
                    istGefunden = false;

                    foreach (var item3 in TestTexts)
                    {
                        // Hier wird der Einfachheitshalber nur der Original Text geprüft.

                        if (item2.Text_Original == item3)
                        {
                            istGefunden = true;
                        }
                    }

                    NUnit.Framework.Assert.AreEqual(true, istGefunden, "Fehler: mindestens ein Text wurde nicht gefunden, obwohl die Anzahl der Texte korrekt ist.");
                }
            }

        }
        #endregion
        #endregion

    }

}
