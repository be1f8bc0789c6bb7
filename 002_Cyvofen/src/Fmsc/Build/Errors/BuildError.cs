using System;
using System.Collections.Generic;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

#if UNIT
using NUnit.Framework;
using Cyvofen.Fmsc.Projects;
using System.IO;
#endif

namespace Cyvofen.Fmsc.Build.Errors
{
    public class BuildError: IBuildError
    {
        #region Member
        private IProjectCore _Project;
        private string _ObjectTableName;
        private int _ObjectIndex;
        private string _Id;
        private string _MessageId;
        private bool _IsWarning;
        #endregion


        #region Constructor

        public override bool Equals(object obj)
        {
            BuildError error = obj as BuildError;

            if (error == null)
                return false;

            if (!this.Id.Equals(error.Id))
                return false;

            if (!this.ObjectIndex.Equals(error.ObjectIndex))
                return false;

            if (!this.ObjectTableName.Equals(error.ObjectTableName))
                return false;

            if (!this.MessageId.Equals(error.MessageId))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }



        public BuildError(string id, string message, string objectTableName, int objectIndex, IProjectCore project)
        {
            _Id = id;
            _ObjectTableName = objectTableName;
            _ObjectIndex = objectIndex;
            _MessageId = message;
            _Project = project;
        }

        public BuildError(string id, string message, string objectTableName, int objectIndex, IProjectCore project, bool isWarning) : this(id, message, objectTableName, objectIndex, project)
        {
            _IsWarning = isWarning;
        }

        #endregion


        #region Properties

        public string ObjectTableName
        {
            get { return _ObjectTableName; }
        }

        public int ObjectIndex
        {
            get { return _ObjectIndex; }
        }

        public string Id
        {
            get { return _Id; }
        }

        public string MessageId
        {
            get { return _MessageId; }
        }

        public IProjectCore Project
        {
            get { return _Project; }
        }

        public override string ToString()
        {
            if (Messages.Global == null)
                return string.Empty;

            return Messages.Global.Get(_MessageId);
        }

        /// <summary>
        /// true, if it is a warning, false if it is an error
        /// </summary>
        public bool IsWarning
        {
            get { return _IsWarning; }
        }

        #endregion


#if UNIT
        [TestFixture]
        class TestBuildError
        {
            [Test]
            public void TestBuildError_Properties()
            {
                ProjectStubTemplate prj = new ProjectStubTemplate();
                Messages.Global = new MessageStub("erste testmeldung");
                BuildError error = new BuildError("Cyvofen_Id_something","Cyvofen_Id_Message-Id","ActivePort",4,prj);

                Assert.AreEqual("Cyvofen_Id_something", error.Id, "Id nicht korrekt");
                Assert.AreEqual("ActivePort", error.ObjectTableName, "Tabellenname nicht korrekt");
                Assert.AreEqual(4, error.ObjectIndex,"Object Index nicht korrekt");
                Assert.AreEqual("Cyvofen_Id_Message-Id", error.MessageId, "Falsche Message Id");
                Assert.AreEqual("erste testmeldung", error.ToString(), "Falsche Message");
                Assert.AreEqual(((MessageStub)Messages.Global).Test_Id, error.MessageId, "Falsche Id bei Message abgefragt");
                Assert.AreSame(prj, error.Project, "Falsches Project");

                prj = new ProjectStubTemplate();
                ((MessageStub)Messages.Global).Test_String = "eine andere nachricht";
                error = new BuildError("Cyvofen_Id_a-nother-msgId", "Cyvofen_Id_another-MessageId", "ATableName",4, prj);

                Assert.AreEqual("Cyvofen_Id_a-nother-msgId", error.Id, "Id nicht korrekt");
                Assert.AreEqual("ATableName", error.ObjectTableName, "Tabellenname nicht korrekt");
                Assert.AreEqual(4, error.ObjectIndex, "Object Index nicht korrekt");
                Assert.AreEqual("Cyvofen_Id_another-MessageId", error.MessageId, "Falsche Message");
                Assert.AreEqual("eine andere nachricht", error.ToString(), "Falsche Message Id");
                Assert.AreEqual(((MessageStub)Messages.Global).Test_Id, error.MessageId, "Falsche Id bei Message abgefragt");
                Assert.AreSame(prj, error.Project, "Falsches Project");
                Assert.IsFalse(error.IsWarning);
            }

            class MessageStub : iMessages
            {
                public string Test_Id;
                public string Test_String;

                public MessageStub(string message)
                {
                    Test_String = message;
                }

                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();
                }

                public void Add(Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                public string Get(string msgId)
                {
                    Test_Id = msgId;
                    return Test_String;
                }

                public string InsertParameterToString(string sourceString, System.Collections.Generic.List<string> insertList)
                {
                    throw new NotImplementedException();
                }


                public void AddCSV(System.IO.Stream messageStream)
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
                    get { throw new NotImplementedException(); }
                }
            }
        }
#endif
    }
}
