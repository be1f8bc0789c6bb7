using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using System.Text.RegularExpressions;
using NUnit.Framework;
using System.Reflection;
using System.IO;


namespace Cyvofen.Fmsc.BaseObjects
{
   /// <summary>
   /// BaseText *****
   /// -	Aufgabe:  aktiv: liest die Text-Eigenschaften und die zugehörige Position aus dem Dataset
   ///                  passiv: die Klasse enthält keine Position
   /// -	Klasse verwendet die Hilfsklasse: BasePosition
   /// -	Klasse bietet keine Events
   /// </summary>
   public class BaseText : iBaseText, IBaseIdObject
   {
      /// <summary>
      /// Owning object, passed in by the caller and returned unchanged by Owner; the constructor
      /// rejects null.
      /// </summary>
      IBaseIdObject _Owner;
      /// <summary>
      /// Row in the TEXT table. Every property getter reads it live, so later edits to the row show
      /// through the properties.
      /// </summary>
      DataRow _TextRow;
      /// <summary>
      /// Stays null for passive texts. For active texts it is the BasePosition built from the
      /// single matching POSITION row.
      /// </summary>
      iBasePosition _Position;

      /// <summary>
      /// Fehlertext-Ressource
      /// </summary>
      private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

      /// <summary>
      /// ErrorConfig
      /// </summary>
      ErrorConfig _EC = new ErrorConfig(
            errStream,
            "CallaTia",
            92);

