/*
 * Serves as a configurable iMessages test double. Get looks ids up in a list of id-text pairs and
 * records every id asked for. InsertParameterToString records its arguments and returns the source
 * with each parameter appended after a plus sign. The other members throw NotImplementedException.
 */
using Cyvofen.Core.Message;
using System.Collections.Generic;
using System.IO;
using System;

namespace Cyvofen.Core.Message
{
    public class MessagesStubTemplate : iMessages
    {
        List<string> _AbgefragteMsgIds = new List<string>();

        public MessagesStubTemplate()
        {
            IdAndMsgPairs = new List<KeyValuePair<string, string>>();
        }
        public MessagesStubTemplate(List<KeyValuePair<string, string>> idAndMsgPairs)
        {
            // The caller's list itself is stored, so pairs the test adds later are also seen by
            // Get.
            IdAndMsgPairs = idAndMsgPairs;
        }

        /// <summary>
        /// Die Pairs werden von der Methode "Get" abgefragt.
        /// Die Key-Namen entsprechen den Bezeichnungen im iMessages-Interface
        /// </summary>
        public List<KeyValuePair<string,string>> IdAndMsgPairs
        {
            get;
            set;
        }

        public List<string> AbgefragteMsgIds
        {
            get{ return _AbgefragteMsgIds;}
        }

        public Dictionary<string,List<string>> Test_MessageInsertList = new Dictionary<string,List<string>>();

        #region Interface

        public virtual void Add(string pathAndFileName)
        {
            throw new NotImplementedException();
        }

        public void Add(Stream messageStream)
        {
            throw new NotImplementedException();
        }

        public string Get(string msgId)
        {
            // The id is recorded before the lookup, so unknown ids also appear in
            // AbgefragteMsgIds.
            _AbgefragteMsgIds.Add(msgId);
            // The search is linear and the first pair with an equal key wins. Unknown ids return
            // an empty string.
            foreach (KeyValuePair<string, string> pair in IdAndMsgPairs)
            {
                if (pair.Key == msgId)
                    return pair.Value;
            }
            return string.Empty;
        }

        public virtual string InsertParameterToString(string sourceString, List<string> insertList)
        {
            // Dictionary.Add throws ArgumentException when the same sourceString is passed twice
            // on one instance.
            Test_MessageInsertList.Add(sourceString, insertList);
            foreach (string s in insertList)
            {
                // For "Hello" and ["a","b"] the result is "Hello+a+b", and an empty insertList
                // returns the source unchanged.
                sourceString += "+" + s;
            }
            return sourceString;
        }

        public void AddCSV(Stream messageStream)
        {
            throw new NotImplementedException();
        }

        public string CountryCode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public Dictionary<string, string> LanguageNames
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion Interface
    }
}
