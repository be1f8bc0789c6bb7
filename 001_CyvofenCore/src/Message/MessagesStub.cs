using System.IO;
using System.Collections.Generic;
using System;

namespace Cyvofen.Core.Message
{
    /// <summary>
    /// Decription:
    /// This Class is a fake implementation of the iMessageFor Testing. For Testing issue 44
    /// Is returns a spezified String in the Method Get. An the Method InsertParameterToString is used.
    /// The called Message Id can be seen in the MsgIds-liste.
    /// </summary>
    public class MessagesStub : iMessages
    {
        /// <summary>
        /// The fixed text Get returns for every id.
        /// </summary>
        string _Returnmessage;

        public string Returnmessage
        {
            get { return _Returnmessage; }
            set { _Returnmessage = value; }
        }        
        #region MsgIds

        /// <summary>
        /// Every id passed to Get, in call order and including duplicates, so a test can assert
        /// which messages were asked for.
        /// </summary>
        public List<string> AbgefragteIds
        {
            get { return _AbgefragteIds; }
        }
        List<string> _AbgefragteIds = new List<string>();
        #endregion MsgIds
        
        public MessagesStub(string returnmessage)
        {
            _Returnmessage = returnmessage;
        }

        #region Interface iMessages
        /// <summary>
        /// Always returns Returnmessage, whatever the id, and records the id first.
        /// </summary>
        public string Get(string msgId)
        {
            _AbgefragteIds.Add(msgId);
            return _Returnmessage;
        }

        public void Add(Stream messageStream)
        {
            throw new System.NotImplementedException();
        }

        public void Add(string pathAndFileName)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Uses the real Messages implementation, so parameter insertion behaves as in production
        /// while lookups stay fake.
        /// </summary>
        public string InsertParameterToString(string sourceString, List<string> insertList)
        {
            return new Messages().InsertParameterToString(sourceString, insertList);
        }

        public void AddCSV(Stream messageStream)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Language-related members and loading throw NotImplementedException, so a test touching
        /// them fails.
        /// </summary>
        public string CountryCode
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public Dictionary<string, string> LanguageNames
        {
            get { throw new System.NotImplementedException(); }
        }

        #endregion Interface iMessages
    }
}
