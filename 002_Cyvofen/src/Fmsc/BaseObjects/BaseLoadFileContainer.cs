using System;
using System.Data;
using System.IO;
using System.Reflection;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Implementiert einen Verbundcontainer, der auf Basis einer DataFiles.xml alle Files des iFileContainers 
    /// zu einem dataSet zusammenfügt. iFileContainer kann ein Verzeichnis, eine Datei oder ein Datenstrom sein.
    /// Wird zu Testzwecken der Ctor ohne iFileContainer aufgerufen, so wird das DataSet leer aufgebaut.
    /// Die Basisobjekt können damit wohldefinierte Testobjekte erzeugt werden.
    /// </summary>
    public abstract class BaseLoadFileContainer
    {
        /// <summary>
        /// Gleichbleibender Dateinamen, in dem alle Daten aufgelistet werden, die für 
        /// diesen Verbundcontainer zusammen geladen werden sollen.
        /// </summary>
        private const string DATA_FILE_NAME = ("DataFiles.xml");

        /// <summary>
        /// pDataSet wird von den Unterklassen verwendet. pDataSet ist schreibgeschltzt.
        /// Wird zu Testzwecken der Ctor ohne iFileContainer aufgerufen, so wird das DataSet leer aufgebaut.
        /// Die Basisobjekt können damit wohldefinierte Testobjekte erzeugt werden.
        /// </summary>
        protected readonly DataSet _pDataSet;

        /// <summary>
        /// Der iFileContainer kann ein Verzeichnis, eine Datei oder ein Datenstrom sein.
        /// </summary>
        protected iFileContainer _pFileContainer;

        /// <summary>
        /// vorbereitetes Fehler-Objekt mit Filestream, ClassId (hierachynummer des Programmes)
        /// und des Fehlernumerierungskonzeptes
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 167);

        /// <summary>
        /// Datenstrom mit den Fehlertexten aus den eingebetteten Ressourcen
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region Konstruktoren

        /// <summary>
        /// Wird von den Unterklassen verwendet, für Testzwecke kann auch der Ctor ohne iFileContainer aufgerufen werden
        /// Das DataSet wird dann leer aufgebaut und die Basisobjekt können damit wohldefinierte Testobjekte erzeugen.
        /// </summary>
        protected BaseLoadFileContainer()
        {

        }

        /// <summary>
        /// Wird von den Unterklassen verwendet.
        /// Aus dem iFileContainer wird der Datenstrom der DataFiles.xml Datei gelesen (ist die Datei nicht im Container
        /// vorhanden, wird eine FileNotFoundException geworfen). Es werden die referenzierenden Dateinamen gelesen.
        /// Alle verfügbaren Dateien werden nun zu einem wohldefinierten DataSet zusammengefügt.
        /// </summary>
        #region protected BaseLoadFileContainer(iFileContainer fileContainer)
        protected BaseLoadFileContainer(iFileContainer fileContainer)
        {
            // Sicherheitsabfrage
            if (fileContainer == null)
            {
                // A null container is rejected; only the parameterless constructor leaves
                // _pDataSet null for tests.
                throw new FE_NullPointerException(new Error(_EC, 1));
            }

            // pFileContainer wird von den Unterklassen verwendet
            _pFileContainer = fileContainer;
            // aus dem Container die Datei "DataFiles.xml" lesen
            IFileContainerItem lFileContainerItem = _pFileContainer.GetContainerItem(DATA_FILE_NAME);
            // abfragen ob die Datei im Container vorhanden war (lFileContainerItem)
            if (lFileContainerItem == null)
            {
                // DataFiles.xml must exist in the container; its absence raises the file-not-found
                // error 2.
                throw new FE_FileNotFoundException(new Error(_EC, 2));
            }

            // verfügbarer Datenstrom
            if (lFileContainerItem.FileStream == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3));
            }

            // Position setzen
            try
            {
                // Rewinds the index stream before reading, because the container may have left it
                // at a different position; a stream that cannot seek fails with error 4.
                lFileContainerItem.FileStream.Position = 0;
            }
            catch (Exception)
            {
                throw new FE_ErrorException(new Error(_EC, 4));
            }
            


            // The index file itself is read into _pDataSet, so its FILE_LOAD table remains in the
            // final merged DataSet next to the data tables.
            _pDataSet = new DataSet();
            // Datenstrom in DataSet lesen
            try
            {
                // The parser message is passed as a parameter so error 5 can show why the XML was
                // rejected.
                _pDataSet.ReadXml(lFileContainerItem.FileStream);
            }
            catch (Exception ex)
            {
                throw new FE_ErrorException(new Error(_EC, 5, 1,
                    new string[] { ex.Message }));
            }


            // Handle auf die in DataSet gelesene Tabelle 
            DataTable lDataTable;
            try
            {
                // A missing table returns null rather than throwing, so both the catch and the
                // null check report error 6.
                lDataTable = _pDataSet.Tables["FILE_LOAD"];
            }
            catch (Exception)
            {
                throw new FE_ErrorException(new Error(_EC, 6));
            }
            if (lDataTable == null)
            {
                throw new FE_ErrorException(new Error(_EC, 6));
            }

            // abfragen ob mindestens eine Tabellenzeile vorhanden ist
            if (lDataTable.Rows.Count < 1)
            {
                // An index without any file entries is an error, not an empty configuration.
                throw new FE_ErrorException(new Error(_EC, 7));
            }

            // verfügbare Dateinamen (SRC) zu einem DataSet zusammenfügen
            // -----------------------------------------------------------------
            string lStrFileName;

            // über DataTable alle vorhandenen DataRow laden
            foreach (DataRow lDataRow in lDataTable.Rows)
            {
                // aus der DataRow den Namen (SRC) der zu ladenden Datei holen
                try
                {
                    // Each FILE_LOAD row must have a string SRC; a missing column or a DBNull
                    // value gives error 8.
                    lStrFileName = (string)lDataRow["SRC"];
                }
                catch (Exception)
                {
                    throw new FE_ErrorException(new Error(_EC, 8));
                }

                // diese DataSet verwenden wir als Zwischenspeicher für die Datei, bevor wir es
                // in das eigentliche DataSet (pDataSet) hineinmergen
                DataSet lTmpDataSet = new DataSet();
                // Verfügbarkeit prüfen
                lFileContainerItem = _pFileContainer.GetContainerItem(lStrFileName);

                // verfügbare Datei?
                if (lFileContainerItem == null)
                {
                    // Error 9 carries the file name so the missing entry can be identified.
                    throw new FE_ErrorException(new Error(_EC, 9, 1,
                                                          new string[] { lStrFileName }));
                }
                // Datei (Datenstrom) aus Container in temporäres DataSet laden
                try
                {
                    // Each file is first parsed into its own DataSet so a parse error can be
                    // reported with the file name before anything is merged. Unlike the index
                    // stream, this stream is not rewound first.
                    lTmpDataSet.ReadXml(lFileContainerItem.FileStream);
                }
                catch (Exception ex)
                {
                    throw new FE_ErrorException(new Error(_EC, 10, 1,
                                                          new string[] { lStrFileName, ex.Message }));
                }

                try
                {
                    foreach (DataTable lTmpDataTable in lTmpDataSet.Tables)
                    {
                        // Tables are merged in index order. Tables with the same name are
                        // combined, and rows with equal primary keys replace earlier ones; schema
                        // conflicts end up in error 11.
                        _pDataSet.Merge(lTmpDataTable);
                    }
                }
                catch (Exception ex)
                {
                    // A failure partway through leaves _pDataSet partly merged, but since the
                    // constructor throws, no instance is handed out.
                    throw new FE_ErrorException(new Error(_EC, 11, 1,
                                                          new string[] { lStrFileName, ex.Message })); }
            } // foreach
        } // public BaseLoadFileContainer(iFileContainer fileContainer)
        #endregion

        #endregion
    } // class
} // namespace
