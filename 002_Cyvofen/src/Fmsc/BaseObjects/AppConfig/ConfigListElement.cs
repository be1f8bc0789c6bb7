using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    /// <summary>
    /// Objekt für einen Element Object (z.B. in einer Combobox. Value ist der anzuzeigende Text
    /// </summary>
    public class ConfigListElement : IConfigListElement
    {
        /// <summary>
        /// der anzuhängende Identifier an die Id um eine aus der Message.xml auszulesene Ressource zu erhalten
        /// </summary>
        public static readonly string IdExtension_Identifier = "-Identifier";

        /// <summary>
        /// Datenobjekt mit der Values der zu vergleichende Elemente
        /// </summary>
        private string _Value;

        /// <summary>
        /// Object für Messageverarbeitung
        /// </summary>
        private iMessages _Messages;

        /// <summary>
        /// vorbereitetes Fehler-Objekt mit Filestream, ClassId (hierachynummer des Programmes)
        /// und des Fehlernumerierungskonzeptes
        /// des AppConfig Programmes
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 137);

        /// <summary>
        /// Datenstrom mit den Fehlertexten aus den eingebetteten Ressourcen
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Referenz auf ein BaseIdObject, mit demm die Funktionalitaet des Basisobjekts wiederverwendet
        /// wird.
        /// </summary>
        private BaseIdObject baseBaseIdObject;

        /// <summary>
        /// Der Konstruktor für ein Objekt in der AppConfig
        /// </summary>
        /// <param name="owner">das Objekt unter dem das zu erzeugende Objekt 
        /// hierarchisch liegen soll</param>
        /// <param name="dataRow">Die Datenstruktur aus der das 
        /// Objekt gebaut werden soll</param>
        /// <exception cref="Cyvofen.Core.Errorhandling.FE_ErrorException">
        /// </exception>
        public ConfigListElement(IBaseIdObject owner, DataRow dataRow)
        {
            // Identity and owner handling are delegated to a BaseIdObject held as a field, because
            // this class does not inherit from it.
            try
            {
                this.baseBaseIdObject = new BaseIdObject(owner, dataRow);
            }
            catch (System.Exception ex)
            {
                // Any exception from BaseIdObject is rewrapped as error 1/1 of class 137. An
                // FE_ErrorException keeps its error as the inner error; any other exception loses
                // its details.
                FE_ErrorException ex2 = ex as FE_ErrorException;
                Error inner = null;
                if (ex2 != null)
                {
                    inner = ex2.error;
                }

                throw new FE_ErrorException(new Error(this._EC, 1, 1, inner));
            }

            // The VALUE column is required; if it is missing, error 2 is thrown.
            if (dataRow.Table.Columns.Contains("VALUE"))
            {
                uint number;

                // VALUE must parse as an unsigned 32-bit integer, 0 to 4294967295. "-123", "abc"
                // and empty all fail with error 3.
                if (uint.TryParse(dataRow["VALUE"].ToString(), out number))
                {
                    // The original text is stored, not the parsed number, so "054" stays "054".
                    // The cast requires a string column; an int column would pass TryParse but
                    // throw an InvalidCastException here.
                    _Value = (string)dataRow["VALUE"];
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 3));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, 2));
            }

        }

        /// <summary>
        /// Id comes from the wrapped BaseIdObject; the message key used by ToString is derived from
        /// it.
        /// </summary>
        public string Id
        {
            get { return this.baseBaseIdObject.Id; }
        }

        public string Value
        {
            get { return _Value; }
        }

        public IBaseIdObject Owner
        {
            get { return this.baseBaseIdObject.Owner; }
        }

        /// <summary>
        /// Messages is not set by the constructor, so it has to be assigned before ToString is
        /// called.
        /// </summary>
        public iMessages Messages
        {
            get { return this._Messages; }
            set { this._Messages = value; }
        }

        public IBaseIdObject Find(string Id)
        {
            return this.baseBaseIdObject.Find(Id);
        }

        /// <summary>
        /// gibt das im Konstruktur übergebene Element als String zurück, holt dazu aus der übergebenen
        /// Message noch den in der ID-Eigenschaft gespeicherten Wert mit angehängtem -Identifier
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Without a message object, ToString throws error 1/2 instead of returning a fallback
            // text.
            if (_Messages == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 2));
            }
            // The display text is looked up under Id plus "-Identifier"; for Id "X" the key is
            // "X-Identifier".
            return _Messages.Get(this.Id + IdExtension_Identifier);
        }
        #region Meta-Test

        /// <summary>
        /// Testklasse für das ConfigListElement
        /// </summary>
        [NUnit.Framework.TestFixtureAttribute]
        public class Test_ConfigListElement
        {
            /// <summary>
            /// Testen des Konstruktors mit fehlgeschlagenen Datenbankabfragen
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigListElement_Constructor()
            {
                var dc = GenerateDataSet();
                var dr = dc.Tables["CONFIGLISTELEMENT"].Rows[0];

                //Fehler aus dem Konstruktor des BaseIdObject müssen weitergereicht werden
                bool exceptionThrown = false;
                // Checks that errors from the BaseIdObject constructor come out wrapped as error
                // 1/1 of class 137.
                BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Constructor(
                typeof(ConfigListElement), dr,
                new Error(1, 1, 137));



                //wenn die Datenbank-Abfuage keine Spalte mit der Id 'VALUE' hat, muss ein Fehler kommen
                dc.Tables["CONFIGLISTELEMENT"].Columns.Remove("VALUE");
                // The column is removed from the shared table, so dr no longer has VALUE and error
                // 2 is expected.
                exceptionThrown = false;
                try
                {
                     new ConfigListElement(null, dr);
                }
                catch (Exception ex)
                {
                    exceptionThrown = true;
                    var tmp2 = ex as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(tmp2, "Exception ist keine Cyvofen Exception");

                    ErrorTestFramework.TestErrorWithInnerError(tmp2.error,
                        null, new Error(2, 1, 137));
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "Ein fehlen der Spalte Value hat nicht zur exception geführt");

                //wenn der Wert in der Datenbank keine positive Zahl ist muss eine Fehler kommen
                string[] valueList = new string[] { "-123", "abcdefg" };
                for (int i = 0; i < valueList.Length; i++)
                {
                     // A fresh DataSet is built for each value because the previous block removed
                     // the VALUE column.
                     dc = GenerateDataSet();
                     dr = dc.Tables["CONFIGLISTELEMENT"].Rows[0];
                    // "-123" checks the sign rule and "abcdefg" the non-numeric case; both expect
                    // error 3.
                    dr["VALUE"] = valueList[i];
                    exceptionThrown = false;
                    try
                    {
                         new ConfigListElement(null, dr);
                    }
                    catch (Exception ex)
                    {
                        exceptionThrown = true;
                        var tmp2 = ex as FE_ErrorException;
                        NUnit.Framework.Assert.NotNull(tmp2, "Exception ist keine Cyvofen Exception");

                        ErrorTestFramework.TestErrorWithInnerError(tmp2.error,
                            null, new Error(3, 1, 137));
                    }

                }
            }


            /// <summary>
            /// Testen der Value-Eigenschaft, um sicherszustellen, daß der Wert aus der Datenbank korrekt zurückiggegeben wird
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigListElement_Value()
            {
                var ds = GenerateDataSet();
                var dr = ds.Tables["CONFIGLISTELEMENT"].Rows[0];

                // "1" and UInt32.MaxValue cover the low end and the upper bound that TryParse
                // still accepts.
                string[] valueList = new string[] { "54", "1",  UInt32.MaxValue.ToString()};

                foreach (var str in valueList)
                {
                    dr["VALUE"] = str;
                    var testee = new ConfigListElement(null, dr);
                    NUnit.Framework.Assert.AreEqual(str, testee.Value, "Value entspricht nicht der Value im Dataset");
                }
            }

            /// <summary>
            /// Test, ob die ToString-Methode des ConfigListElements das ToString des übergebenen Messageobject zurückgibt
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigListElement_ToString()
            {
                ConfigListElement testee;
                var ds = GenerateDataSet();
                var dr = ds.Tables["CONFIGLISTELEMENT"].Rows[0];
                TestMessages tmsg = new TestMessages();



                //im get des MessageObjekts muss Id+IdExtension_Identifier angefragt werden
                string[] idList = new string[] { "Cyvofen_Id_Test1", "Cyvofen_Id_Test2" };
                foreach (string id in idList)
                {
                    // The log is cleared for each Id so exactly one Get call per ToString can be
                    // asserted.
                    tmsg.Test_QueriedMessageIds.Clear();
                    dr["ID"] = id;
                    testee = new ConfigListElement(null, dr);
                    testee.Messages = tmsg;
                    testee.ToString();
                    NUnit.Framework.Assert.AreEqual(1, tmsg.Test_QueriedMessageIds.Count, "Falsche Anzahl von Messages angefragt");
                    NUnit.Framework.Assert.AreEqual(id + ConfigListElement.IdExtension_Identifier, tmsg.Test_QueriedMessageIds[0], "Abgefragte Message msgId ist falsch");

                }


                //Es muss die vom MessageObject generierte Message zurückgeben werden 
                string[] messageList = new string[] { "message", "noch ne message" };
                foreach (string message in messageList)
                {

                    // Reuses the last row state from the loop above; only the returned text is
                    // checked here.
                    testee = new ConfigListElement(null, dr);
                    tmsg.Test_Message = message;
                    testee.Messages = tmsg;
                    NUnit.Framework.Assert.AreEqual(message, testee.ToString(), "Zurückgegebener Name ist falsch");
                }

                //Wird kein Messageobjekt übergeben, muss eine Exception fließen
                testee = new ConfigListElement(null, dr);
                bool exceptionThrown = false;
                try
                {
                    testee.ToString();
                }
                catch (Exception ex)
                {
                    exceptionThrown = true;
                    var tmp2 = ex as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(tmp2, "Exception ist keine Cyvofen Exception");

                    ErrorTestFramework.TestErrorWithInnerError(tmp2.error,
                        null, new Error(1, 2, 137));
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "Exception wegen fehlendem MessageObject erwartet");

            }


            /// <summary>
            /// das zu verwendene DataSet aufbauen
            /// </summary>
            /// <returns></returns>
            private DataSet GenerateDataSet()
            {
                // Dataset für die verschiedenen Tabellen
                DataSet ds = new DataSet();

                // Tabelle aufbauen
                DataTable test = new DataTable("CONFIGLISTELEMENT");
                // Column hinzufügen
                test.Columns.Add("ID", typeof(String));
                test.Columns.Add("VALUE", typeof(String));

                // This table has no CONFIGLIST_Id column because ConfigListElement does not read
                // it.
                test.Rows.Add(new object[] { "Cyvofen_Id_Object", "123" });
                // Tabelle zum DataSet hinzufügen
                ds.Tables.Add(test);

                return ds;
            }

            /// <summary>
            /// Klasse mit der die Messages abgefragt werden
            /// </summary>
            private class TestMessages : iMessages
            {

                /// <summary>
                /// Nicht implementiert
                /// </summary>
                /// <param name="pathAndFileName"></param>
                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Nicht implementiert
                /// </summary>
                /// <param name="messageStream"></param>
                public void Add(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Mitprotokollieren welche Ids angefragt wurden und den dazugehörige Wert zurückgeben
                /// </summary>
                /// <param name="msgId"></param>
                public string Get(string msgId)
                {
                    // Records every key requested so the test can check that the "-Identifier"
                    // suffix was used.
                    Test_QueriedMessageIds.Add(msgId);

                    return this.Test_Message;
                }

                /// <summary>
                /// Nicht implementiert
                /// </summary>
                /// <param name="sourceString"></param>
                /// <param name="insertList"></param>
                public string InsertParameterToString(string sourceString, List<string> insertList)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Nicht implementiert
                /// </summary>
                /// <param name="messageStream"></param>
                public void AddCSV(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }


                /// <summary>
                /// Nicht implementiert
                /// </summary>
                public string CountryCode
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Nicht implementiert
                /// </summary>
                public Dictionary<string, string> LanguageNames
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Dieses Feld mitprotokollieren welche Ids angefragt wurden
                /// </summary>
                public List<string> Test_QueriedMessageIds = new List<string>();

                /// <summary>
                /// Dieser Wert wird von der Get-Methode zurückgegeben
                /// </summary>
                public string Test_Message = "";


            }
        }
        #endregion
    }
}
