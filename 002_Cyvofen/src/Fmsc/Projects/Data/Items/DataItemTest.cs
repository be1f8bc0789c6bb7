/*
 * Runs the shared iDataItem_Tests checks against DataItem twice: once default-constructed with no
 * project, and once built from four named elements and bound to a project stub. A second test
 * expects null elements to raise FE_ErrorException.
 */
using System;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;



namespace Cyvofen.Fmsc.Projects.Data.Items
{
    [TestFixture]
    public class DataItemTest
    {
        [Test]
        public void Test_iDataItem_Implementation()
        {
            iDataItem cut = new DataItem();
            // With a null project, the auto-update check creates and assigns its own stub.
            iDataItem_Tests.Test_iDataItem(cut, null);



            iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
            // Element names must stay unique, or the duplicate check fails.
            cut = new DataItem(new DataItemElement[]{
                    new DataItemElement(iDataItem_statics.ColumnName_Index,"Cyvofen_Id_test"),
                    new DataItemElement("WhatEver",new object()),
                    new DataItemElement("TestElement2_string","inhalt"),
                    new DataItemElement("230r9fjr", new object()),},(iProject)project);
            iDataItem_Tests.Test_iDataItem(cut,project);

        }

        [Test]
        public void Konstruktor_Nullelements()
        {
            try
            {
                // The casts select the overload taking an element array and a project.
                iDataItem cut = new DataItem((IDataItemElement[])null,(iProject)null);
                // Assert.Fail's exception is also caught below and fails the type check, so the
                // test still fails when no exception occurs.
                Assert.Fail("Übergabe von null muss zur Exception führen");
            }
            catch(Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException),e,"Exception ist keine Cyvofen exception");
            }

        }

    }
}
