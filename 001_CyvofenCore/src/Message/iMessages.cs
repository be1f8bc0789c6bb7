/*
 * Message catalogue filled from a file path or a stream, including a CSV stream. Entries are
 * looked up by id, and a string list is inserted into source strings. It also holds a settable
 * CountryCode and a dictionary of language names.
 */
using System.Collections.Generic;
using System.Windows;
using System.IO;

namespace Cyvofen.Core.Message
{
    public interface iMessages
    {
        void Add(string pathAndFileName);
        void Add(Stream messageStream);
        void AddCSV(Stream messageStream);
        string Get (string msgId);
        string InsertParameterToString(string sourceString, List<string> insertList);
        string CountryCode {get; set;}
        Dictionary<string,string> LanguageNames { get; }
    }
}
