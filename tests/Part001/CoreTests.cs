using System;
using System.IO;
using System.Text;
using Cyvofen.Core;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part001
{
    [TestFixture]
    public class CoreTests
    {
        [Test]
        public void ProductKey_EmptyKeyIsDemo_MalformedKeysAreRefused()
        {
            ProductKeyValidation validation = new ProductKeyValidation();

            Assert.AreEqual(KeyType.DemoUse, validation.VerifyKey(""));
            Assert.AreEqual(KeyType.Invalid, validation.VerifyKey("not-a-product-key"));
            Assert.AreEqual(KeyType.Invalid, validation.VerifyKey("c9112ef8-00000000-00000000-00000000"));
            Assert.IsFalse(validation.IsKeyHashCorrect("c9112ef8-00000000-00000000-0000000"));
        }

        [Test]
        public void BinaryData_ErrorCarriesItsIdsAndTheTextOfTheEmbeddedResource()
        {
            BinaryData data = new BinaryData(new byte[] { 1, 2, 3 });

            FE_IndexOutOfRangeException ex = Assert.Throws<FE_IndexOutOfRangeException>(() => data.Add(new byte[] { 1 }, 5, 1));

            Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ex.error.ClassID);
            Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount, ex.error.MethodID);
            StringAssert.Contains("start index", ex.error.Message);
        }

        [Test]
        public void Messages_CsvTextsAreFoundByIdWithTheirParameters()
        {
            Messages messages = new Messages();
            messages.AddCSV(new MemoryStream(Encoding.UTF8.GetBytes("Message_Id;Message\nCyvofen_Id_Test_Value;Value %0\n")));

            string text = messages.Get("Cyvofen_Id_Test_Value");

            Assert.AreEqual("Value 7", messages.InsertParameterToString(text, new System.Collections.Generic.List<string> { "7" }));
        }
    }
}
