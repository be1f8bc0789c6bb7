using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System.Collections.Generic;
using System.IO;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Ist ein Stub für den FileLoaderWrap der für die Modultests verwendet werden kann
    /// </summary>
    public class FileLoaderWrapStub : IFileLoaderWrap
    {
        /// <summary>
        /// variable für die Eingabe des übergebenen Filestreamed. Kann für Testabfragen verwendet werden
        /// </summary>
        public FileStream Test_Filestream;
        /// <summary>
        /// variable ob ein Error ausgelöst werden soll. Dieser wird Feinfühlig eingestellt welcher der beiden Exceptions geschmissen werden soll
        /// </summary>
        public bool Test_ThrowException;
        /// <summary>
        /// Liste die als Rückgabe an die aufrufende Klasse übermittelt werden sollte
        /// </summary>
        public List<IModul> Test_ReturnLoadModules = new List<IModul>();

        /// <summary>
        /// Funktion die die eigentliche LoadFile Funktion aufruft.
        /// Speichert die Übermittelten Werte in den Variablen ab oder liefert die eingestellten Werte der Variable zurück.
        /// </summary>
        /// <param name="filestream">FileStream des zu ladendes Files</param>
        /// <returns>gibt das geladene File als Liste von IModuls wieder</returns>
        public List<IModul> LoadModules(FileStream filestream)
        {
            // The stream is recorded before any throw, so a test can check which stream was passed
            // even when it asks for an exception.
            this.Test_Filestream = filestream;

            if (this.Test_ThrowException)
            {
                // Only FE_InvalidDataException is ever thrown; the error arguments here are fixed
                // test values.
                throw new FE_InvalidDataException(new Error(new ErrorConfig(), 1, 3));
            }

            // The same list instance is returned on every call, so changes the caller makes show
            // up in the stub's field.
            return this.Test_ReturnLoadModules;
        }
    }
}
