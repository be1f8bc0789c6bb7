/*
 * Static NUnit helpers that any data item with bind fields can call to check its BindIndex and
 * BindTableName properties and their change events against the BIND_INDEX and BIND_TABLE_NAME
 * columns, all through the shared iDataItem_Tests routines.
 */
using NUnit.Framework;

using Cyvofen.Core.Interfaces;
namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public abstract class BindItemTest
    {
        public static void TestBindIndex(iDataItem cut)
        {
            // Tries both int extremes, starting from an expected default of 0.
            iDataItem_Tests.TestDataItemElement(cut, "BindIndex", "BIND_INDEX", 0, new object[] { int.MinValue, int.MaxValue });
        }
        public static void TestBindIndexChangedEvent(iDataItem cut)
        {
            iDataItem_Tests.TestDataItemElementEvents(cut,
                "BindIndex",
                "BIND_INDEX",
                "Event_BindIndexChanged",
                0,
                int.MaxValue);
        }

        public static void TestBindTableName(iDataItem cut)
        {
            // The expected default for the table name is an empty string.
            iDataItem_Tests.TestDataItemElement(cut,
                "BindTableName",
                "BIND_TABLE_NAME",
                string.Empty,
                new object[] {
                "teststring BindItem Table Name first Stage",
                "second testing of the Table name Binding" });
        }
        public static void TestBindTableNameChangedEvent(iDataItem cut)
        {
            iDataItem_Tests.TestDataItemElementEvents(cut,
                "BindTableName",
                "BIND_TABLE_NAME",
                "Event_BindTableNameChanged",
                string.Empty,
                "string for testing bindTablename event");
        }
    }
}
