/*
 * Resolves base objects by id through the iBaseObjectProvider given to the constructor, returning
 * whatever that provider's Find yields. A nested NUnit fixture checks ById against a stub provider
 * backed by a list. It covers the not-found case and checks that the exact stored instance comes
 * back.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public class VerificationGetBaseObject : iProjectGetBaseObject
    {
        iBaseObjectProvider _BaseObjectProvider;
        public VerificationGetBaseObject(iBaseObjectProvider baseObjectProvider)
        {
            _BaseObjectProvider = baseObjectProvider;
        }


        public iBaseObject FromProjectObject(iId_Item pObjectitem)
        {
            throw new NotImplementedException();
        }

        public iBaseObject FromTable(string TableName, int Index)
        {
            throw new NotImplementedException();
        }

        public iBaseObject FromActivePort(iActivePort aport)
        {
            throw new NotImplementedException();
        }

        public iBaseObject FromActivePort_ByIndex(int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds no checks or caching of its own, so a null or unknown id behaves exactly as the
        /// provider's Find does.
        /// </summary>
        public IBaseIdObject ById(string id)
        {
            return _BaseObjectProvider.Find(id);
        }
        [TestFixture()]
        private class Test_VerificationGetBaseObject
        {
            [Test()]
            public void ById_Test()
            {
                bopStub bop = new bopStub();
                VerificationGetBaseObject uut = new VerificationGetBaseObject(bop);
                const string tID = "TestId";

                // The stub's list is still empty, so Find returns null.
                Assert.IsNull(uut.ById(tID), "Es sollte nichts gefunden werden");

                BaseObjectStubTemplate bo1 = new BaseObjectStubTemplate();
                const string bo1id = "TestId1";
                bo1.Id = bo1id;
                BaseObjectStubTemplate bo2 = new BaseObjectStubTemplate();
                const string bo2id = "TestId2";
                bo2.Id = bo2id;

                bop._AllBaseObjects.Add(bo1);
                bop._AllBaseObjects.Add(bo2);


                IBaseIdObject resultbo = uut.ById(bo1id);

                Assert.IsNotNull(resultbo, "Es sollte ein BaseIdObject gefunden werden");
                // AreSame checks reference identity, so ById must pass the provider's object
                // through unchanged.
                Assert.AreSame(bo1, resultbo, "Falsches objekt gefunden");

                resultbo = uut.ById(bo2id);
                Assert.IsNotNull(resultbo, "Es sollte ein BaseIdObject gefunden werden");
                Assert.AreSame(bo2, resultbo, "Falsches objekt gefunden");
            }

            private class bopStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// Public so the test can add objects after the stub has been handed to the unit
                /// under test.
                /// </summary>
                public List<IBaseIdObject> _AllBaseObjects = new List<IBaseIdObject>();

                /// <summary>
                /// Matches by Id with string equality and returns the first hit, or null when there
                /// is none; Exists and Find each scan the list.
                /// </summary>
                public override IBaseIdObject Find(string baseObjectID)
                {
                    if (_AllBaseObjects.Exists(bo => bo.Id == baseObjectID) == true)
                        return _AllBaseObjects.Find(bo => bo.Id == baseObjectID);

                    return null;
                }

            }
        }
    }
}
