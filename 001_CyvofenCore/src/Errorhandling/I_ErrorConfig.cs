/*
 * Builds error objects that carry class, method and error numbers and fill in a readable message,
 * class name, method name and namespace from an XML error table. An ErrorConfig names that table:
 * a file whose name is put together from the shared settings in ErrorConfigGlobal, with an
 * embedded resource stream as the fallback. Each Error copies the caller's ErrorConfig, sets its
 * own codes, and then either looks up its row or formats a message the caller supplied, filling %1
 * to %9 from its parameter list. Problems met along the way become further Error objects chained
 * under Internal, which is kept apart from the Inner chain of causes. ToDebugString flattens both
 * chains and adds process details.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Policy;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows;
using System.Data;




namespace Cyvofen.Core.Errorhandling
{
    //##############################################################################################################
    public static class ErrorConfigGlobal
    {
        /// <summary>
        /// These parts are joined as FilePath + FilenameStart + file ID + Language + FileNameEnde
        /// with no separators added. FilePath must therefore end with a directory separator, or be
        /// empty to mean the current directory.
        /// </summary>
        public static String FilenameStart = "ErrTxt_";
        public static String FileNameEnde = ".XML";
        public static String FilePath = "";
        public static String Language = "DE";

        /// <summary>
        /// Name of the DataSet table that holds one error per row, and the names of the columns
        /// read from each row. The three ID columns must hold decimal text that UInt32.Parse
        /// accepts.
        /// </summary>
        public static String TableName = "ROW";
        public static String TableFieldClassID = "Class_ID";
        public static String TableFieldClassName = "ClassName";
        public static String TableFieldMethodID = "Method_ID";
        public static String TableFieldMethodName = "MethodName";
        public static String TableFieldError = "Error_ID";
        public static String TableFieldMessage = "Fehlertext";
        public static String TableFieldNamespace = "Namespace";

        public static Boolean NoExternalFile = false;

        public static Boolean showLinkSaveErrors = false;
        public static Boolean showLinkErrorDetails = false;
        public static Boolean showLinkCopyErrorCode = true;

    }

    /// <summary>
    /// Holds the lookup key for one error: which error table to read (a file ID plus a fallback
    /// stream) and the class, method and error numbers to match in it.
    /// </summary>
    public class ErrorConfig
    {
        #region klassenvariablen
        private String _ErrorfileID = "";
        /// <summary>
        /// Fallback table, read from the stream's current position. Error rewinds it to 0 after a
        /// successful read so that the same stream can serve the next lookup.
        /// </summary>
        private Stream _LocalResource;

        private UInt32 _classID;
        private UInt32 _MethodID;
        private UInt32 _ErrorCode;



        /// <summary>
        /// When true, any problem met while resolving a text is recorded with a fixed text instead
        /// of being looked up in a table again. This keeps lookups from nesting.
        /// </summary>
        private Boolean _NoResolveErrors;
        #endregion

        /// <summary>
        /// Leaves ClassID, MethodID and ErrorCode at 0.
        /// </summary>
        public ErrorConfig(Stream LocalResource, String ErrorFileID)
        {
            _LocalResource = LocalResource;
            _ErrorfileID = ErrorFileID;
        }

        public ErrorConfig(Stream LocalResource, String ErrorFileID, UInt32 ClassID)
        {
            _LocalResource = LocalResource;
            _ErrorfileID = ErrorFileID;
            _classID = ClassID;
        }

        public ErrorConfig()
        {

        }

        #region property
        public String ErrorfileID
        {
            get
            {
                return _ErrorfileID;
            }
            set
            {
                _ErrorfileID = value;
            }

        }

        /// <summary>
        /// The file ID is a string, and a string takes no format specifier, so it is inserted
        /// unchanged. With the default settings and the ID "FCoreLib", the result is
        /// "ErrTxt_FCoreLibDE.XML".
        /// </summary>
        public String Filename
        {
            get
            {
                return ErrorConfigGlobal.FilenameStart + String.Format("{0:X8}", _ErrorfileID) + ErrorConfigGlobal.Language + ErrorConfigGlobal.FileNameEnde;
            }

        }

        public String FilenameWithPath
        {
            get
            {

                // This is the path _ResolveTheErrorText checks first. A relative result is
                // resolved against the process's current directory.
                return (ErrorConfigGlobal.FilePath) + (ErrorConfigGlobal.FilenameStart) + String.Format("{0:X8}", _ErrorfileID) + ErrorConfigGlobal.Language + ErrorConfigGlobal.FileNameEnde;

            }

        }

        public Stream LocalResource
        {
            get
            {
                return _LocalResource;
            }

            set
            {
                _LocalResource = value;
            }
        }

        public UInt32 ClassID
        {
            get
            {
                return _classID;
            }

            set
            {
                _classID = value;
            }

        }

        public UInt32 MethodID
        {
            get
            {
                return _MethodID;
            }

            set
            {
                _MethodID = value;
            }

        }

        public UInt32 ErrorCode
        {
            get
            {
                return _ErrorCode;
            }

            set
            {
                _ErrorCode = value;
            }
        }

        /// <summary>
        ///  Errors are not reported to main UI
        /// </summary>
        public Boolean NoResolveErrors
        {
            get
            {
                return _NoResolveErrors;
            }
            set
            {
                _NoResolveErrors = value;
            }
        }

        #endregion

        /// <summary>
        /// Copy the current ErrorConfig Object
        /// </summary>
        /// <returns>ErrorConfig Copy</returns>
        public ErrorConfig Copy()
        {
            // All fields are copied by value except LocalResource. The copy holds the same Stream
            // object as the original, so both share its read position.
            ErrorConfig _ECnew = new ErrorConfig
            {
                ClassID = _classID,
                ErrorCode = _ErrorCode,
                ErrorfileID = _ErrorfileID,
                LocalResource = _LocalResource,
                MethodID = _MethodID,
                NoResolveErrors = _NoResolveErrors,
            };

            return _ECnew;
        } //copy ErrorConfig

    }//class errorconfig


    //##############################################################################################################

    #region err_cfg

    /// <summary>
    /// Error_ID and Errorstring for a specified Error and Method
    /// </summary>
    public class Error
    {
        #region private variablen
        /// <summary>
        /// Values for the %1..%9 tags. It stays null for constructors that take no parameter, and a
        /// table text containing a digit tag then ends as internal error 7/8 in
        /// _InsertStringParameter.
        /// </summary>
        private IList<String> _StringList;

        /// <summary>
        /// Cause chain: the error this one wraps. CountInnerError and _GenerateDebugString walk it.
        /// </summary>
        private Error _InnerError;
        /// <summary>
        /// Head of the list of problems hit while this error was being built. _addInternalError
        /// appends to the end of it.
        /// </summary>
        private Error _InternalError;
        /// <summary>
        /// True only when the external error file was read completely. In that case the embedded
        /// stream is skipped.
        /// </summary>
        private Boolean _FileFound;

        /// <summary>
        /// Captured once in _Init so that ToDebugString can later list the modules of this process.
        /// </summary>
        private Process _Process;

        #endregion

        #region public properties
        public Boolean FileFound
        {
            get
            {
                return _FileFound;
            }
        }



        public Process Process
        {
            get
            {
                return _Process;
            }
        }
        #endregion

        #region private variablen
        /// <summary>
        /// Key for the errors this class reports about itself: class 3 in the "FCoreLib" table,
        /// with the embedded resource as the fallback. Every Error instance builds its own key, so
        /// each instance opens a new resource stream.
        /// </summary>
        private ErrorConfig _ECForInnerErrors = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.FCoreLib.xml"), "FCoreLib", 3);

        /// <summary>
        /// This error's own key. _CopyErrorConfig fills it, so setting MethodID and ErrorCode later
        /// never changes the caller's ErrorConfig.
        /// </summary>
        private ErrorConfig _ErrCfg = new ErrorConfig();

        /// <summary>
        /// These texts are kept when no row matches, when the lookup fails, or when a constructor
        /// is given the message directly.
        /// </summary>
        private String _Message = "unknown Error";
        private String _Namespace = "unknown";
        private String _MethodName = "unknown";
        private String _ClassName = "unknown";
        #endregion


        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode)
        {
            // _Init must run first. It marks _ECForInnerErrors as NoResolveErrors before any
            // lookup can report a problem.
            _Init();

            _CopyErrorConfig(ec);

            // Set after the copy, because _CopyErrorConfig overwrites ErrorCode with ec.ErrorCode.
            _ErrCfg.ErrorCode = ErrorCode;
            _InnerError = null;

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="ParameterList">String Liste</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, IList<String> ParameterList)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.ErrorCode = ErrorCode;
            _InnerError = null;
            // The caller's list is kept by reference. Tags are filled only once, during
            // construction.
            _StringList = ParameterList;

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Parameter"> ein parameter</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, String Parameter)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.ErrorCode = ErrorCode;
            _InnerError = null;
            _StringList = new List<String>();
            _StringList.Add(Parameter);

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Parameter">ein parameter</param>
        /// <param name="Message">Meldung</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, String Parameter, String Message)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.ErrorCode = ErrorCode;
            _InnerError = null;
            _StringList = new List<String>();
            _StringList.Add(Parameter);

            // With a message supplied, no table is read. FileFound stays false and the class,
            // method and namespace names stay "unknown". Tag problems found here are reported
            // under method 0 of the internal key, because MethodID 11 is set only in
            // _ResolveTheErrorText.
            _Message = _InsertStringParameter(Message, _StringList);
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="ParameterList">String Liste</param>
        /// <param name="Message">Fehlermeldung</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, IList<String> ParameterList, String Message)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.ErrorCode = ErrorCode;
            _InnerError = null;
            _StringList = ParameterList;

            _Message = _InsertStringParameter(Message, _StringList);
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">methodcode</param>

        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method)
        {
            _Init();

            _CopyErrorConfig(ec);

            // Overrides whatever MethodID the passed config held.
            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            _InnerError = null;

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="Parameter">parameter</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, String Parameter)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            _InnerError = null;
            _StringList = new List<String>();
            _StringList.Add(Parameter);

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="ParameterList">String Liste</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, IList<String> ParameterList)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            _InnerError = null;
            _StringList = ParameterList;

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="InnerError">inner error</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, Error InnerError)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;


            // A null InnerError simply leaves the cause chain empty.
            _InnerError = InnerError;
            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="InnerError">inner error</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, FE_ErrorException InnerError)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            // A null exception leaves no cause. Otherwise the Error that the exception carries
            // becomes the cause.
            if (InnerError != null)
            {
                _InnerError = InnerError.error;
            }

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="Parameter">string parameter</param>
        /// <param name="InnerError">Inner error</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, String Parameter, Error InnerError)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;


            _InnerError = InnerError;
            _StringList = new List<String>();
            _StringList.Add(Parameter);

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ec">Error_config</param>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="ParameterList">String Liste</param>
        /// <param name="InnerError">innererror</param>
        public Error(ErrorConfig ec, UInt32 ErrorCode, UInt32 Method, IList<String> ParameterList, Error InnerError)
        {
            _Init();

            _CopyErrorConfig(ec);

            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            _InnerError = InnerError;
            _StringList = ParameterList;

            _ResolveTheErrorText();
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ErrorCode">fehlercode</param>
        /// <param name="Method">startmethode</param>
        /// <param name="ClassID">classeid</param>
        public Error(UInt32 ErrorCode, UInt32 Method, UInt32 ClassID)
        {
            _Init();

            // This constructor skips _CopyErrorConfig, so the key has no file ID and a null
            // LocalResource. If no file matches under FilePath, the null stream raises
            // NullReferenceException in the fallback step, and that is recorded as internal error
            // 9.
            _ErrCfg.ClassID = ClassID;
            _ErrCfg.MethodID = Method;
            _ErrCfg.ErrorCode = ErrorCode;

            _ResolveTheErrorText();
        }

        private void _Init()
        {
            // Internal errors are built from this key, so they resolve their own text with
            // NoResolveErrors set. Any problem they hit in turn uses fixed texts, which keeps the
            // nesting to one level.
            _ECForInnerErrors.NoResolveErrors = true;
            // Saved for ToDebugString, which reads the module list only when it is called.
            _Process = Process.GetCurrentProcess();
        }

        /// <summary>
        /// classeid
        /// </summary>
        public UInt32 ClassID
        {
            get
            {
                return _ErrCfg.ClassID;
            }
        }


        /// <summary>
        /// methodeid
        /// </summary>
        public UInt32 MethodID
        {
            get
            {
                return _ErrCfg.MethodID;
            }
        }

        /// <summary>
        /// errorid
        /// </summary>
        public UInt32 ErrorID
        {
            get
            {
                return _ErrCfg.ErrorCode;
            }
        }

        /// <summary>
        /// innere message
        /// </summary>
        public String Message
        {
            get
            {
                return _Message;
            }
        }

        /// <summary>
        /// name des namespace
        /// </summary>
        public String Namespace
        {
            get
            {
                return _Namespace;
            }
        }

        /// <summary>
        /// name der methode
        /// </summary>
        public String MethodeName
        {
            get
            {
                return _MethodName;
            }
        }

        /// <summary>
        /// innererror
        /// </summary>
        public Error Inner
        {
            get
            {
                return _InnerError;
            }

            set
            {
                _InnerError = value;
            }
        }

        /// <summary>
        /// fehler innerhalb des internalerrors
        /// </summary>
        public Error Internal
        {
            get
            {
                return _InternalError;
            }

            set
            {
                _InternalError = value;
            }
        }

        /// <summary>
        /// classename
        /// </summary>
        public String ClassName
        {
            get { return _ClassName; }
        }


        /// <summary>
        /// anzahl inner errors
        /// </summary>
        public int CountInnerError
        {
            get
            {
                // Counts only the Inner chain, not Internal. For A wrapping B wrapping C, A
                // reports 2.
                int i = 0;
                Error _ITEM = _InnerError;

                while (_ITEM != null)
                {
                    _ITEM = _ITEM._InnerError;
                    i++;

                }

                return i;
            }

        }

        /// <summary>
        /// debugstring
        /// </summary>
        public String ToDebugString()
        {
            String _Message = "Error Stack Dump " + "\r\n";
            // Time and date fields are not zero-padded, so 9:05:03 prints as 9:5:3.
            _Message = _Message + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second + " " + DateTime.Now.Day.ToString() + "." + DateTime.Now.Month.ToString() + "." + DateTime.Now.Year.ToString() + "\r\n";

            // The error chains come first, then the list of referenced assemblies and process
            // modules.
            _Message = _Message + _GenerateDebugString(this);
            _Message = _Message + _GetProcessInfo(this);

            return _Message;
        }

        #region private funktionen

        /// <summary>
        /// kopierfunktion für ErrorConfig
        /// </summary>
        /// <param name="ec"></param>
        private void _CopyErrorConfig(ErrorConfig ec)
        {
            // Copies field by field into the existing _ErrCfg instead of keeping ec, so the
            // caller's object stays untouched. The LocalResource stream is still shared.
            _ErrCfg.ErrorCode = ec.ErrorCode;
            _ErrCfg.ErrorfileID = ec.ErrorfileID;
            _ErrCfg.ClassID = ec.ClassID;
            _ErrCfg.MethodID = ec.MethodID;
            _ErrCfg.LocalResource = ec.LocalResource;
            _ErrCfg.NoResolveErrors = ec.NoResolveErrors;
        }

        /// <summary>
        /// auflösen des fehlercodes
        /// </summary>
        private void _ResolveTheErrorText()
        {
            // Every internal error raised during this lookup carries method 11 of class 3.
            _ECForInnerErrors.MethodID = 11;
            DataSet _SetForError = new DataSet();

            try
            {
                //erstmal die Datei mit den Fehlercodes öffnen 
                if (System.IO.File.Exists(_ErrCfg.FilenameWithPath) == true)
                {
                    // An existing external file takes precedence over the embedded stream.
                    FileStream _Stream = new FileStream(_ErrCfg.FilenameWithPath, FileMode.Open, FileAccess.Read);
                    _SetForError.ReadXml(_Stream);
                    _Stream.Close();

                    // Set only after the whole file has been read. If reading fails, control falls
                    // through to the embedded stream, which is read into the same DataSet.
                    _FileFound = true;
                }

            }
            catch (Exception _E1)
            {
                // Both branches record the same cases. With NoResolveErrors false, the internal
                // error looks up its text by number. With true, it carries a fixed text so that no
                // further table is read. The codes come in pairs: the odd code is looked up, the
                // even code uses the fixed text.
                if (_ErrCfg.NoResolveErrors == false)
                {
                    if (_E1 is FileNotFoundException)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 1, _ErrCfg.FilenameWithPath));
                    }
                    else
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 2, _E1.Message));
                    }
                }
                else
                {
                    if (_E1 is FileNotFoundException)
                    {
                        // The fixed text uses %1, which is filled with the path that was tried.
                        _addInternalError(this, new Error(_ECForInnerErrors, 3, _ErrCfg.FilenameWithPath, "ErrorCode XML File konnte nicht geöffnet werden. Datei %1 wurde nicht gefunden NO Resolve!"));
                    }
                    else
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 4, _E1.Message, "Inner Resolve Error : Error while reading ErrorCode-File  >> %1"));
                    }
                }
            }

            // The embedded stream is used only when no external file was read.
            if (_FileFound == false)
            {
                try
                {
                    _SetForError.ReadXml(_ErrCfg.LocalResource);
                    // Rewound so that the next Error sharing this stream through a copied
                    // ErrorConfig reads it from the start.
                    _ErrCfg.LocalResource.Position = 0;
                }
                catch (System.NullReferenceException _E3)
                {
                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 9, _E3.Message));
                    }
                    else
                    {                        
                        _addInternalError(this, new Error(_ECForInnerErrors, 10, _E3.Message, "Inner Resolv Error: Error while reading internal errorcode data, pointer to inner embedded resource is null"));
                    }

                    // With nothing loaded, no row can match, so the default texts stay.
                    return;
                }
                catch (Exception _E2)
                {
                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 5, _E2.Message));
                    }
                    else
                    {                        
                        _addInternalError(this, new Error(_ECForInnerErrors, 6, _E2.Message, "Inner Resolv Error: Error while reading internal errorcode data >> %1"));
                    }

                    return;
                }

            }// ResourceFile Open

            try
            {
                UInt32 _ClassID;
                UInt32 _MethodID;
                UInt32 _Error;

                // A missing table is reported as 17/18, with the source as %1 and the table name
                // as %2.
                if (_SetForError.Tables[ErrorConfigGlobal.TableName] != null)
                {
                    // Rows are scanned in document order.
                    foreach (DataRow _Reihe in _SetForError.Tables[ErrorConfigGlobal.TableName].Rows)
                    {
                        // %1 of any row parse error names the source: the file path, or the
                        // stream's ToString text when the embedded stream was used.
                        IList<String> _StringListe = new List<String>();
                        if (_FileFound == true)
                        {
                            _StringListe.Add(_ErrCfg.FilenameWithPath);
                        }
                        else
                        {
                            _StringListe.Add(_ErrCfg.LocalResource.ToString());
                        }

                        try
                        {
                            // ID cells are cast to string and parsed as decimal. If parsing fails,
                            // break stops the scan of all remaining rows, not just this one, and
                            // the default texts stay.
                            _ClassID = UInt32.Parse((String)(_Reihe[ErrorConfigGlobal.TableFieldClassID]));
                        }
                        catch (Exception _E6)
                        {
                            _StringListe.Add(_E6.Message);
                            if (_ErrCfg.NoResolveErrors == false)
                            {
                                _addInternalError(this, new Error(_ECForInnerErrors, 11, _StringListe));
                            }
                            else
                            {                                
                                _addInternalError(this, new Error(_ECForInnerErrors, 12, _StringListe, "Error Class Intern, Fehler beim Lesen von CLASS_ID in File %1 >> %2"));
                            }
                            break;
                        }

                        try
                        {
                            _MethodID = UInt32.Parse((String)(_Reihe[ErrorConfigGlobal.TableFieldMethodID]));
                        }
                        catch (Exception _E7)
                        {
                            _StringListe.Add(_E7.Message);
                            if (_ErrCfg.NoResolveErrors == false)
                            {
                                _addInternalError(this, new Error(_ECForInnerErrors, 13, _StringListe));
                            }
                            else
                            {                               
                                _addInternalError(this, new Error(_ECForInnerErrors, 14, _StringListe, "Error Class Intern, Fehler beim Lesen von METHOD_ID in File %1 >> %2"));
                            }

                            break;
                        }

                        try
                        {
                            _Error = UInt32.Parse((String)(_Reihe[ErrorConfigGlobal.TableFieldError]));
                        }
                        catch (Exception _E8)
                        {
                            _StringListe.Add(_E8.Message);
                            if (_ErrCfg.NoResolveErrors == false)
                            {
                                _addInternalError(this, new Error(_ECForInnerErrors, 15, _StringListe));
                            }
                            else
                            {                               
                                _addInternalError(this, new Error(_ECForInnerErrors, 16, _StringListe, "Error Class Intern, Fehler beim Lesen von ErrorCode in File %1 >> %2"));
                            }
                            break;
                        }

                        // The first row that matches all three numbers wins, and later duplicates
                        // are never read.
                        if (_ClassID == _ErrCfg.ClassID && _MethodID == _ErrCfg.MethodID && _Error == _ErrCfg.ErrorCode)
                        {
                            if (_Reihe[ErrorConfigGlobal.TableFieldMessage] != null)
                            {
                                // The row's text may use %1..%9, which are filled from this
                                // error's parameters. A cell holding DBNull fails the string cast
                                // and ends up in the outer catch as 7/8.
                                _Message = _InsertStringParameter((String)(_Reihe[ErrorConfigGlobal.TableFieldMessage]), _StringList);
                            }

                            if (_Reihe[ErrorConfigGlobal.TableFieldClassName] != null)
                            {
                                _ClassName = (String)(_Reihe[ErrorConfigGlobal.TableFieldClassName]);
                            }

                            if (_Reihe[ErrorConfigGlobal.TableFieldMethodName] != null)
                            {
                                _MethodName = (String)(_Reihe[ErrorConfigGlobal.TableFieldMethodName]);
                            }

                            if (_Reihe[ErrorConfigGlobal.TableFieldNamespace] != null)
                            {
                                _Namespace = (String)(_Reihe[ErrorConfigGlobal.TableFieldNamespace]);
                            }

                            // Stops the scan at the first match.
                            break;

                        } // if ErrorCode found

                    }// Foreach


                } // _SetForErrors.Tables[ErrorConfigGlobal.TableName] != null
                else
                {
                    //Fehler aufbauen, dass die Tabelle leider nicht da ist
                    IList<String> _StringListe = new List<String>();
                    if (_FileFound == true)
                    {
                        _StringListe.Add(_ErrCfg.FilenameWithPath);
                    }
                    else
                    {
                        _StringListe.Add(_ErrCfg.LocalResource.ToString());
                    }
                    _StringListe.Add(ErrorConfigGlobal.TableName);

                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 17, _StringListe));
                    }
                    else
                    {                        
                        _addInternalError(this, new Error(_ECForInnerErrors, 18, _StringListe, "Error Class Intern: Tabelle mit Namen %2 wurde nicht in File %1 gefunden"));
                    }

                }
            }
            catch (Exception _E4)
            {
                // Catches everything else from the scan, including failed casts and missing
                // columns, and reports it as 7/8.
                if (_ErrCfg.NoResolveErrors == false)
                {
                    _addInternalError(this, new Error(_ECForInnerErrors, 7, _E4.Message));
                }
                else
                {                    
                    _addInternalError(this, new Error(_ECForInnerErrors, 8, _E4.Message, "Inner Resolv Error: Error while parsing errorcode data >> %1"));
                }
            }
        } // _ResolveTheErrorText

        /// <summary>
        /// fügt einen fehler hinzu
        /// </summary>
        /// <param name="targetError">zielfehler für den fehler</param>
        /// <param name="errorToAdd">anzuhebender irrtum</param>
        private void _addInternalError(Error targetError, Error errorToAdd)
        {
            // Follows the Internal links recursively to the last one and appends there, so
            // problems keep the order in which they were raised. An appended error brings its own
            // Internal list along.
            if (targetError.Internal == null)
            {
                targetError.Internal = errorToAdd;
            }
            else
            {
                _addInternalError(targetError.Internal, errorToAdd);
            }
        }

        /// <summary>
        /// eine stringparameterfunktion
        /// </summary>
        /// <param name="SourceString">ein source string </param>
        /// <param name="InsertList">ein insert liste</param>
        private String _InsertStringParameter(String SourceString, IList<String> InsertList)
        {
            // A tag is % followed by one digit from 1 to 9, naming a 1-based list entry. For
            // example, "%1 and %2" with the list ["x"]: %1 becomes x and scanning resumes at index
            // 1. %2 exceeds the count of 1, so it is reported as internal error 1/2 and left in
            // place, giving "x and %2".
            String _Source = String.Copy(SourceString);
            Int32 _Ziel = 0;
            Int32 _Param = 0;

            while (_Ziel >= 0)
            {
                try
                {
                    // IndexOf with a start equal to the string length returns -1, which ends the
                    // loop after a tag at the very end.
                    _Ziel = _Source.IndexOf('%', _Ziel);

                    if (_Ziel >= 0)
                    {
                        // A % as the last character makes Substring throw (3/4), and a non-digit
                        // after it makes Parse throw FormatException (5/6). Both stop the scan.
                        _Param = Int32.Parse(_Source.Substring(_Ziel + 1, 1));

                        if (_Param > 0 && _Param <= InsertList.Count)
                        {
                            // _Ziel is advanced past the inserted text, so a % in an inserted
                            // value is kept as it is and not read as a tag.
                            _Source = _Source.Remove(_Ziel, 2);

                            if (InsertList[_Param - 1] == null)
                            {
                                // Null entries are shown as " NULL ".
                                _Source = _Source.Insert(_Ziel, " NULL ");
                            }
                            else
                            {
                                _Source = _Source.Insert(_Ziel, InsertList[_Param - 1]);
                            }
                            _Ziel += (InsertList[_Param - 1] ?? " NULL ").Length;
                        }
                        else
                        {
                            if (_ErrCfg.NoResolveErrors == false)
                            {
                                _addInternalError(this, new Error(_ECForInnerErrors, 1, _Param.ToString()));
                            }
                            else
                            {                                
                                _addInternalError(this, new Error(_ECForInnerErrors, 2, _Param.ToString(), "Error Intern : Insert Tag %1 wurde nicht in der Liste gefunden"));
                            }

                            // Tag überspringen
                            _Ziel = _Ziel + 2;
                        }
                    }

                }
                catch (ArgumentOutOfRangeException)
                {
                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 3));
                    }
                    else
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 4, "Error Intern: Ziel befindet sich nicht innerhalb des Strings (ArgumentOutOfRangeException)"));
                    }
                    break;

                }
                catch (FormatException)
                {
                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 5));
                    }
                    else
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 6, "Error Intern : Keine gültige Zahl nach Prozent Zeichen"));
                    }

                    break;
                }
                catch (Exception _E5)
                {
                    // A null InsertList lands here as soon as a digit tag is found, because
                    // reading Count throws. The result is 7/8.
                    if (_ErrCfg.NoResolveErrors == false)
                    {
                        _addInternalError(this, new Error(_ECForInnerErrors, 7, _E5.Message));
                    }
                    else
                    {                       
                        _addInternalError(this, new Error(_ECForInnerErrors, 8, _E5.Message, "Error Intern : Unerwarteter Fehler : %1"));
                    }

                    break;
                }
            }

            // Tags after a point where scanning stopped stay in the text as they were.
            return _Source;
        }

        /// <summary>
        /// debugstring aus einem fehler erzeugen
        /// </summary>
        /// <param name="_E">ein Error</param>
        /// <returns>anzuzeigender string</returns>
        private String _GenerateDebugString(Error _E)
        {
            // Each line is class-method-error in decimal. The order is this error, then its
            // Internal list, then its Inner cause with that cause's own lists.
            String _DebugString = _E.ClassID.ToString() + "-" + _E.MethodID.ToString() + "-" + _E.ErrorID.ToString() + "\r\n";

            if (_E.Internal != null)
            {
                _DebugString = _DebugString + _GenerateInternalErrorDebugString(_E.Internal);
            }

            if (_E.Inner != null)
            {
                _DebugString = _DebugString + _GenerateDebugString(_E.Inner);
            }

            return _DebugString;
        }

        /// <summary>
        /// debugstring aus einem fehler erzeugen
        /// </summary>
        /// <param name="_E">ein Error</param>
        /// <returns>anzuzeigender string</returns>
        private String _GenerateInternalErrorDebugString(Error _E)
        {
            // For example, an error whose Internal is I1, where I1's Internal is I2, prints "> I1"
            // and then ">> I2". The extra '>' is added only before the first line of the nested
            // text.
            String _DebugString = "> " + _E.ClassID.ToString() + "-" + _E.MethodID.ToString() + "-" + _E.ErrorID.ToString() + "\r\n";

            if (_E.Internal != null)
            {
                _DebugString = _DebugString + ">" + _GenerateInternalErrorDebugString(_E.Internal);
            }

            if (_E.Inner != null)
            {
                // An inner error of an internal error is printed at the same depth as that
                // internal error.
                _DebugString = _DebugString + _GenerateInternalErrorDebugString(_E.Inner);
            }

            return _DebugString;
        }

        /// <summary>
        /// Generates a Debugstring with all currently loaded modules incl. version
        /// </summary>
        /// <param name="_E">_E</param>
        /// <returns>a debug string</returns>
        private String _GetProcessInfo(Error _E)
        {
            String _Res1 = "";

            _Res1 = _Res1 + "\r\n# Assemlby Reference Info\r\n";

            // One line for each assembly referenced by the entry assembly.
            foreach (System.Reflection.AssemblyName _ref in Assembly.GetEntryAssembly().GetReferencedAssemblies())
            {

                _Res1 = _Res1 + _ref.FullName + " " + _ref.Version.ToString() + "\r\n";
            }

            _Res1 = _Res1 + "\r\n# Process Information\r\n";

            // Lists the modules of the process captured in _Init, as they are loaded at the time
            // of this call.
            foreach (ProcessModule _Item in _E.Process.Modules)
            {
                // ProductVersion and FileVersion are joined with no separator between them; either
                // one is null for a module that has no version resource and then joins as nothing.
                _Res1 = _Res1 + _Item.FileVersionInfo.FileName + " " + _Item.FileVersionInfo.ProductVersion + _Item.FileVersionInfo.FileVersion + "\r\n";
            }

            return _Res1;

        }
        #endregion private funktionen
    }
    #endregion ERRORCODEING
}