      /// <summary>
      /// Konstruktor der Klasse BaseText
      /// </summary>
      /// <param name="owner"></param>
      /// <param name="textRow"></param>
      public BaseText(
            IBaseIdObject owner,
            DataRow textRow)
      {
         // ---------- Parameterchecks ----------
         if (owner == null)
            throw new FE_ErrorException(new Error(_EC, 2, 1));
         // Must come before the table-name check, because that check dereferences textRow.Table.
         if (textRow == null)
            throw new FE_ErrorException(new Error(_EC, 3, 1));
         // The table name comparison is exact and case-sensitive: a row from "Text" or "POSITION"
         // is rejected with error 4.
         if (textRow.Table.TableName != "TEXT")
            throw new FE_ErrorException(new Error(_EC, 4, 1));
         // Fields are assigned only after all three parameter checks pass, so a failed check
         // leaves nothing half set.
         _Owner = owner;
         _TextRow = textRow;

         // ---------- Dataset Validierung der ID ----------
         // Check, ob Spalte ID vorhanden ist (FEHLER ID_01)
         if (_TextRow.Table.Columns.Contains("ID"))
         {
            // Check, ob Content der Spalte ID vom Typ string ist (FEHLER ID_02)
            if (_TextRow["ID"] is string)
            {
               // Check, ob Content der Spalte ID nicht null und nicht empty ist (FEHLER ID_03)
               string strID = (string)_TextRow["ID"];
               // The "is string" test above already rules out DBNull, so in practice only the
               // empty string reaches error 16 here.
               if (strID == null || strID == string.Empty)
                  throw new FE_ErrorException(new Error(_EC, 16, 1, new List<string> { "TEXT", "ID" }));
               else
               {
                  // Check, ob Content dem Cyvofen-Id-Pattern hinsichtlich:
                  // (ein Start "Cyvofen_Id_" ... und darauf zwingend mind. ein Zk)
                  Regex regexIdPattern = new Regex(@"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");
                  // The ID must start with "Cyvofen_Id_" and end in a letter or digit; between
                  // them only letters, digits and - . _ + are allowed. "Cyvofen_Id_TestId" passes.
                  // "Cyvofen_Id_" fails because a final letter or digit is required, and
                  // "Cyvofen_Id_a-" fails because it ends in "-".
                  if (!regexIdPattern.IsMatch(strID))
                     throw new FE_ErrorException(new Error(_EC, 17, 1, new List<string> { "TEXT", "ID" }));
               }
            }
            else throw new FE_ErrorException(new Error(_EC, 15, 1, new List<string> { "TEXT", "ID", "string" }));
         }
         else throw new FE_ErrorException(new Error(_EC, 14, 1, new List<string> { "TEXT", "ID" }));


         // ---------- Dataset Validierung der ACTIVE Eigenschaft ----------
         // Check, ob Spalte ACTIVE vorhanden ist (FEHLER ACT_01)
         bool activeFlag;
         // activeFlag is only assigned by the TryParse below; every other path throws, so it is
         // definitely set when the active/passive split is reached. bool.TryParse accepts only
         // "true" or "false", in any case, with surrounding whitespace allowed.
         if (_TextRow.Table.Columns.Contains("ACTIVE"))
         {
            // Check, ob Content der Spalte ACTIVE vom Typ string ist (FEHLER ACT_02)
            if (_TextRow["ACTIVE"] is string)
            {
               // Check, ob Content der Spalte ACTIVE in bool konvertierbar ist (FEHLER ACT_03)
               if (!bool.TryParse((string)_TextRow["ACTIVE"], out activeFlag))
                  throw new FE_ErrorException(new Error(_EC,
                     7, 1, 
                     new List<string>(){"TEXT", "ACTIVE", "string", "bool"}));
            }
            else throw new FE_ErrorException(new Error(_EC,
               6, 1, 
               new List<string>(){"TEXT", "ACTIVE", "string"}));
         }
         else throw new FE_ErrorException(new Error(_EC, 
            5,
            1, 
            new List<string>(){"TEXT", "ACTIVE"}));


         // ---------- Dataset Validierung der READONLY Eigenschaft ----------
         // Check, ob Spalte READ_ONLY vorhanden ist (FEHLER ROF_01)
         if (_TextRow.Table.Columns.Contains("READ_ONLY"))
         {
            // Check, ob Content der Spalte READ_ONLY vom Typ string ist (FEHLER ROF_02)
            if (_TextRow["READ_ONLY"] is string)
            {
               // Check, ob Content der Spalte READ_ONLY in bool konvertierbar ist (FEHLER ROF_03)
               bool readOnlyFlag;
               // The parsed value is only used for validation and then dropped; the ReadOnly
               // getter parses the stored string again on each read.
               if (!bool.TryParse((string)_TextRow["READ_ONLY"], out readOnlyFlag))
                  throw new FE_ErrorException(new Error(_EC, 
                     23, 
                     1, 
                     new List<string>(){"TEXT", "READ_ONLY", "string", "bool"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               22, 
               1, 
               new List<string>(){"TEXT", "READ_ONLY", "string"}));
         }
         else throw new FE_ErrorException(new Error(_EC, 
            21, 
            1, 
            new List<string>(){"TEXT", "READ_ONLY"}));


         // ---------- Dataset Validierung der SHOW_TRIGGER Eigenschaft ----------
         // Check, ob Spalte SHOW_TRIGGER vorhanden ist (FEHLER STR_01)
         if (_TextRow.Table.Columns.Contains("SHOW_TRIGGER"))
         {
            // Check, ob der Content der Spalte SHOW_TRIGGER ein string ist (FEHLER STR_02)
            if (!(_TextRow["SHOW_TRIGGER"] is string))
               throw new FE_ErrorException(new Error(_EC, 
                  25, 
                  1, 
                  new List<string>(){"TEXT", "SHOW_TRIGGER", "string"}));
         }
         else throw new FE_ErrorException(new Error(_EC, 
            24, 
            1, 
            new List<string>(){"TEXT", "SHOW_TRIGGER"}));


         // ---------- Dataset Validierung der LAYOUT Eigenschaft ----------
         // Check, ob Spalte LAYOUT vorhanden ist (FEHLER LYT_01)
         if (_TextRow.Table.Columns.Contains("LAYOUT"))
         {
            // Check, ob Content der Spalte LAYOUT vom Typ String ist (FEHLER LYT_02)
            if (_TextRow["LAYOUT"] is string)
            {
               // Check, ob Content der Spalte LAYOUT nicht null und nicht empty ist (FEHLER LYT_03)
               string strLR = (string)_TextRow["LAYOUT"];
               // LAYOUT must be a non-empty string. Unlike ID, it has no pattern check.
               if (strLR == null || strLR == string.Empty)
                  throw new FE_ErrorException(new Error(_EC, 
                     20, 
                     1, 
                     new List<string>(){"TEXT", "LAYOUT"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               19, 
               1, 
               new List<string>(){"TEXT", "LAYOUT", "string"}));
         }
         else throw new FE_ErrorException(new Error(_EC, 
            18, 
            1, 
            new List<string>(){"TEXT", "LAYOUT"}));


         // ---------- Dataset Validierung der COLOR_ID Eigenschaft ----------
         // Check, ob Spalte COLOR_ID vorhanden ist (FEHLER CLR_01)
         if (_TextRow.Table.Columns.Contains("COLOR_ID"))
         {
            // Check, ob der Content der Spalte COLOR_ID vom Typ string ist (FEHLER CLR_02)
            if (_TextRow["COLOR_ID"] is string)
            {
               // Check, ob der Content der Spalte COLOR_ID nicht null und nicht empty ist (FEHLER CLR_03)
               string strClrId = (string)_TextRow["COLOR_ID"];
               // COLOR_ID must be a non-empty string; any content is accepted beyond that.
               if (strClrId == null || strClrId == string.Empty)
                  throw new FE_ErrorException(new Error(_EC, 
                     34, 
                     1, 
                     new List<string>(){"TEXT", "COLOR_ID"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               33, 
               1, 
               new List<string>(){"TEXT", "COLOR_ID", "string"}));
         }
         else throw new FE_ErrorException(new Error(_EC, 
            32, 
            1, 
            new List<string>(){"TEXT", "COLOR_ID"}));


         // ---------- Dataset Validierung der STYLE_ID Eigenschaft ----------
         // Check, ob Spalte STYLE_ID vorhanden ist (FEHLER STYID_01)
         if (_TextRow.Table.Columns.Contains("STYLE_ID"))
         {
            // Check, ob der Content der Spalte STYLE_ID vom Typ string ist (FEHLER STYLD_02)
            if (_TextRow["STYLE_ID"] is string)
            {
               // Check, ob der Content der Spalte STYLE_ID nicht null und nicht empty ist (FEHLER STYLD_03)
               string strStyId = (string)_TextRow["STYLE_ID"];
               // STYLE_ID must be a non-empty string; any content is accepted beyond that.
               if (strStyId == null || strStyId == string.Empty)
                  throw new FE_ErrorException(new Error(_EC, 
                     40,
                     1, 
                     new List<string>(){"TEXT", "STYLE_ID"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 39, 1, new List<string>() { "TEXT", "STYLE_ID", "string" }));
         }
         else throw new FE_ErrorException(new Error(_EC, 38, 1, new List<string>() { "TEXT", "STYLE_ID" }));



         // ----------
         // ---------- STARTLOGIK aktive Text i Gegensatz zu passiven Text ! ----------
         // ---------- Klasse BaseText agiert aktiv, wenn ACTIVE auf TRUE ---------- 
         // ---------- Klasse BaseText agiert als passiver Text, ACTIVE auf FALSE ---------- 
         // wenn FALSE, passiver (also unbeschriebener) Text
         if (!activeFlag)
         {
            // A passive text overwrites ALIGN, FIX_POSITION and RATIO_ID in the shared row itself,
            // whatever they held before. Afterwards Alignment returns Left, FixPosition returns
            // true and RatioId returns empty. All three columns must exist, because writing to a
            // missing column throws from the DataRow indexer rather than raising an
            // FE_ErrorException.
            _TextRow["ALIGN"] = TextAlignment.Left.ToString(); // vorbelegen
            _TextRow["FIX_POSITION"] = "true"; // vorbelegen
            _TextRow["RATIO_ID"] = string.Empty; // vorbelegen

            // Returning here skips validation of ALIGN, FIX_POSITION, RATIO_ID, TEXT_Id and the
            // POSITION table, so a passive text needs no POSITION table at all.
            _Position = null;
            return;
         }
         //------
         // wenn TRUE, aktiver Text
         if (activeFlag)
         {
            // ---------- Dataset Validierung der ALIGN Eigenschaft ----------
            // Check, ob Spalte ALIGN vorhanden ist (FEHLER ALI_01)
            if (_TextRow.Table.Columns.Contains("ALIGN"))
            {
               // Check, ob Content der Spalte ALIGN vom Typ string ist (FEHLER ALI_02)
               if (_TextRow["ALIGN"] is string)
               {
                  // Check, ob Content der Spalte ALIGN in enum TextAlignment konvertierbar ist (FEHLER ALI_03)
                  TextAlignment aliVal;
                  // The parse ignores case, so "right" and "RIGHT" both yield TextAlignment.Right.
                  // The value is only validated here; the Alignment getter parses it again on each
                  // read.
                  if (!Enum.TryParse<TextAlignment>((string)_TextRow["ALIGN"], true, out aliVal))
                     throw new FE_ErrorException(new Error(_EC, 
                        10, 
                        1, 
                        new List<string>(){"TEXT", "ALIGN", "string", "TextAlignment"}));
               }
               else throw new FE_ErrorException (new Error(_EC, 
                  9, 
                  1, 
                  new List<string>(){"TEXT", "ALIGN", "string"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               8, 
               1, 
               new List<string>(){"TEXT", "ALIGN"}));


            // ---------- Dataset Validierung der FIX_POSITION Eigenschaft ----------
            // Check, ob Spalte FIX_POSITION vorhanden ist (FEHLER FXP_01)
            if (_TextRow.Table.Columns.Contains("FIX_POSITION"))
            {
               // Check, ob Content der Spalte FIX_POSITION vom Typ String ist (FEHLER FXP_02)
               if (_TextRow["FIX_POSITION"] is string)
               {
                  // Check, ob Content der Spalte FIX_POSITION in bool konvertierbar ist (FEHLER FXP_03)
                  bool fixposFlag;
                  // As with READ_ONLY, the parsed flag is discarded; FixPosition re-parses the
                  // stored string.
                  if (!bool.TryParse((string)_TextRow["FIX_POSITION"], out fixposFlag))
                     throw new FE_ErrorException(new Error(_EC, 
                        13, 
                        1, 
                        new List<string>(){"TEXT", "FIX_POSITION", "string", "bool"}));
               }
               else throw new FE_ErrorException(new Error(_EC, 
                  12, 
                  1, 
                  new List<string>(){"TEXT", "FIX_POSITION", "string"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               11, 
               1, 
               new List<string>(){"TEXT", "FIX_POSITION"}));


            // ---------- Dataset Validierung der RATIO_ID Eigenschaft ----------
            // Check, ob Spalte RATIO_ID vorhanden ist (FEHLER RTI_01)
            if (_TextRow.Table.Columns.Contains("RATIO_ID"))
            {
               // Check, ob Content der Spalte RATIO_ID vom Typ string ist (FEHLER RTI_02)
               if (_TextRow["RATIO_ID"] is string)
               {
                  // Check, ob Content der Spalte RATIO_ID existiert (FEHLER RTI_03)
                  string strRatioId = (string)_TextRow["RATIO_ID"];
                  // An active text requires a non-empty RATIO_ID, whereas a passive text gets an
                  // empty one written into the row.
                  if (strRatioId == null || strRatioId == string.Empty)
                     throw new FE_ErrorException(new Error(_EC, 
                        37, 
                        1, 
                        new List<string>(){"TEXT", "RATIO_ID"}));
               }
               else throw new FE_ErrorException(new Error(_EC, 
                  36,
                  1, 
                  new List<string>(){"TEXT", "RATIO_ID", "string"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               35, 
               1, 
               new List<string>(){"TEXT", "RATIO_ID"}));


            // ---------- Dataset Validierung der Positions-Tabelle POSITION ----------
            // Positionszuweisung >> Dataset Zugehörigkeit von TEXT zu POSITION
            // HIER wird der Verweis auf eine Tabelle entity POSITION im DataSet benötigt
            // -------
            // 1.) der zugewiesenen TagPointer innerhalb der TEXT Tabelle gelesen
            // 2.) innerhalb der POSITION Tabelle gesucht nach einem übereinstimmenden TagPointer 
            //      (einem DataRow innerhalb der Tabelle Position, in der der selbe TagPointer eingetragen ist)
            // 3.) Zuweisung der Position, wenn ein passender Eintrag vorhanden ist
            int textId = -1;
            // textId starts at -1 but is either overwritten with the row's int value or the
            // constructor throws, so -1 never reaches the lookup.
            if (_TextRow.Table.Columns.Contains("TEXT_Id"))
            {
               // Check, ob Content der TEXT_Id vom Typ int ist (FEHLER TTI_02)
               if (_TextRow["TEXT_Id"] is int)
               {
                  // TEXT_Id must be boxed as int. A column of another numeric type, such as float,
                  // or a DBNull value fails the "is int" test and raises error 27.
                  textId = (int)_TextRow["TEXT_Id"];
               }
               else throw new FE_ErrorException(new Error(_EC, 
                  27, 
                  1, 
                  new List<string>(){"TEXT", "TEXT_Id", "int"}));
            }
            else throw new FE_ErrorException(new Error(_EC, 
               26, 
               1, 
               new List<string>(){"TEXT", "TEXT_Id"}));

            // Check, ob Tabelle POSITION im Dataset vorhanden ist (FEHLER TPS_01)
            if (_TextRow.Table.DataSet.Tables.Contains("POSITION"))
            {
               // The TEXT_Id column must exist here before IsPositionEntryUnique is called with
               // that column name.
               DataTable position = _TextRow.Table.DataSet.Tables["POSITION"];
               // Check, ob Spalte TEXT_Id in der Positions-Tabelle vorhanden ist (FEHLER TPS_02)
               if (position.Columns.Contains("TEXT_Id"))
               {
                  // Check, ob der Tablezeilenpointer eindeutig ist (FEHLER TPS_03)
                  if (BasePosition.IsPositionEntryUnique(position, "TEXT_Id", textId))
                  {
                     // Runs only after the uniqueness check has passed, so at most one row can
                     // match. Rows whose TEXT_Id is DBNull or not an int are skipped rather than
                     // failing.
                     for (int i = 0;
                        i < _TextRow.Table.DataSet.Tables["POSITION"].Rows.Count;
                        i++)
                     {
                        if (_TextRow.Table.DataSet.Tables["POSITION"].Rows[i]["TEXT_Id"] is int)
                        {
                           if ((int)_TextRow.Table.DataSet.Tables["POSITION"].Rows[i]["TEXT_Id"] == textId)
                           {
                              // The position receives this text as its owner, and that owner is
                              // what Find relies on when it searches below this text.
                              _Position = new BasePosition(this, _TextRow.Table.DataSet.Tables["POSITION"].Rows[i]);
                              // Stops at the first match. Since uniqueness was already checked,
                              // there is no second match to miss.
                              break;
                           }
                        }
                     }
                     // Check (nachdem ich in der Loop nichts gefunden habe)
                     if (_Position == null)
                        throw new FE_ErrorException(new Error(_EC, 31, 1, new List<string>() { "POSITION", "TEXT_Id" }));
                  }
                  else throw new FE_ErrorException(new Error(_EC, 30, 1, new List<string>() { "POSITION", "TEXT_Id" }));
               }
               else throw new FE_ErrorException(new Error(_EC, 29, 1, new List<string>() { "POSITION", "TEXT_Id" }));
            }
            else throw new FE_ErrorException(new Error(_EC, 28, 1, new List<string>() { "POSITION" }));
         } // Ende der Unterscheidung aktiver Text / passiver Text
      }
      /// <summary>
      /// Methode Find
      /// </summary>
      /// <param name="id"></param>
      /// <returns></returns>
      public IBaseIdObject Find(string id)
      {
         // Stays null when neither this text nor its position matches the requested id.
         IBaseIdObject returnBIO = null;

         // A null id does not equal Id, and the following StartsWith(Id) call on it then throws.
         if (Id == id)
            returnBIO = this;
         else
            if (id.StartsWith(Id) && _Position != null)
            {
               // The position is searched only when the requested id begins with this text's id.
               // For example, with text id "Cyvofen_Id_TestId-testBaseText", the id
               // "Cyvofen_Id_TestId-testBaseText-testsubPosition" is searched, while
               // "Cyvofen_Id_Test2-..." is not, even if a position carries it. A passive text has
               // no position and therefore only ever matches itself.
               if (_Position.Id == id)
                  returnBIO = _Position;
               else
                  returnBIO = _Position.Find(id);
            }
         // Returns this, the position, whatever the position's own Find returns, or null.
         return returnBIO;
      }
      /// <summary>
      /// Die Owner-Property liefert das Objekt zurück, das den Text "besitzt"
      /// </summary>
      public IBaseIdObject Owner
      {
         // Returns exactly the reference passed to the constructor, never a copy or a wrapper.
         get { return _Owner; }
      }
      /// <summary>
      /// Property Alignment
      /// </summary>
      public TextAlignment Alignment
      {
         get
         {
            // The value is parsed case-insensitively on every read. For passive texts it is always
            // "Left", written by the constructor. If the row is changed to an invalid value after
            // construction, Enum.Parse throws here.
            return (TextAlignment)(Enum.Parse(typeof(TextAlignment),
                        (string)_TextRow["ALIGN"],
                        true));
         }
      }
      /// <summary>
      /// Property FixPosition
      /// </summary>
      public bool FixPosition
      {
         get
         {
            // This reads the row on each call, so a change to FIX_POSITION after construction is
            // visible; the unit tests rely on that. A non-bool string makes bool.Parse throw.
            return bool.Parse((string)_TextRow["FIX_POSITION"]);
         }
      }
      /// <summary>
      /// Property Id
      /// </summary>
      public string Id
      {
         get
         {
            // Returns the ID string as currently stored in the row. Because it is read live, it is
            // also the key that Find and Text use.
            return Convert.ToString(_TextRow["ID"]);
         }
      }
      /// <summary>
      /// Property IsActive
      /// </summary>
      public bool IsActive
      {
         get
         {
            // Parsed live, so it can differ from the flag the constructor branched on if ACTIVE is
            // edited afterwards.
            return bool.Parse((string)_TextRow["ACTIVE"]);
         }
      }
      /// <summary>
      /// Layout
      /// </summary>
      public string Layout
      {
         get
         {
            // Read live, with no re-validation after construction.
            return Convert.ToString(_TextRow["LAYOUT"]);
         }
      }
      /// <summary>
      /// Position
      /// behält die Kapselung der Klasse BasePosition bei
      /// </summary>
      public iBasePosition Position
      {
         // Null for passive texts, so callers must check it before using it.
         get { return _Position; }
      }
      /// <summary>
      /// Property ReadOnly
      /// </summary>
      public bool ReadOnly
      {
         get
         {
            // Parsed live from the row; a value changed to a non-bool string throws from
            // bool.Parse.
            return bool.Parse((string)_TextRow["READ_ONLY"]);
         }
      }
      /// <summary>
      /// Property ShowTigger
      /// </summary>
      public string ShowTrigger
      {
         get
         {
            // An empty trigger is allowed, since the constructor only requires a string.
            return Convert.ToString(_TextRow["SHOW_TRIGGER"]);
         }
      }
      /// <summary>
      /// Property Text
      /// mit Hilfe des globalen Providers kann von extern der Text überladen werden
      /// </summary>
      public string Text
      {
         get
         {
            // The provider is resolved at call time, so replacing Messages.Global changes the
            // result of later reads. Each read queries the provider exactly once.
            string str = Messages.Global.Get(Id);
            // A missing or empty message is an error (code 1, 9) rather than an empty text.
            if (str == null || str == string.Empty)
               throw new FE_ErrorException(new Error(_EC,
                  1,
                  9));
            return str;
         }
      }
      /// <summary>
      /// Property ColorId
      /// </summary>
      public string ColorId
      {
         get
         {
            // Read live from the row.
            return Convert.ToString(_TextRow["COLOR_ID"]);
         }
      }
      /// <summary>
      /// Property RatioId
      /// </summary>
      public string RatioId
      {
         get
         {
            // Empty for passive texts; non-empty for active ones at construction time.
            return Convert.ToString(_TextRow["RATIO_ID"]);
         }
      }
      /// <summary>
      /// Property StyleId
      /// </summary>
      public string StyleId
      {
         get
         {
            // Read live from the row.
            return Convert.ToString(_TextRow["STYLE_ID"]);
         }
      }

      /// <summary>
      /// Nunit-Test Class: BaseTextTest
      /// </summary>
      [TestFixture]
      private class BaseTextTest
      {
         // Hilfsklasse, die einen rudimentären BaseText im TestDataSet einträgt, der für die Tests benötigt wird.
         private DataSet generateTestDataSet()
         {
            // Minimal data set for which an active BaseText can be built: one TEXT row and one
            // POSITION row, both with TEXT_Id 0.
            DataSet ret = new DataSet();

            DataTable table = new DataTable("TEXT");
            table.Columns.Add("TEXT_Id",     typeof(int));
            table.Columns.Add("ACTIVE",      typeof(string));
            table.Columns.Add("ALIGN",       typeof(string));
            table.Columns.Add("COLOR_ID",    typeof(string));
            table.Columns.Add("FIX_POSITION",typeof(string));
            table.Columns.Add("ID",          typeof(string));
            table.Columns.Add("LAYOUT",      typeof(string));
            table.Columns.Add("RATIO_ID",    typeof(string));
            table.Columns.Add("READ_ONLY",   typeof(string));
            table.Columns.Add("SHOW_TRIGGER",typeof(string));
            table.Columns.Add("STYLE_ID",    typeof(string));
            // Values in column order: TEXT_Id, ACTIVE, ALIGN, COLOR_ID, FIX_POSITION, ID, LAYOUT,
            // RATIO_ID, READ_ONLY, SHOW_TRIGGER, STYLE_ID.
            table.Rows.Add(0, "true", "left", "TestColorId", "true", "Cyvofen_Id_TestId", "TestLayout", 
                           "TestRatioId", "true", "ShowTriggerString", "TestStyleId");
            ret.Tables.Add(table);

            table = new DataTable("POSITION");
            table.Columns.Add("X",typeof(string));
            table.Columns.Add("Y",typeof(string));
            table.Columns.Add("ID",typeof(string));
            table.Columns.Add("TEXT_Id",typeof(int));
            // TEXT_Id 0 matches the text row, so the lookup finds exactly one position.
            table.Rows.Add("0","0","Cyvofen_Id_Position",0);
            ret.Tables.Add(table);

            return ret;
         }

         // Hilfsklasse zum veränderns der Layout-Properties: TARGET
         private void setLayoutProperty(DataSet dset, string propertyname, string newTarget)
         {
            // Requires a LAYOUTPROPERTY table with NAME and TARGET columns, which
            // generateTestDataSet does not create. Every row whose NAME matches is changed.
            foreach (DataRow dprop in dset.Tables["LAYOUTPROPERTY"].Rows)
            {
               if ((string)dprop["NAME"] == propertyname)
                  dprop["TARGET"] = newTarget;
            }
         }


         [Test]
         public void Test_BaseText_Constructor()
         {
            // create Base-Object
            BasePortStub bpStub = new BasePortStub();
            // create ref to DataSet
            DataSet dset = generateTestDataSet();
            // create ref to Text-Row
            DataRow tptRow = dset.Tables["TEXT"].Rows[0];

            // check Exception for null pointer: owner
            try
            {
               // The owner is checked first, so error 2 is raised before the row is ever
               // inspected.
               new BaseText(null, tptRow);
               Assert.Fail("Exception: ungültige null-Übergabe");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // check Exception for null pointer: textRow
            try
            {
               new BaseText(bpStub, null);
               Assert.Fail("Exception: ungültige null-Übergabe");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // durch falsche Tabelle in neuer DataRow ausgelöste Exception prüfen
            try
            {
               // A POSITION row fails the table-name check before any column is examined.
               new BaseText(bpStub, dset.Tables["POSITION"].Rows[0]);
               Assert.Fail("Exception: Übergabe einer DataRow einer falschen Tabelle");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }


            // Fehlfunktion Dataset
            // ------
            // check Exception für fehlende Column TAGPOINTER in Row
            try
            {
               // All earlier column checks still pass, so construction reaches the TEXT_Id check
               // for active texts.
               dset.Tables["TEXT"].Columns.Remove("TEXT_Id");
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-TEXT_Id (TagPointer) > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }


            dset = generateTestDataSet();
            // check Exception für falscher Datatype in TagPointer
            try
            {
               dset.Tables["TEXT"].Columns.Remove("TEXT_Id");
               // A newly added column gives the existing row a DBNull value, which fails the "is
               // int" test.
               dset.Tables["TEXT"].Columns.Add("TEXT_Id",typeof(float));
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-TEXT_Id (TagPointer) > nicht vom Typ-int");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
         }


         [Test]
         public void Test_ActiveFlag()
         {
            // TestArray mit gültigen bool-Ausdrücken (als string)
            Dictionary<string,bool> activeFlagArray = new Dictionary<string, bool>();
            activeFlagArray.Add("true",true); activeFlagArray.Add("True",true); activeFlagArray.Add("TRUE",true);
            activeFlagArray.Add("ja",true); activeFlagArray.Add("Ja",true); activeFlagArray.Add("JA",true);
            activeFlagArray.Add("J",true);  activeFlagArray.Add("Y",true); activeFlagArray.Add("yes",true);
            activeFlagArray.Add("Yes",true); activeFlagArray.Add("YES",true);
            activeFlagArray.Add("false",false); activeFlagArray.Add("False",false); activeFlagArray.Add("FALSE",false);
            activeFlagArray.Add("nein",false); activeFlagArray.Add("Nein",false); activeFlagArray.Add("NEIN",false);
            activeFlagArray.Add("N",false);  activeFlagArray.Add("no",false); activeFlagArray.Add("No",false);
            activeFlagArray.Add("NO",false);

            BasePortStub bpStub = new BasePortStub();
            DataSet dset = generateTestDataSet();

            // ------ FEHLER ACT_01 + ACT_02 + ACT_03 + TEST ACT_04
            // Fehlerausgabe, wenn Spalte ACTIVE nicht existiert (FEHLER ACT_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ACTIVE");
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ACTIVE > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn ACTIVE nicht vom Typ string ist (FEHLER ACT_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ACTIVE");
               // The re-added int column leaves DBNull in the row, so the "is string" test fails,
               // not the parse.
               dset.Tables["TEXT"].Columns.Add("ACTIVE",typeof(int));
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ACTIVE > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte ACTIVE nicht in bool konvertierbar ist (FEHLER ACT_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["ACTIVE"] = "ungültig";
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ACTIVE > liefert keinen Bool-Wert");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob der "ausgewertete Wert" für ACTIVE: dem dem erwarteten Ergebnis entspricht
            BaseText txt;
            foreach (KeyValuePair<string,bool> pair in activeFlagArray) 
            {
               // The bool value is stored into a string column and converted to "True" or "False".
               // As a result, only those two forms reach the parser, whatever the key reads.
               dset.Tables["TEXT"].Rows[0]["ACTIVE"] = pair.Value;
               txt = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(pair.Value,txt.IsActive);
            }
         }


         [Test]
         public void Test_Align()
         {
            // TestArray mit gültigen TextAligns
            Dictionary<string,TextAlignment> textAlignArray = new Dictionary<string,TextAlignment>();
            textAlignArray.Add("left",TextAlignment.Left); textAlignArray.Add("Left",TextAlignment.Left);
            textAlignArray.Add("LEFT",TextAlignment.Left); textAlignArray.Add("l",TextAlignment.Left);
            textAlignArray.Add("links",TextAlignment.Left); textAlignArray.Add("Links",TextAlignment.Left);
            textAlignArray.Add("LINKS",TextAlignment.Left); textAlignArray.Add("L",TextAlignment.Left);
            textAlignArray.Add("right",TextAlignment.Right); textAlignArray.Add("Right",TextAlignment.Right);
            textAlignArray.Add("RIGHT",TextAlignment.Right); textAlignArray.Add("r",TextAlignment.Right);
            textAlignArray.Add("rechts",TextAlignment.Right); textAlignArray.Add("Rechts",TextAlignment.Right);
            textAlignArray.Add("RECHTS",TextAlignment.Right); textAlignArray.Add("R",TextAlignment.Right);

            MessagesStub mgStub = new MessagesStub(string.Empty);

            BasePortStub bpStub = new BasePortStub();
            DataSet dset = generateTestDataSet();

            // ------ FEHLER ALI_01 + ALI_02 + ALI_03 + TEST ALI_04
            // Fehlerausgabe, wenn Spalte ALIGN nicht existiert (FEHLER ALI_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ALIGN");
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ALIGN > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn ALIGN nicht vom Typ string ist (FEHLER ALI_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ALIGN");
               dset.Tables["TEXT"].Columns.Add("ALIGN",typeof(int));
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ALIGN > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte ALIGN nicht in TextAlignment konvertierbar ist (FEHLER ALI_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["ALIGN"] = "ungültig";
               new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ALIGN > liefert keinen enum-BaseTextAlign-Ausdruck");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob der "ausgewertete Wert" für ALIGN: dem dem erwarteten Ergebnis entspricht
            dset = generateTestDataSet();
            BaseText txt;
            foreach (KeyValuePair<string,TextAlignment> pair in textAlignArray) 
            {
               // The enum value is stored as its name, "Left" or "Right", so the keys themselves
               // are never parsed.
               dset.Tables["TEXT"].Rows[0]["ALIGN"] = pair.Value;
               txt = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(pair.Value,txt.Alignment);
            }
         }


         [Test]
         public void Test_ColorId()
         {
            // Test-Array mit gültigen ColorIds
            List<string> cIdArray = new List<string>();
            cIdArray.Add("qwertzxyz"); cIdArray.Add("thmuknegc"); cIdArray.Add("ayws17tg93kp");

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();
         
            // ------ FEHLER CLR_01 + CLR_02 + CLR_03 + TEST CLR_04
            // Fehlerausgabe, wenn Spalte COLOR_ID nicht existiert (FEHLER CLR_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("COLOR_ID");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-COLOR_ID > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn COLOR_ID nicht vom Typ string ist (FEHLER CLR_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("COLOR_ID");
               dset.Tables["TEXT"].Columns.Add("COLOR_ID",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-COLOR_ID > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte COLOR_ID nichtig ist (FEHLER CLR_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["COLOR_ID"] = string.Empty;
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-COLOR_ID > liefert empty-String");
            }
            catch (FE_ErrorException e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "ColorId-Eigenschaft" dem erwarteten Wert entspricht (TEST CLR_04)
            dset = generateTestDataSet();
            foreach (string erwartet in cIdArray) 
            {
               dset.Tables["TEXT"].Rows[0]["COLOR_ID"] = erwartet;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(erwartet,testbtx.ColorId,"Die ColorId enstpricht nicht der COLOR_ID im Dataset");
            }
         }


         [Test]
         public void Test_FixPosition()
         {
            // TestArray mit gültigen bool-Ausdrücken
            Dictionary<string,bool> fixPositionFlagArray = new Dictionary<string, bool>();
            fixPositionFlagArray.Add("true",true); fixPositionFlagArray.Add("True",true); fixPositionFlagArray.Add("TRUE",true);
            fixPositionFlagArray.Add("false",false); fixPositionFlagArray.Add("False",false); fixPositionFlagArray.Add("FALSE",false);

            MessagesStub mgStub = new MessagesStub(string.Empty);

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();

            // ------ FEHLER FXP_01 + FXP_02 + FXP_03 + TEST FXP_04
            // Fehlerausgabe, wenn Spalte FIX_POSITION nicht existiert (FEHLER FXP_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("FIX_POSITION");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-FIX_POSITION > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn FIX_POSITION nicht vom Typ string ist (FEHLER FXP_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("FIX_POSITION");
               dset.Tables["TEXT"].Columns.Add("FIX_POSITION",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-FIX_POSITION > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte FIX_POSITION nicht in bool konvertierbar ist (FEHLER FXP_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["FIX_POSITION"] = "ungültig";
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-FIX_POSITION > liefert keinen Bool-Ausdruck");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob der "ausgewertete Wert" für FIX_POSITION dem dem erwarteten Ergebnis entspricht (TEST FXP_04)
            dset = generateTestDataSet();
            // The object is built once and the row is then edited, which checks that FixPosition
            // reads the row live.
            testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
            foreach (KeyValuePair<string,bool> pair in fixPositionFlagArray) 
            {
               dset.Tables["TEXT"].Rows[0]["FIX_POSITION"] = pair.Key;
               Assert.AreEqual(pair.Value,testbtx.FixPosition,"Die Value für FIX_POSITION entspricht nicht dem Wert im DataSet");
            }
         }


         [Test]
         public void Test_Id()
         {
            // Test-Array mit gültigen IDs
            List<string> idArray = new List<string>();
            idArray.Add("Cyvofen_Id_fsakldfjnv");
            idArray.Add("Cyvofen_Id_ggj489hzijnvkm_vguhkvc_ng59t");
            idArray.Add("Cyvofen_Id_01234");

            // Neue Stub erzeugen
            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;

            DataSet dset = generateTestDataSet();
         
            // ------ FEHLER ID_01 + ID_02 + ID_03 + ID_04 + TEST ID_05
            // Fehlerausgabe, wenn Spalte ID nicht existiert (FEHLER ID_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ID");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ID > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn ID nicht vom Typ string ist (FEHLER ID_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("ID");
               dset.Tables["TEXT"].Columns.Add("ID",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ID > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte ID nichtig ist (FEHLER ID_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["ID"] = "";
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ID > liefert empty-String");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn ID nicht auf Cyvofen_Id_xxx_... nicht aufbaut (FEHLER ID_04)
            try
            {
               // The data set is not regenerated, so this overwrites the empty ID left by the
               // previous case.
               dset.Tables["TEXT"].Rows[0]["ID"] = "ungültigeId";
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "Id-Eigenschaft" dem erwarteten Wert entspricht (TEST ID_05)
            dset = generateTestDataSet();
            foreach (string erwarteteId in idArray) 
            {
               dset.Tables["TEXT"].Rows[0]["ID"] = erwarteteId;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(erwarteteId,testbtx.Id,"ID enstpricht nicht der ID im Dataset");
            }
         }


         [Test]
         public void Test_Layout()
         {
            // Test-Array mit gültigen LAYOUT
            List<string> layoutArray = new List<string>();
            layoutArray.Add("qwertzxyz");layoutArray.Add("thmuknegc");layoutArray.Add("ayws17tg93kp");

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();
         
            // ------ FEHLER LYT_01 + LYT_02 + LYT_03 + LYT_04
            // Fehlerausgabe, wenn Spalte LAYOUT nicht existiert (FEHLER LYT_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("LAYOUT");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-LAYOUT > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn LAYOUT nicht vom Typ string ist (FEHLER LYT_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("LAYOUT");
               dset.Tables["TEXT"].Columns.Add("LAYOUT",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-LAYOUT > nicht vom Typ-string");
            }
            catch (FE_ErrorException e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte LAYOUT nichtig ist (FEHLER LYT_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["LAYOUT"] = "";
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-LAYOUT > liefert empty-String");
            }
            catch (FE_ErrorException e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "Layout-Eigenschaft" dem erwarteten Value entspricht (TEST LYT_04)
            dset = generateTestDataSet();
            foreach (string erwartet in layoutArray) 
            {
               dset.Tables["TEXT"].Rows[0]["LAYOUT"] = erwartet;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(erwartet,testbtx.Layout,"LAYOUT-Value enstpricht nicht dem LAYOUT-Value im Dataset");
            }
         }


         [Test]
         public void Test_Position()
         {
            // Basic settings
            BasePortStub bpStub = new BasePortStub();
            DataSet dset  = generateTestDataSet();
            BaseText txt;


            // ----- FEHLER POS_01
            // check Exception für fehlende Tabelle POSITION
            try
            {
               dset.Tables.Remove("POSITION");
               txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-POSITION > nicht vorhanden");
            }
            catch (Exception ex)
            {Assert.IsInstanceOf(typeof(FE_ErrorException),ex,"FE_ErrorException erwartet");}
            // ------
            // check Exception für fehlende Column TEXT_Id
            dset = generateTestDataSet();
            try
            {
               dset.Tables["POSITION"].Columns.Remove("TEXT_Id");
               txt = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-POSITION > Spalte-TEXT_Id (TagPointer) > nicht vorhanden");
            }
            catch(Exception ex)
            {Assert.IsInstanceOf(typeof(FE_ErrorException),ex,"FE_ErrorException erwartet");}
            // ------
            // check Exception für n eindeutige TagPointer in POSITION
            dset = generateTestDataSet();
            try
            {
               // A second row with TEXT_Id 0 makes the entry non-unique, which gives error 30.
               dset.Tables["POSITION"].Rows.Add("1","1","",0);
               txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-POSITION > mehrfach vorhandene Position gefunden");
            }
            catch (Exception ex)
            {Assert.IsInstanceOf(typeof(FE_ErrorException),ex,"FE_ErrorException erwartet");}
            // ------
            // check _Exception beim Finden der Pos-Row

            // Exception, weill kein TextId-Eintrag in POSITION den Anforderungen entspricht
            dset = generateTestDataSet();
            try
            {
               // The only position row now points at TEXT_Id 1, so uniqueness holds but the loop
               // finds nothing, which gives error 31.
               dset.Tables["POSITION"].Rows[0]["TEXT_Id"] = 1;
               txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-POSITION > es konnte keine Position gefunden werden");
            }
            catch (Exception ex)
            {Assert.IsInstanceOf(typeof(FE_ErrorException),ex,"FE_ErrorException erwartet");}

            // Exception, weill keine Rows vorhanden sind
            try
            {
               // Reuses the same data set; with no rows at all, the lookup also ends in error 31.
               dset.Tables["POSITION"].Rows.Clear();
               txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-POSITION > es konnte keine Position gefunden werden");
            }
            catch (Exception ex)
            {Assert.IsInstanceOf(typeof(FE_ErrorException),ex,"FE_ErrorException gefunden");}



            // ----- POS_02: Check, ob X, Y aus DataSet gelesen werden
            dset = generateTestDataSet();
            // X and Y are stored as strings; BasePosition turns them into numbers.
            dset.Tables["POSITION"].Rows[0]["X"] = "65500";
            dset.Tables["POSITION"].Rows[0]["Y"] = "65499";

            txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
            Assert.AreEqual(65500, txt.Position.Value.X,"X Position wurde nicht korrekt aus dem Dataset gelesen");
            Assert.AreEqual(65499, txt.Position.Value.Y, "Y Position wurde nicht korrekt aus dem Dataset gelesen");
            // Negative Werte
            dset.Tables["POSITION"].Rows[0]["X"] = "-1";
            dset.Tables["POSITION"].Rows[0]["Y"] = "-2";

            txt = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
            Assert.AreEqual(-1, txt.Position.Value.X, "X Position wurde nicht korrekt aus dem Dataset gelesen");
            Assert.AreEqual(-2, txt.Position.Value.Y, "Y Position wurde nicht korrekt aus dem Dataset gelesen");
         }


         [Test]
         public void Test_RatioId()
         {
            // Test-Array mit gültigen Ratio-Ids
            List<string> ratIdArray = new List<string>();
            ratIdArray.Add("qwertzxyz"); ratIdArray.Add("thmuknegc"); ratIdArray.Add("ayws17tg93kp");

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();
         
            // ------ FEHLER RTI_01 + RTI_02 + RTI_03 + TEST RTI_04
            // Fehlerausgabe, wenn Spalte RATIO_ID nicht existiert (FEHLER RTI_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("RATIO_ID");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-RATIO_ID > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn RATIO_ID nicht vom Typ string ist (FEHLER RTI_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("RATIO_ID");
               dset.Tables["TEXT"].Columns.Add("RATIO_ID",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-RATIO_ID > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte RATIO_ID nichtig ist (FEHLER RTI_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["RATIO_ID"] = string.Empty;
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-RATIO_ID > liefert empty-String");
            }
            catch (FE_ErrorException e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "RatioId-Eigenschaft" dem erwarteten Wert entspricht (TEST RTI_04)
            dset = generateTestDataSet();
            foreach (string erwartet in ratIdArray) 
            {
               dset.Tables["TEXT"].Rows[0]["RATIO_ID"] = erwartet;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(erwartet,testbtx.RatioId,"Die RatioId enstpricht nicht der RATIO_ID im Dataset");
            }
         }


         [Test]
         public void Test_ReadOnly()
         {
            // TestArray mit gültigen bool-Ausdrücken
            Dictionary<string,bool> readOnlyFlagArray = new Dictionary<string, bool>();
            readOnlyFlagArray.Add("true",true); readOnlyFlagArray.Add("True",true); readOnlyFlagArray.Add("TRUE",true);
            readOnlyFlagArray.Add("false",false); readOnlyFlagArray.Add("False",false); readOnlyFlagArray.Add("FALSE",false);

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();

            // ------ FEHLER ROF_01 + ROF_02 + ROF_03 + TEST ROF_04
            // Fehlerausgabe, wenn Spalte READ_ONLY nicht existiert (FEHLER ROF_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("READ_ONLY");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-READ_ONLY > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn READ_ONLY nicht vom Typ string ist (FEHLER ROF_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("READ_ONLY");
               dset.Tables["TEXT"].Columns.Add("READ_ONLY",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-READ_ONLY > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte READ_ONLY nicht in bool konvertierbar ist (FEHLER ROF_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["READ_ONLY"] = "ungültig";
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-READ_ONLY > liefert keinen Bool-Ausdruck");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob der "ausgewertete Wert" für READ_ONLY: dem dem erwarteten Ergebnis entspricht (TEST ROF_04)
            dset = generateTestDataSet();
            testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
            foreach (KeyValuePair<string,bool> pair in readOnlyFlagArray) 
            {
               dset.Tables["TEXT"].Rows[0]["READ_ONLY"] = pair.Key;
               Assert.AreEqual(pair.Value,testbtx.ReadOnly,"Die Value für ReadOnly entspricht nicht dem Wert im Dataset");
            }
         }


         [Test]
         public void Test_ShowTrigger()
         {
            // Test-Array mit gültigen ShowTriggern
            string[] triggerArray = new string[3];
            triggerArray[0] = "fj98 fc6dnc849z6xn";
            triggerArray[1] = @"dliudzthw87tzewd76tzghjcf87zfjh98d cjs&/%$%j dsjks7(/(";
            // An empty trigger must be accepted.
            triggerArray[2] = "";

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();

            // ------ FEHLER STR_01 + STR_02 + TEST STR_03
            // Fehlerausgabe, wenn Spalte "SHOW_TRIGGER" nicht existiert (FEHLER STR_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("SHOW_TRIGGER");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-SHOW_TRIGGER > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte SHOW_TRIGGER nicht vom Typ string ist (FEHLER STR_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("SHOW_TRIGGER");
               dset.Tables["TEXT"].Columns.Add("SHOW_TRIGGER", typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-SHOW_TRIGGER > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "ShowTriggerValue-Eigenschaft" dem erwarteten Wert entspricht (TEST STR_03)
            dset = generateTestDataSet();
            foreach (string expectedVal in triggerArray)
            {
               dset.Tables["TEXT"].Rows[0]["SHOW_TRIGGER"] = expectedVal;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(expectedVal,testbtx.ShowTrigger,"ShowTrigger enstpricht nicht ShowTrigger im Dataset");
            }
         }


         [Test]
         public void Test_StyleId()
         {
            // Test-Array mit gültigen StyleIds
            List<string> stIdArray = new List<string>();
            stIdArray.Add("qwertzxyz"); stIdArray.Add("thmuknegc"); stIdArray.Add("ayws17tg93kp");

            BasePortStub bpStub = new BasePortStub();
            BaseText testbtx;
            DataSet dset = generateTestDataSet();
         
            // ------ FEHLER STYID_01 + STYLD_02 + STYLD_03 + TEST STYLD_04
            // Fehlerausgabe, wenn Spalte STYLE_ID nicht existiert (FEHLER STYID_01)
            try
            {
               dset.Tables["TEXT"].Columns.Remove("STYLE_ID");
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-STYLE_ID > nicht vorhanden");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn STYLE_ID nicht vom Typ string ist (FEHLER STYLD_02)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Columns.Remove("STYLE_ID");
               dset.Tables["TEXT"].Columns.Add("STYLE_ID",typeof(int));
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception erwartet: Tabelle-TEXT > Spalte-STYLE_ID > nicht vom Typ-string");
            }
            catch (Exception e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Fehlerausgabe, wenn Spalte STYLE_ID nichtig ist (FEHLER STYLD_03)
            dset = generateTestDataSet();
            try
            {
               dset.Tables["TEXT"].Rows[0]["STYLE_ID"] = string.Empty;
               testbtx = new BaseText(bpStub, dset.Tables["TEXT"].Rows[0]);
               Assert.Fail("Exception: Tabelle-TEXT > Spalte-STYLE_ID > liefert empty-String");
            }
            catch (FE_ErrorException e) { Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet"); }
            // ------
            // Check, ob die "StyleId-Eigenschaft" dem erwarteten Wert entspricht (TEST STYLD_04)
            dset = generateTestDataSet();
            foreach (string erwartet in stIdArray) 
            {
               dset.Tables["TEXT"].Rows[0]["STYLE_ID"] = erwartet;
               testbtx = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(erwartet, testbtx.StyleId,"Die StyleId enstpricht nicht der STYLE_ID im Dataset");
            }
         }


         [Test]
         public void Test_Text()
         {
            // Test-Array mit den zu testenden IDs und zu erwartenden Texten
            Dictionary<string,string> idTextPairs = new Dictionary<string,string>();
            idTextPairs.Add("Cyvofen_Id_fsdfksdfsdlfj", "dkfljaifa4kdvn");
            idTextPairs.Add("Cyvofen_Id_34982okjlsnv4kfljgf9849j98hg9h95gwh", ".,-/4tjoi");
            idTextPairs.Add("Cyvofen_Id_0123", "#+");

            // Basisobjekte werden erzeugt
            BasePortStub       bpStub = new BasePortStub();
            DataSet            dset  = generateTestDataSet();
            BaseText           txt ;
            MessagesStub       mgStub;


            // jeden einzelnen Test durchlaufen
            foreach (KeyValuePair<string,string> PairIdText in idTextPairs)
            {
               // Stub erzeugen
               mgStub = new MessagesStub(string.Empty);
               mgStub.Returnmessage = PairIdText.Value; // gekapselter Text zu testender Id wird im Stub vorbelegt
               // Replaces the process-wide provider, and the replacement stays in place for later
               // tests.
               Messages.Global = mgStub; // Stub einsetzen
               dset.Tables["TEXT"].Rows[0]["ID"] = PairIdText.Key;
               txt = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
               Assert.AreEqual(PairIdText.Value,txt.Text,"Es wurde nicht der richtige Text aus dem MessageProvider abgefragt");
               // Assert checks
               Assert.AreEqual(1,mgStub.AbgefragteIds.Count,"Text ID wurde zu oft oder gar nicht am MessageProvider abgefragt");
               Assert.AreEqual(PairIdText.Key,mgStub.AbgefragteIds[0],"Es wurde die falsche ID am MessageProvider abgefragt");
            }
         }


         [Test]
         public void Test_BaseText_DefinedAsPassiveText()
         {
            BasePortStub bpStub = new BasePortStub();
            DataSet dset = generateTestDataSet();
            DataRow tptRow = dset.Tables["TEXT"].Rows[0];

            // einige Werte in Datenset eintragen
            dset.Tables["TEXT"].Rows[0]["ID"] = "Cyvofen_Id_TestId";
            dset.Tables["TEXT"].Rows[0]["ACTIVE"] = "false"; //--> passiv
            dset.Tables["TEXT"].Rows[0]["READ_ONLY"] = "true";
            dset.Tables["TEXT"].Rows[0]["SHOW_TRIGGER"] = string.Empty;
            dset.Tables["TEXT"].Rows[0]["LAYOUT"] = "TestLayout";
            dset.Tables["TEXT"].Rows[0]["COLOR_ID"] = "TestColorId";
            dset.Tables["TEXT"].Rows[0]["STYLE_ID"] = "TestStyleId";
            // The constructor overwrites this with "Left" because the text is passive.
            dset.Tables["TEXT"].Rows[0]["ALIGN"] = "Right";
            dset.Tables["TEXT"].Rows[0]["FIX_POSITION"] = "false";
            dset.Tables["TEXT"].Rows[0]["RATIO_ID"] = "TestRatioId";


            // ------ FOCUS Test a) PassiverText
            BaseText txt = new BaseText(bpStub,tptRow);
            // ------
            // Check, ob Id korrekt ausgelesen wird
            Assert.AreEqual("Cyvofen_Id_TestId", txt.Id,"Property-Id liefert falschen Wert");
            // Check, ob IsActive korrekt ausgelesen wird
            Assert.AreEqual(false,txt.IsActive,"Property-IsActive liefert flaschen Wert");
            // Check, ob ReadOnly korrekt ausgelesen wird
            Assert.AreEqual(true,txt.ReadOnly,"Property-ReadOnly liefert falschen Wert");
            // Check, ob ShowTrigger korrekt ausgelesen wird
            Assert.AreEqual(string.Empty, txt.ShowTrigger,"Property-ShowTrigger liefert falschen Wert");
            // Check, ob Layout korrekt ausgelesen wird
            Assert.AreEqual("TestLayout", txt.Layout,"Property-Layout liefert falschen Wert");
            // Check, ob ColorId korrekt ausgelesen wird
            Assert.AreEqual("TestColorId", txt.ColorId,"Property-ColorId liefert falschen Wert");
            // Check, ob StyleId korrekt ausgelesen wird
            Assert.AreEqual("TestStyleId", txt.StyleId,"Property-StyleId liefert falschen Wert");
            // Check, ob Alignment korrekt ausgelesen wird
            Assert.AreEqual(TextAlignment.Left, txt.Alignment,"Property-Alignment liefert falschen Wert");
            // Check, ob FixPosiion korrekt ausgelesen wird
            Assert.AreEqual(true, txt.FixPosition,"Property-FixPosition liefert falschen Wert");
            // Check, ob RatioId korrekt ausgelesen wird
            Assert.AreEqual(string.Empty,txt.RatioId,"Property-RatioId liefert falschen Wert");
            // Check, ob Position korrekt ausgelesen wird
            Assert.IsNull(txt.Position,"Property-Position liefert keinen null-Pointer");
         }


         [Test]
         public void Test_BaseText_DefinedAsActiveText()
         {
            BasePortStub bpStub = new BasePortStub();
            DataSet dset = generateTestDataSet();

            // einige Werte in Datenset eintragen
            dset.Tables["TEXT"].Rows[0]["ID"] = "Cyvofen_Id_TestId";
            dset.Tables["TEXT"].Rows[0]["ACTIVE"] = "true";
            dset.Tables["TEXT"].Rows[0]["READ_ONLY"] = "false";
            dset.Tables["TEXT"].Rows[0]["SHOW_TRIGGER"] = "ShowTriggerString";
            dset.Tables["TEXT"].Rows[0]["LAYOUT"] = "TestLayout";
            dset.Tables["TEXT"].Rows[0]["COLOR_ID"] = "TestColor_Id";
            dset.Tables["TEXT"].Rows[0]["STYLE_ID"] = "TestStyleId";
            dset.Tables["TEXT"].Rows[0]["ALIGN"] = "Right";
            dset.Tables["TEXT"].Rows[0]["FIX_POSITION"] = "true";
            dset.Tables["TEXT"].Rows[0]["RATIO_ID"] = "TestRatioId";


            // ------ FOCUS Test b) AktiverText 
            BaseText txt = new BaseText(bpStub,dset.Tables["TEXT"].Rows[0]);
            // ------
            // Check, ob Id korrekt ausgelesen wird
            Assert.AreEqual("Cyvofen_Id_TestId", txt.Id,"Property-Id liefert falschen Wert");
            // Check, ob IsActive korrekt ausgelesen wird
            Assert.AreEqual(true,txt.IsActive,"Property-IsActive liefert flaschen Wert");
            // Check, ob ReadOnly korrekt ausgelesen wird
            Assert.AreEqual(false,txt.ReadOnly,"Property-ReadOnly liefert falschen Wert");
            // Check, ob ShowTrigger korrekt ausgelesen wird
            Assert.AreEqual("ShowTriggerString", txt.ShowTrigger,"Property-ShowTrigger liefert falschen Wert");
            // Check, ob Layout korrekt ausgelesen wird
            Assert.AreEqual("TestLayout", txt.Layout,"Property-Layout liefert falschen Wert");
            // Check, ob ColorId korrekt ausgelesen wird
            Assert.AreEqual("TestColor_Id", txt.ColorId,"Property-ColorId liefert falschen Wert");
            // Check, ob StyleId korrekt ausgelesen wird
            Assert.AreEqual("TestStyleId", txt.StyleId,"Property-StyleId liefert falschen Wert");
            // Check, ob Alignment korrekt ausgelesen wird
            Assert.AreEqual(TextAlignment.Right, txt.Alignment,"Property-Alignment liefert falschen Wert");
            // Check, ob FixPosition korrekt ausgelesen wird
            Assert.AreEqual(true, txt.FixPosition,"Property-FixPosition liefert falschen Wert");
            // Check, ob RatioId korrekt ausgelesen wird
            Assert.AreEqual("TestRatioId",txt.RatioId,"Property-RatioId liefert falschen Wert");
         }


         [Test]
         public void Test_Owner()
         {
            BasePortStub bpStub = new BasePortStub();
            DataSet dset = generateTestDataSet();
            BaseText txt = new BaseText (bpStub, dset.Tables["TEXT"].Rows[0]);

            // Test Owner
            Assert.AreSame(bpStub, txt.Owner, "BaseText meldet falschen Owner");
         }


         [Test]
         public void Test_Find()
         {
            BasePortStub testBP = new BasePortStub();
            DataSet dset = generateTestDataSet();
            BaseText txt;

            // The position id begins with the text id, so Find searches the position.
            string idTxt = "Cyvofen_Id_TestId-testBaseText";
            string idPos = "Cyvofen_Id_TestId-testBaseText-testsubPosition";
            string idOther = "Cyvofen_Id_Test-keinObjekt-nochweniger";
            string idSame = "Cyvofen_Id_Test2-keinObjekt-nochweniger";

            // install Test 1
            dset.Tables["TEXT"].Rows[0]["ID"] = idTxt;
            dset.Tables["POSITION"].Rows[0]["ID"] = idPos;
            txt = new BaseText(testBP, dset.Tables["TEXT"].Rows[0]);

            Assert.AreSame(txt,txt.Find(idTxt), "find gibt trotz gleicher Id keinen verweis auf sich selbst zurück");
            Assert.AreSame(txt.Position,txt.Find(idPos), "Find gibt nicht das gesuchte Unterelement zurück");
            Assert.IsNull(txt.Find(idOther), "Find gibt trotz unpassender Id nicht null zurück");


            // install Test 2 - Positionselement enthält eine falsche ID
            dset.Tables["TEXT"].Rows[0]["ID"] = idTxt;
            // idSame does not start with idTxt, so Find never consults the position and returns
            // null.
            dset.Tables["POSITION"].Rows[0]["ID"] = idSame;
            txt = new BaseText(testBP, dset.Tables["TEXT"].Rows[0]);
            Assert.IsNull(txt.Find(idSame), "Find gibt trotz unpassender haupt Id nicht null zurück");
         }

         /// <summary>
         /// Stub für den Owner eines BaseText
         /// </summary>
         private class BasePortStub : BasePortStubTemplate
         {
            public BasePortStub()
            {
            }
         }
      }
   }
}
