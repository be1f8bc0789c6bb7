using System.Data;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Model
{
    /// <summary>
    /// The project model (002 Projects): undo over the project data set.
    /// </summary>
    [TestFixture]
    public class ProjectModelTests
    {
        [Test]
        public void Undo_OfProjectRows_RestoresChangedAndDeletedRowsAndRedoAppliesThemAgain()
        {
            DataSet dataSet = new ProjectDataSet();
            DataTable devices = dataSet.Tables["PassiveDevices"];
            Undo undo = new Undo(5);
            undo.SetDataSetConnection(dataSet);
            DataRow device = devices.NewRow();
            device["ID"] = "Cyvofen_Id_Dev_0_Master";
            device["DEVICE_NR"] = 0;
            device["STATUS"] = "";
            devices.Rows.Add(device);
            int index = (int)device["INDEX"];

            undo.NextUndoIndex();
            UndoData before = new UndoData(index, devices.TableName, device);
            device["DEVICE_NR"] = 3;
            undo.ElementChanged(before, new UndoData(index, devices.TableName, device));

            undo.NextUndoIndex();
            undo.ElementDeleted(new UndoData(index, devices.TableName, device));
            devices.Rows.Remove(device);

            undo.MakeUndo();
            DataRow restored = devices.Rows.Find(index);
            Assert.IsNotNull(restored, "deleted row is back under its index");
            Assert.AreEqual("Cyvofen_Id_Dev_0_Master", restored["ID"]);
            Assert.AreEqual(3, restored["DEVICE_NR"]);

            undo.MakeUndo();
            Assert.AreEqual(0, devices.Rows.Find(index)["DEVICE_NR"], "change is undone");

            undo.MakeRedo();
            Assert.AreEqual(3, devices.Rows.Find(index)["DEVICE_NR"], "change is applied again");
            undo.MakeRedo();
            Assert.IsNull(devices.Rows.Find(index), "deletion is applied again");
        }
    }
}
