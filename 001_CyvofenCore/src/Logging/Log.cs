/*
 * Keeps an in-memory log of formatted messages in a DataTable with Message and LogLevel columns.
 * Add filters by the configured Level, drops the oldest row when the table is full, formats a
 * timestamped text and raises Event_NewLoggingMessage. AddException always stores an entry, raises
 * Event_CrashDumpRequest and can end the process. Messages reads the table back filtered by level,
 * and the static Global field can hold a shared instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Core.Logging
{
    public class Log : ILog
    {
        #region static
        public static ILog Global;
        #endregion static
        #region Fields

        private LoggingLevel _Level;
        private DataTable _MessagesList;
        private bool _isProgramTerminationPending;
        #endregion Fields
        #region Methods
        public string[] Messages(LoggingLevel lvl)
        {
            List<string> erg = new List<string>();
            foreach (DataRow dr in _MessagesList.Rows)
            {
                // Levels compare by their enum values, so a message is returned when its level is
                // at or below lvl.
                if ((LoggingLevel)dr["LogLevel"] <= lvl)
                    erg.Add((string)dr["Message"]);
            }
            return erg.ToArray();
        }
        public void Clear()
        {
            _MessagesList.Clear();
        }
        #endregion Methods
        #region Events
        public event EventHandler_NewLoggingMessage Event_NewLoggingMessage;

        public event Action Event_CrashDumpRequest;


        #endregion Events
        #region Properties
        public LoggingLevel Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        public bool IsProgramTerminationPending
        {
            get { return _isProgramTerminationPending; }
        }
        #endregion Properties
        #region Constructor
        public Log(LoggingLevel level)
        {
            _Level = level;

            _MessagesList = new DataTable();
            _MessagesList.Columns.Add("Message", typeof(string));
            _MessagesList.Columns.Add("LogLevel", typeof(LoggingLevel));
        }
        #endregion Constructor
    
        #region Interface
        public void Add(object sender, string message, LoggingLevel level)
        {
            // Messages above the configured Level are neither stored nor passed to subscribers.
            if (level <= _Level)
            {
                // The trim runs before the insert, so at 201 rows one row is removed and one
                // added, and this path keeps at most 201 rows. AddException does not trim, so it
                // can push the table past that.
                if (_MessagesList.Rows.Count > 200)
                    _MessagesList.Rows.RemoveAt(0);
            
                string senderstr = "";
                if (sender != null)
                {
                    sender.ToString();
                    // The source is the sender's type name, not its ToString text, and a null
                    // sender leaves the source empty.
                    senderstr = sender.GetType().ToString();
                }
                
                var dr = _MessagesList.NewRow();
                dr["LogLevel"] = level;
                string messagestr= "===> " + level + ": " + DateTime.Now.ToShortDateString() 
                    + " " + DateTime.Now.ToLongTimeString();   
                messagestr += Environment.NewLine+ "source: " + senderstr;
                messagestr += Environment.NewLine + "message: " + message;
                dr["Message"] = messagestr;
                _MessagesList.Rows.Add(dr);
            
                // Subscribers run synchronously on the thread that called Add.
                if (Event_NewLoggingMessage != null)
                    Event_NewLoggingMessage(this,messagestr, level);
            }
        }
        public void AddException(Exception e, bool programTermination)
        {
            // The flag is set before anything is logged, so handlers of Event_CrashDumpRequest can
            // already read IsProgramTerminationPending.
            _isProgramTerminationPending = programTermination;
            
            FE_ErrorException fex = e as FE_ErrorException;
            // Only one level of wrapping is unwrapped, so an FE_ErrorException nested two
            // InnerExceptions deep is logged as plain exception text.
            if (fex == null && e.InnerException != null)
                fex = e.InnerException as FE_ErrorException;
            string message;
            if (fex != null)
            {//its one of our own exceptions.
                message = getErrorMessage(fex.error);
            }
            else//its a real exeption like nullException or in this dimension
            {//we will have to display the whole object structure"into the exception...
                message = e.ToString(); 
            }
            // Exception entries bypass the Level filter and do not raise Event_NewLoggingMessage,
            // so subscribers to that event are not told of them.
            DataRow dr = _MessagesList.NewRow();
            dr["LogLevel"] = LoggingLevel.EXCEPTIONS;
            string messagestr= "===> " + LoggingLevel.EXCEPTIONS + ": " + DateTime.Now.ToShortDateString()
                + " " + DateTime.Now.ToLongTimeString();
            messagestr += Environment.NewLine + message;
            dr["Message"] = messagestr;
            _MessagesList.Rows.Add(dr);
            
            if (Event_CrashDumpRequest != null)
                Event_CrashDumpRequest();
            // The crash-dump event runs first, then Environment.Exit(0) ends the process with exit
            // code 0.
            if (programTermination)
                Environment.Exit(0);
        }
        private string getErrorMessage(Error err)
        {
            // Builds one block per error and recurses through Inner, so a chain of three errors
            // gives three blocks, outermost first.
            string erg = err.MethodeName + ": " + err.Message;
            erg += Environment.NewLine + err.ClassID + "-" + err.MethodID + "-" + err.ErrorID;
            if(err.Inner!=null)
                erg+=Environment.NewLine+ getErrorMessage(err.Inner);
            return erg;
        }
        #endregion Interface
    }
}
