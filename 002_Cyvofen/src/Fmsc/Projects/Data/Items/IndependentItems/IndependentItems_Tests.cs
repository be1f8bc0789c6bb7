using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Shared checks for every class that implements IPositionItem. The class is built by
    /// reflection from the constructor arguments a test hands in (null for the parameterless
    /// constructor).
    /// </summary>
    public static class IPositionItem_Tests
    {
        /// <summary>
        /// A new item starts at 0/0, and X, Y and Position read back what was written.
        /// </summary>
        public static void SharedTestNewPositionItem(Type itemType, object[] constructorParameters)
        {
            IPositionItem cut = (IPositionItem)IndependentItemsTestHelper.Create(itemType, constructorParameters);

            Assert.AreEqual(0, cut.X, "X eines neuen Items ist nicht 0");
            Assert.AreEqual(0, cut.Y, "Y eines neuen Items ist nicht 0");

            cut.X = 5;
            cut.Y = 7;
            Assert.AreEqual(5, cut.X, "X wurde nicht übernommen");
            Assert.AreEqual(7, cut.Y, "Y wurde nicht übernommen");
            Assert.AreEqual(new GridPoint(5, 7), cut.Position, "Position passt nicht zu X und Y");

            cut.Position = new GridPoint(9, 11);
            Assert.AreEqual(9, cut.X, "X wurde über Position nicht übernommen");
            Assert.AreEqual(11, cut.Y, "Y wurde über Position nicht übernommen");
        }

        /// <summary>
        /// A loaded item takes X and Y from the given columns. With an expected error, loading
        /// without the X or the Y column must fail with that error.
        /// </summary>
        public static void SharedTestLoadPositionItem(Type itemType, object[] constructorParameters, Error expectedError)
        {
            IndependentItemsTestHelper.TestLoad(itemType, constructorParameters, expectedError,
                new string[] { PositionItemStd.ColumnNameX, PositionItemStd.ColumnNameY },
                item => new object[] { ((IPositionItem)item).X, ((IPositionItem)item).Y });
        }
    }

    /// <summary>
    /// Shared checks for every class that implements ISizeItem, built like in IPositionItem_Tests.
    /// </summary>
    public static class ISizeItem_Tests
    {
        /// <summary>
        /// A new item has width and height 0, and both read back what was written.
        /// </summary>
        public static void SharedTestNewSizeItem(Type itemType, object[] constructorParameters)
        {
            ISizeItem cut = (ISizeItem)IndependentItemsTestHelper.Create(itemType, constructorParameters);

            Assert.AreEqual(0, cut.Width, "Width eines neuen Items ist nicht 0");
            Assert.AreEqual(0, cut.Height, "Height eines neuen Items ist nicht 0");

            cut.Width = 4;
            cut.Height = 6;
            Assert.AreEqual(4, cut.Width, "Width wurde nicht übernommen");
            Assert.AreEqual(6, cut.Height, "Height wurde nicht übernommen");
        }

        /// <summary>
        /// A loaded item takes width and height from the given columns. With an expected error,
        /// loading without the width or the height column must fail with that error.
        /// </summary>
        public static void SharedTestLoadSizeItem(Type itemType, object[] constructorParameters, Error expectedError)
        {
            IndependentItemsTestHelper.TestLoad(itemType, constructorParameters, expectedError,
                new string[] { SizeItemStd.ColumnNameWidth, SizeItemStd.ColumnNameHeight },
                item => new object[] { ((ISizeItem)item).Width, ((ISizeItem)item).Height });
        }
    }

    internal static class IndependentItemsTestHelper
    {
        /// <summary>
        /// A copy of the columns, of the same array or collection type, lacking the named one.
        /// </summary>
        private static object without(object columns, string columnName)
        {
            var kept = ((IEnumerable<IDataItemElement>)columns).Where(e => e.Name != columnName).ToList();
            Array array = columns as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), kept.Count);
                for (int i = 0; i < kept.Count; i++)
                {
                    copy.SetValue(kept[i], i);
                }
                return copy;
            }
            return new System.Collections.ObjectModel.ObservableCollection<IDataItemElement>(kept);
        }

        internal static object Create(Type itemType, object[] constructorParameters)
        {
            try
            {
                return Activator.CreateInstance(itemType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, constructorParameters, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The first constructor argument holds the columns (an array or a collection of
        /// IDataItemElement); the values read from the item must equal those of the named columns.
        /// </summary>
        internal static void TestLoad(Type itemType, object[] constructorParameters, Error expectedError, string[] columnNames, Func<object, object[]> readValues)
        {
            var elements = ((IEnumerable<IDataItemElement>)constructorParameters[0]).ToList();

            object cut = Create(itemType, constructorParameters);
            object[] values = readValues(cut);
            for (int i = 0; i < columnNames.Length; i++)
            {
                Assert.AreEqual(elements.First(e => e.Name == columnNames[i]).Value, values[i], "Wert der Spalte " + columnNames[i] + " wurde nicht geladen");
            }

            if (expectedError == null)
            {
                return;
            }

            foreach (string missingColumn in columnNames)
            {
                object[] parameters = (object[])constructorParameters.Clone();
                parameters[0] = without(constructorParameters[0], missingColumn);

                FE_ErrorException thrown = null;
                try
                {
                    Create(itemType, parameters);
                }
                catch (FE_ErrorException e)
                {
                    thrown = e;
                }
                Assert.IsNotNull(thrown, "Laden ohne Spalte " + missingColumn + " muss fehlschlagen");
                ErrorTestFramework.TestError(thrown, expectedError);
            }
        }
    }
}
