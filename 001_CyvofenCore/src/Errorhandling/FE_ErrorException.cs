using System;

namespace Cyvofen.Core.Errorhandling
{
    /// <summary>
    /// Klasse für eine Basis Cyvofen Error Exception
    /// </summary>
    public class FE_ErrorException : Exception
    {
        /// <summary>
        /// der Fehler der in diesem Fall aufgetreten ist
        /// </summary>
        protected Error _pError;
        /// <summary>
        /// The base Exception constructor is called without a message, so Message carries no text
        /// from the error record.
        /// </summary>
        public FE_ErrorException(Error error)
        {
            // The error record is stored as passed, including null; the error property returns
            // exactly this reference.
            _pError = error;
        }

        /// <summary>
        /// gibt den Fehler der in diesem Fall aufgetreten ist zurück
        /// </summary>
        public Error error { get { return _pError; } }
    }

    /// <summary>
    /// Cyvofen Exception für eine unerwartete Null Referenz
    /// </summary>
    /// <remarks>
    /// Entspricht: System.NullReferenceException
    /// </remarks>
    public class FE_NullPointerException : FE_ErrorException
    {
         /// <summary>
         /// Each subclass only forwards its record to the base, so catch blocks can choose by type
         /// while the identifiers stay in the shared record.
         /// </summary>
         public FE_NullPointerException(Error error)
             : base(error)
         {
            
         }
    }

    /// <summary>
    /// Cyvofen Exception für eine nicht gefundene Datei Fehler
    /// </summary>
    /// <remarks>
    /// Entspricht: System.IO.FileNotFoundException
    /// </remarks>
    public class FE_FileNotFoundException : FE_ErrorException
    {
        public FE_FileNotFoundException(Error error)
            : base(error)
        {

        }
    }

    /// <summary>
    /// Cyvofen Exception für einen ungültigen Index
    /// </summary>
    /// <remarks>
    /// Entspricht: System.IndexOutOfRangeException
    /// </remarks>
    public class FE_IndexOutOfRangeException : FE_ErrorException
    {
        public FE_IndexOutOfRangeException(Error error)
            : base(error)
        {

        }
    }

    /// <summary>
    /// Cyvofen Exception für einen falschen Hash
    /// </summary>
    public class FE_HashMissmatchException : FE_ErrorException
    {
        /// <summary>
        /// Unlike the types above, this one has no System exception listed as its counterpart in
        /// the remarks.
        /// </summary>
        public FE_HashMissmatchException(Error error) : base(error)
        {
        }
    }

    /// <summary>
    /// Cyvofen Exception für ungültige Daten
    /// </summary>
    public class FE_InvalidDataException : FE_ErrorException
    {
        public FE_InvalidDataException(Error error) : base(error)
        {
        }
    }
}
