/*
 * Declares a serializable file held in a container, with its name, data stream, date, size, hash
 * and optional info strings, a way to write itself to a stream, and a Changed event that passes
 * the sender.
 */
using System;
using System.IO;
using System.Runtime.Serialization;


namespace Cyvofen.Core.FileContainer
{
    public delegate void FileContainerItemChanged_Delegate(Object sender);

    public interface IFileContainerItem : ISerializable
    {
        event FileContainerItemChanged_Delegate Changed;

        void AddToStream(Stream stream);

        String Name { get; set; }

        Stream FileStream { get; set; }

        DateTime Datum { get; set; }

        long size { get; }

        byte[] Hash { get; } 

        string[] OptionaleInfo { get; set; }
    }
}
