using System.Collections.Generic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    public class PassiveCombinationOutput : PassiveBaseContent, IPassiveCombinationOutput
    {
        public static readonly string Table_Name = "PassiveCombinationOutputs";

        public static readonly string _ColumnName_DataType = "DATA_TYPE";

        iBaseObject _BaseObject;

        DataItemElement _ItemDataType;

        public PassiveCombinationOutput(iBaseObject baseObject)
            : base(baseObject, typeof(DataItemElement))
        {
            _BaseObject = baseObject;
            _ItemDataType = new DataItemElement(_ColumnName_DataType, _BaseObject.Ports[0].Connectors[0].DataType.ToString());
            _pItemsList.Add(_ItemDataType);
            _pTableName = Table_Name;
        }

        public PassiveCombinationOutput(DataItemElement[] initElements, Project correspondingProject)
            : base(initElements, correspondingProject, typeof(DataItemElement))
        {
            foreach (DataItemElement item in _pItemsList)
            {
                if (item.Name == _ColumnName_DataType)
                {
                    _ItemDataType = item;
                }

                if (_ItemDataType != null)
                {
                    break;
                }
            }

            if (_ItemDataType == null)
            {
                throw new System.ArgumentException("The data type element is missing.", "initElements");
            }

            _pTableName = Table_Name;
        }

        public override IUpdateResult UpdateHelperPre_All()
        {
            UpdateResult myresult = new UpdateResult();

            if (this.ToDelete == true)
            {
                myresult.AddedOrRemovedPassiveCombinationOutputs = new List<IPassiveCombinationOutput> { this };
                List<iDataItem> aufzuraeumen = new List<iDataItem>();

                aufzuraeumen.AddRange(Ports);
                aufzuraeumen.AddRange(_GebundenesProject.Get.PassiveText.ByBinding(this.TableName, this.Index));

                foreach (iDataItem item in aufzuraeumen)
                {
                    item.ToDelete = true;
                }

                if (aufzuraeumen.Count > 0)
                {
                    myresult.Merge(_GebundenesProject.Update(aufzuraeumen.ToArray(), false));
                }

                myresult.FireEvent_CombinationOutputListChanged = true;
            }

            if (Index == 0)
            {
                this.DataType = _BaseObject.Ports[0].Connectors[0].DataType.ToString();
            }

            return myresult;
        }

        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            if (myResult.StatusChanged)
            {
                foreach (iPassivePort port in Ports)
                {
                    this.Status.Merge(port.Status);
                }


            }

            if (myResult.NewItemAdded)
            {
                myResult.Merge(_GebundenesProject.Update(this.Texts.ToArray(), false));
                myResult.FireEvent_CombinationOutputListChanged = true;
                myResult.AddedOrRemovedPassiveCombinationOutputs = new List<IPassiveCombinationOutput> { this };
            }

            if (myResult.StatusChanged || myResult.NewItemAdded)
            {
                myResult.Merge(_GebundenesProject.Update(this.Ports.ToArray(), false));
            }

            return myResult;
        }

        public string DataType
        {
            get
            {
                return (string)_ItemDataType.Value;
            }
            set
            {
                _ItemDataType.Value = value;
            }
        }

        #region TEST
