/*
 * NUnit tests checking that an Id_Item returns the base object whose Id it refers to. Nested stubs
 * supply a base object with a settable Id, a provider that finds objects by scanning
 * AllBaseObjects, a project that only exposes that provider, and an app configuration with a fixed
 * entry list. Test1 builds the item straight from the base object. It sets the global Messages and
 * ApplicationConfig.Instanz before it creates a MainProject. Test2 builds the item from data
 * elements whose ID column holds "TestID" and expects GetBase to return the provider's matching
 * object.
 */
using System.Collections.Generic;
using System.Linq;

using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System.Windows;

using Cyvofen.Core.Message;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Logging;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    [TestFixture]
    class Test_Id_Item
    {
        #region Stubs

        /// <summary>
        /// Concrete subclass offering both Id_Item construction paths, always with DataItemElement
        /// as the element type.
        /// </summary>
        class IdItemStub : Id_Item
        {
            public IdItemStub(iBaseObject baseObject) : base(baseObject, typeof(DataItemElement))
            {
            }

            public IdItemStub(DataItemElement[] dataItemElements, iProject project) : base(dataItemElements, project, typeof(DataItemElement))
            {
            }
        }
        /// <summary>
        /// Only Id is overridden, backed by a field so each test can set it.
        /// </summary>
        class BaseObjectStub : BaseObjectStubTemplate
        {
            private string _Id;

            public override string Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
        }
        class BaseObjectProviderStub : BaseObjectProviderStubTemplate
        {
            private iBaseObject[] _AllBaseObjects;
            public override iBaseObject[] AllBaseObjects
            {
                get { return _AllBaseObjects; }
                set { _AllBaseObjects = value; }
            }

            /// <summary>
            /// Linear scan returning the first object whose Id equals the argument, or null when
            /// none matches.
            /// </summary>
            public override IBaseIdObject Find(string baseObjectID)
            {
                foreach (var item in AllBaseObjects)
                {
                    if (item.Id == baseObjectID)
                    {
                        return item;
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// The provider passed in is the only thing this project supplies; everything else comes
        /// from the empty template.
        /// </summary>
        class ProjectStub : ProjectStubTemplateEmpty
        {
            public ProjectStub(iBaseObjectProvider baseObjectProvider)
            {
                BaseObjectProvider = baseObjectProvider;
            }

            public override iBaseObjectProvider BaseObjectProvider            
            {
                get;
                set;
            }

        }
        /// <summary>
        /// Entrys hands out the public list itself, so the tests can fill it through an object
        /// initializer.
        /// </summary>
        class appConfigStub: AppConfigStubTemplateEmpty
        {
            public List<Entry> Test_Entries = new List<Entry>();
            
            public override List<Entry> Entrys
            {
                get
                {
                    return Test_Entries;
                }
            }
        }
        #endregion


        [Test]
        public void Test1_GetRootBase()        
        {
            Messages.Global = new MessagesStub("m");

            // The nested collection initializer calls Add on the existing Test_Entries list rather
            // than replacing it, leaving two entries: page height "15" and page width "16".
            ApplicationConfig.Instanz = new appConfigStub()
            {
                Test_Entries = { new Entry("Workspace_PageHeightCurrent","15"),
                new Entry("Workspace_PageWidthCurrent","16")}
            };

            BaseObjectStub objectStub = new BaseObjectStub();            
            objectStub.Id = "TestID";
            BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
            baseObjectProviderStub.AllBaseObjects = new iBaseObject[] { objectStub };
            
            
            // The item is created from the base object directly, and Project is assigned
            // afterwards; the same provider stub fills both provider arguments of MainProject.
            IdItemStub idItemStub = new IdItemStub(objectStub);
            idItemStub.Project = new MainProject( baseObjectProviderStub, baseObjectProviderStub, null , new Size(), new Log(LoggingLevel.ALL) );

            // AreSame checks reference identity, not value equality.
            Assert.AreSame(objectStub, idItemStub.GetBase(), "Die beiden übergebenen Objekt-Zeiger schauen nicht auf das gleiche Objekt");           
        }

        [Test]
        public void Test2_GetRootBase()
        {
            // Elements INDEX 0, STATUS "" and ID "TestID"; the ID value is what must match
            // objectStub.Id for the lookup to succeed.
            DataItemElement[] dataItemElements = new DataItemElement[] { new DataItemElement("INDEX", 0), new DataItemElement("STATUS", ""), new DataItemElement("ID", "TestID") };
                        
            BaseObjectStub objectStub = new BaseObjectStub();           
            objectStub.Id = "TestID";
            
            BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();
            baseObjectProviderStub.AllBaseObjects = new iBaseObject[] { objectStub };
            
            ProjectStub projectStub = new ProjectStub(baseObjectProviderStub);
            // Here ProjectStub stands in for MainProject, so only the provider path is exercised.
            IdItemStub idItemStub = new IdItemStub(dataItemElements, projectStub);

            BaseObjectStub result = (BaseObjectStub)idItemStub.GetBase();

            //Prüfe ob wir überhaupt das BaseObject-Provider-Objekt abfragen.
            Assert.AreSame(objectStub, result, "Die beiden übergebenen Objekt-Zeiger schauen nicht auf das gleiche BaseObject");
            // After the lookup, the provider array must still hold exactly the one stub, with Id
            // "TestID".
            Assert.AreEqual(1, baseObjectProviderStub.AllBaseObjects.Length, "Zu oft oder gar nicht abgefragt");
            Assert.AreEqual("TestID", baseObjectProviderStub.AllBaseObjects[0].Id, "Falsche ID am BaseObjectprovider abgefragt");   
        }
    }
}
