using System;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Text.RegularExpressions;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Verwaltet die Metadaten zur Serialisierung und Deserialisierung von Objekten u.a. über den Typ
    /// </summary>
    public sealed class SerializationBinderOblatraLib : SerializationBinder
    {
        /// <summary>
        /// Type names under Cyvofen.Oblatra are loaded from this assembly, whatever assembly the
        /// stream names. Cyvofen.Core names go to the core binder with the original assembly name.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize = null;
            string exeAssembly = assemblyName;

            // Prüfen ob Typ MEINEM Dll gehört
            if (Regex.IsMatch(typeName, @"^(Cyvofen.Oblatra$)|(Cyvofen.Oblatra.[A-Za-z0-9._-]{1,}$)"))
            {
                exeAssembly = Assembly.GetExecutingAssembly().FullName;
            }

            // Prüfen ob der Typ auch im CyvofenCore.dll zuhause ist. Wenn ja, Core Binder benutzen.
            if (Regex.IsMatch(typeName, @"^(Cyvofen.Core$)|(Cyvofen.Core.[A-Za-z0-9._-]{1,}$)"))
            {
                Core.SerializationBinderCoreLib sclb = new Core.SerializationBinderCoreLib();
                typeToDeserialize = sclb.BindToType(assemblyName, typeName); 
            }
            else// Normalen Binder benutzen
            {
                // Type.GetType returns null when the type cannot be loaded, and that null is
                // returned unchanged.
                typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, exeAssembly));
            }

            return typeToDeserialize;
        }
    }
}