#if DEBUG
        [NUnit.Framework.TestFixture]
        private class PassiveCombinationOutputTest
        {
            [NUnit.Framework.Test]
            public void Test_PassiveCombinationOutput_UpdateHelperPost_This()
            {
                BaseObjectStub baseObjectStub = new BaseObjectStub();
                baseObjectStub._Baseportlist.Add(new BasePortStub());
                baseObjectStub._Baseportlist.Add(new BasePortStub());
                baseObjectStub._BaseTextList.Add(new BaseTextStub());
                baseObjectStub._BaseTextList.Add(new BaseTextStub());

                ((BasePortStub)baseObjectStub._Baseportlist[0]).Id = "Cyvofen_Id_cut";
                ((BasePortStub)baseObjectStub._Baseportlist[1]).Id = "Cyvofen_Id_cut_1";

                ((BaseTextStub)baseObjectStub._BaseTextList[0]).Id = "Cyvofen_Id_cut";
                ((BaseTextStub)baseObjectStub._BaseTextList[1]).Id = "Cyvofen_Id_cut_1";

                PassiveCombinationOutput passiveItemBaseout = new PassiveCombinationOutput(baseObjectStub);
                ProjectStub projectStub = new ProjectStub();
                passiveItemBaseout.Project = projectStub;

                UpdateResult mergedResult = new UpdateResult();
                UpdateResult myResult = new UpdateResult();

                IUpdateResult result0 = passiveItemBaseout.UpdateHelperPost_This(myResult, mergedResult);

                NUnit.Framework.Assert.AreEqual(0, projectStub.countUpdate, "Obwohl nicht zu updaten war wurde Update(iDataItem itemToUpdate) aufgerufen");
                NUnit.Framework.Assert.AreEqual(0, projectStub.countUpdateList, "Obwohl nicht zu updaten war wurde Update(iDataItem[] itemsToUpdate) aufgerufen");
                NUnit.Framework.Assert.AreSame(myResult, result0, "Es wird nicht das übergebene myresult zurückgegeben");
                NUnit.Framework.Assert.AreEqual(new UpdateResult(), myResult, "myresult wurde fälschlicherweiße manipuliert");
                NUnit.Framework.Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");



                //Status - Merge

                mergedResult = new UpdateResult();
                myResult = new UpdateResult();
                passiveItemBaseout = new PassiveCombinationOutput(baseObjectStub);
                projectStub = new ProjectStub();
                passiveItemBaseout.Project = projectStub;

                StatusStub statusStub = new StatusStub();

                passiveItemBaseout._Status = statusStub;
                myResult.StatusChanged = true;

                result0 = passiveItemBaseout.UpdateHelperPost_This(myResult, mergedResult);

                UpdateResult myResultSoll0 = new UpdateResult();
                myResultSoll0.StatusChanged = true;

                NUnit.Framework.Assert.AreEqual(0, projectStub.countUpdate, "Obwohl keine Einzelupdate benutzt werden soll wurde Update(iDataItem itemToUpdate) aufgerufen");
                NUnit.Framework.Assert.AreEqual(1, projectStub.countUpdateList, "Update(iDataItem[] itemsToUpdate) muß einmal aufgerufen werden um die PassivePort gegen das Project upzudaten");
                NUnit.Framework.Assert.AreSame(myResult, result0, "Es wird nicht das übergebene myresult zurückgegeben");
                NUnit.Framework.Assert.AreEqual(myResultSoll0, myResult, "myresult wurde fälschlicherweiße manipuliert");
                NUnit.Framework.Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");

                NUnit.Framework.Assert.AreEqual(2, projectStub.updateList.Count, "Es wurden zuviele oder zu wenige PassivePorts gegen das Project upgedated");

                bool found = false;

                foreach (PassivePort port in passiveItemBaseout.Ports)
                {

                    found = false;
                    foreach (Status statusStubComparer in statusStub.TestStatusList)
                    {
                        if (ReferenceEquals(statusStubComparer, port.Status))
                        {
                            NUnit.Framework.Assert.IsFalse(found, "Ein PassivePort Status wurde mehrmals gemerged");
                            found = true;
                        }
                    }
                    NUnit.Framework.Assert.IsTrue(found, "ein PassivePort Status wurde nicht gemerget");


                    found = false;
                    foreach (iDataItem itemToUpdate in projectStub.updateList)
                    {
                        if (ReferenceEquals(port, itemToUpdate))
                        {
                            NUnit.Framework.Assert.IsFalse(found, "Ein PassivePort wurde mehrmals upgedated");
                            found = true;
                        }
                    }

                    NUnit.Framework.Assert.IsTrue(found, "ein PassivePort wurde nicht upgedated");
                }




                //New Items
                
                mergedResult = new UpdateResult();
                myResult = new UpdateResult();
                passiveItemBaseout = new PassiveCombinationOutput(baseObjectStub);
                projectStub = new ProjectStub();
                passiveItemBaseout.Project = projectStub;

                statusStub = new StatusStub();

                passiveItemBaseout._Status = statusStub;
                myResult.NewItemAdded = true;

                result0 = passiveItemBaseout.UpdateHelperPost_This(myResult, mergedResult);

                UpdateResult myResultSoll = new UpdateResult();
                myResultSoll.NewItemAdded = true;
                myResultSoll.FireEvent_CombinationOutputListChanged = true;

                NUnit.Framework.Assert.AreEqual(0, projectStub.countUpdate, "Obwohl keine Einzelupdate benutzt werden soll wurde Update(iDataItem itemToUpdate) aufgerufen");
                NUnit.Framework.Assert.AreEqual(2, projectStub.countUpdateList, "Update(iDataItem[] itemsToUpdate) muß zweimal aufgerufen werden, einmal um die PassivePort gegen das Project upzudaten und zum zweiten mal um die PassiveTexts upzudaten");
                NUnit.Framework.Assert.AreSame(myResult, result0, "Es wird nicht das übergebene myresult zurückgegeben");
                NUnit.Framework.Assert.AreEqual(myResultSoll, myResult, "myresult wurde fälschlicherweiße manipuliert");
                NUnit.Framework.Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");

                NUnit.Framework.Assert.AreEqual(4, projectStub.updateList.Count, "Es wurden zuviele oder zu wenige DataItems gegen das Project upgedated");

                found = false;

                foreach (PassivePort port in passiveItemBaseout.Ports)
                {

                    found = false;
                    foreach (iDataItem itemToUpdate in projectStub.updateList)
                    {
                        if (ReferenceEquals(port, itemToUpdate))
                        {
                            NUnit.Framework.Assert.IsFalse(found, "Ein PassivePort wurde mehrmals upgedated");
                            found = true;
                        }
                    }

                    NUnit.Framework.Assert.IsTrue(found, "ein PassivePort wurde nicht upgedated");
                }

                found = false;

                foreach (PassiveText text in passiveItemBaseout.Texts)
                {

                    found = false;
                    foreach (iDataItem itemToUpdate in projectStub.updateList)
                    {
                        if (ReferenceEquals(text, itemToUpdate))
                        {
                            NUnit.Framework.Assert.IsFalse(found, "Ein PassiveText wurde mehrmals upgedated");
                            found = true;
                        }
                    }

                    NUnit.Framework.Assert.IsTrue(found, "ein PassiveText wurde nicht upgedated");
                }
            }








            class BaseConnectorStub : BaseConnectorStubTemplate
            {
                public BaseConnectorStub()
                {
                    DataType = BaseConnectorDataType.Message;
                }
            }

            class BasePortStub : BasePortStubTemplate
            {
                public BasePortStub()
                {
                    var connectors = new BaseConnectorStub[1];
                    connectors[0] = new BaseConnectorStub();
                    Connectors = connectors;
                }
            }

            class BaseObjectStub : BaseObjectStubTemplate
            {
                public List<iBasePort> _Baseportlist = new List<iBasePort>();
                public List<iBaseText> _BaseTextList = new List<iBaseText>();

                public BaseObjectStub()
                    : base()
                { }

                public override iBasePort[] Ports
                {
                    get
                    {
                        return this._Baseportlist.ToArray();
                    }
                }

                public override iBaseText[] Texts
                {
                    get
                    {
                        return this._BaseTextList.ToArray();
                    }
                }
            }

            class BaseTextStub : BaseTextStubTemplate
            {
                public BaseTextStub()
                    : base()
                { }
            }

            class ProjectStub : ProjectStubTemplateEmpty
            {
                public int countUpdate = 0;
                public int countUpdateList = 0;
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    countUpdate++;
                    return updateResultForUpdate;
                }

                public override IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    countUpdateList++;
                    foreach (iDataItem item in itemsToUpdate)
                    {
                        updateList.Add(item);
                    }

                    return updateResultForUpdate;
                }

                public override IUpdateResult Update(iDataItem[] itemsToUpdate, bool noRecursion)
                {
                    countUpdateList++;
                    foreach (iDataItem item in itemsToUpdate)
                    {
                        updateList.Add(item);
                    }

                    return updateResultForUpdate;
                }

                public List<iDataItem> updateList = new List<iDataItem>();

                public UpdateResult updateResultForUpdate = new UpdateResult();
            }

            class StatusStub : iStatus
            {
                public void ClearChangedFlags()
                {
                    throw new System.NotSupportedException();
                }

                public bool Contains(iStatus status)
                {
                    throw new System.NotSupportedException();
                }

                public string GetActualStatusString()
                {
                    throw new System.NotSupportedException();
                }

                public bool HasChanges
                {
                    get { throw new System.NotSupportedException(); }
                }

                public int MergeCount = 0;

                public void Merge(iStatus oldStatus)
                {
                    MergeCount++;
                    TestStatusList.Add(oldStatus);
                }

                public string NewStatusString
                {
                    get { throw new System.NotSupportedException(); }
                }

                public bool Status_ConnectionAllowed
                {
                    get
                    {
                        throw new System.NotSupportedException();
                    }
                    set
                    {
                        throw new System.NotSupportedException();
                    }
                }

                public bool Status_ConnectionNotAllowed
                {
                    get
                    {
                        throw new System.NotSupportedException();
                    }
                    set
                    {
                        throw new System.NotSupportedException();
                    }
                }

                public bool Status_Highlight
                {
                    get
                    {
                        throw new System.NotSupportedException();
                    }
                    set
                    {
                        throw new System.NotSupportedException();
                    }
                }

                public bool Status_Normal
                {
                    get
                    {
                        throw new System.NotSupportedException();
                    }
                    set
                    {
                        throw new System.NotSupportedException();
                    }
                }

                public bool Status_Select
                {
                    get
                    {
                        throw new System.NotSupportedException();
                    }
                    set
                    {
                        throw new System.NotSupportedException();
                    }
                }

                public List<iStatus> TestStatusList = new List<iStatus>();
            }

        }
#endif
        #endregion


    }
}
