namespace Cyvofen.Core
{
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Umgeht Problem bei der Serialisiserung mit einem Assembly was 
    /// nicht geladen werden würde, wenn ein Projekt unter anderem namen
    /// abgespeichert würde.
    /// </summary>
    public sealed class SerializationBinderCoreLib : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize = null;
            string tmpAssemblyName = assemblyName;
        
            // prüfen ob namespace zu coreLib gehört. wenn ja umbiegen wenn nicht probieren
            // den type zu laden
            if (Regex.IsMatch(typeName, @"^(Cyvofen.Core$)|(Cyvofen.Core.[A-Za-z0-9._-]{1,}$)"))
            {
                // Type names starting with Cyvofen.Core are loaded from this library's assembly,
                // whatever assembly name the stream recorded. Generic names containing backticks
                // or brackets do not match.
                tmpAssemblyName = Assembly.GetExecutingAssembly().FullName;
            }
          
            // Erstelle den Type
            typeToDeserialize = Type.GetType(String.Format("{0}, {1}", 
                                                typeName,
                                                tmpAssemblyName));
        
            // Returns null if the type is not found, and the formatter then falls back to its own
            // lookup.
            return typeToDeserialize;
        }
    }
}
