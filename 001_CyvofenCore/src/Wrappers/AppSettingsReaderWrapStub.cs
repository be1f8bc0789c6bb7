/*
 * Stands in for an app settings reader and returns preset values for four known key and type
 * pairs. Each call is logged in order, and the flags show which known keys were read, so a test
 * can set the values and check the lookups.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Wrappers
{
    public class AppSettingsReaderWrapStub : IAppSettingsReader
    {
        public bool ValueFirstSytemRun = false;
        public bool IsValueFirstSytemRunCalled = false;

        public string ValueLanguage = "en";
        public bool IsValueLanguageCalled = false;

        public string ValuePathTemp = @"\Temp";
        public bool IsValuePathTempCalled = false;

        public string ValuePathSevenZip = @"c:\some\fake\path";
        public bool IsValuePathSevenZipCalled = false;

        /// <summary>
        /// Every call adds its key here, known or not, so the list shows how many lookups happened
        /// and in what order.
        /// </summary>
        public List<string> GetValuesCalled = new List<string>();

        public object GetValue(string key, Type type)
        {
            object returnValue = null;

            // Both the key and the type must match, and the comparison is case-sensitive. For
            // example, GetValue("Language", typeof(bool)) goes to the else branch, logs
            // "Language", leaves IsValueLanguageCalled false and returns null.
            if (key == "FirstSystemRun" && type == typeof(bool))
            {
                GetValuesCalled.Add("FirstSystemRun");
                IsValueFirstSytemRunCalled = true;
                returnValue = ValueFirstSytemRun;
            }
            else if (key == "Language" && type == typeof(string))
            {
                GetValuesCalled.Add("Language");
                IsValueLanguageCalled = true;
                returnValue = ValueLanguage;
            }
            else if (key == "PathTemp" && type == typeof(string))
            {
                GetValuesCalled.Add("PathTemp");
                IsValuePathTempCalled = true;
                returnValue = ValuePathTemp;
            }
            else if (key == "pathSevenZip" && type == typeof(string))
            {
                GetValuesCalled.Add("pathSevenZip");
                IsValuePathSevenZipCalled = true;
                returnValue = ValuePathSevenZip;
            }
            else
            {
                GetValuesCalled.Add(key);
            }

            // Any unknown key or mismatched type returns null.
            return returnValue;
        }  
    }
}
