using System.Collections.Generic;
using System.IO;
using System.Data;

namespace Cyvofen.Core.Binary
{
    /// <summary>
    /// Builds hex-dump tables with one "Adresse" column plus 16 byte columns. Each row holds 16
    /// bytes starting at the address shown in its first cell.
    /// </summary>
    public static class Table
    {
        /// <summary>
        /// Generiert eine aus einem Stream eine Datatable
        /// </summary>
        /// <param name="InputStream">Stream</param>
        /// <returns>Gefüllte Datentabelle</returns>
        public static DataTable generateDataTable(Stream InputStream)
        {
            // Erstelle einen neue Datatable zum Speichern von Array
            DataTable dt = new DataTable("Daten");

            // Erstelle Neue Spalten im Format üblicher C-Code, erste ist die Adresse, dann die restlichen...
            dt.Columns.Add("Adresse");
            // A byte counter is enough here because the loop only runs from 0 to 15.
            byte i;
            for (i = 0; i < 16; i++)
            {
                // Stream tables name their columns "0x0".."0xF", while the BinaryData and list
                // overloads use "0".."F". Code that reads columns by name must use the matching
                // form.
                dt.Columns.Add(new DataColumn(string.Format("0x{0:X1}", i)));
            }

            // Fülle Tabelle mit Werten, pos isr die länge des Arrays

            int pos = 0;
            // Reading starts at the stream's current position, but the addresses and the length
            // check count from 0. The stream should therefore be at position 0, and it must
            // support Length.
            while (pos < InputStream.Length)
            {
                // Each call adds one row and returns the next offset. For example, 40 bytes give
                // rows at 0x00000000, 0x00000010 and 0x00000020, and the last row fills only 8
                // cells.
                pos = neueReihe(dt, InputStream, pos);
            }

            return dt;
        }

        /// <summary>
        /// Erstelle eine neue Reihe mit 16 Bytes
        /// </summary>
        /// <param name="dt">Tabelle in der eine neue Reihe erzeugt wird</param>
        /// <param name="InputStream">Eingangsstream</param>
        /// <param name="pos">Position zum Ausschnitt</param>
        /// <returns>Neue Position</returns>
        private static int neueReihe(DataTable dt, Stream InputStream, int pos)
        {
            DataRow neu = dt.NewRow();

            // The address is the byte offset in 8 hex digits, for example 32 becomes "0x00000020".
            neu[0] = string.Format(@"0x{0:X8}", pos);

            // The loop stops at 16 bytes or at the end of the data. Cells past the end stay DBNull
            // instead of being padded.
            for (int j = 1; j < 17 && pos < InputStream.Length; pos++, j++)
            {
                // If ReadByte reaches the end early it returns -1, and the cast turns this into
                // "0xFF".
                neu[j] = string.Format(@"0x{0:X2}", (byte)InputStream.ReadByte());
            }

            dt.Rows.Add(neu);

            return pos;
        }

        #region BinaryData Stuff

        /// <summary>
        /// Generiert eine DataTable aus BinaryData
        /// </summary>
        /// <param name="bd">BinaryData zum Anzeigen</param>
        /// <returns>Gefüllte Datentabelle</returns>
        public static DataTable generateDataTable(BinaryData bd)
        {
            // Erstelle einen neue Datatable zum Speichern von Array
            DataTable dt = new DataTable("Daten");

            // Erstelle Neue Spalten im Format üblicher C-Code, erste ist die Adresse, dann die restlichen...
            dt.Columns.Add("Adresse");
            byte i;
            for (i = 0; i < 16; i++)
            {
                dt.Columns.Add(new DataColumn(string.Format(@"{0:X1}", i)));
            }

            // Fülle Tabelle mit Werten, pos isr die länge des Arrays

            int pos = 0;
            while (pos < bd.Size)
            {
                pos = neueReihe(dt, bd, pos);
            }

            return dt;
        }

        /// <summary>
        /// gennerate a datatable from a byte list
        /// </summary>
        /// <param name="byteList"></param>
        /// <returns></returns>
        public static DataTable generateDataTable(IList<byte> byteList)
        {
            // Erstelle einen neue Datatable zum Speichern von Array
            DataTable dt = new DataTable("Daten");

            // Erstelle Neue Spalten im Format üblicher C-Code, erste ist die Adresse, dann die restlichen...
            dt.Columns.Add("Adresse");
            byte i;
            for (i = 0; i < 16; i++)
            {
                dt.Columns.Add(new DataColumn(string.Format(@"{0:X1}", i)));
            }

            // Fülle Tabelle mit Werten, pos isr die länge des Arrays

            int pos = 0;
            while (pos < byteList.Count)
            {
                pos = neueReihe(dt, byteList, pos);
            }

            return dt;
        }

        /// <summary>
        /// Erstelle eine neue Reihe mit 16 Bytes
        /// </summary>
        /// <param name="dt">Tabelle in der eine neue Reihe erzeugt wird</param>
        /// <param name="bd">BinaryData</param>
        /// <param name="pos">Position zum Ausschnitt</param>
        /// <returns>Neue Position</returns>
        private static int neueReihe(DataTable dt, BinaryData bd, int pos)
        {
            // Neue Zeile in der Datatable erzeugen
            DataRow neu = dt.NewRow();

            // Adresse eintragen
            neu[0] = string.Format(@"0x{0:X8}", pos);

            // jede Spalte mit dem Wert bestücken
            for (int j = 1; j < 17 && pos < bd.Size; pos++, j++)
            {
                // The int offset is cast to uint for GetByte; offsets here are never negative
                // because they start at 0.
                neu[j] = string.Format(@"0x{0:X2}", bd.GetByte((uint)pos));
            }

            // Neune Reihe der Tabelle hinzufügen
            dt.Rows.Add(neu);

            return pos;
        }

        /// <summary>
        /// Erstelle eine neue Reihe mit 16 Bytes
        /// </summary>
        /// <param name="dt">Tabelle in der eine neue Reihe erzeugt wird</param>
        /// <param name="byteList">Eingangsstream</param>
        /// <param name="pos">Position zum Ausschnitt</param>
        /// <returns>Neue Position</returns>
        private static int neueReihe(DataTable dt, IList<byte> byteList, int pos)
        {
            // Neue Zeile in der Datatable erzeugen
            DataRow neu = dt.NewRow();

            // Adresse eintragen
            neu[0] = string.Format(@"0x{0:X8}", pos);

            // jede Spalte mit dem Wert bestücken
            for (int j = 1; j < 17 && pos < byteList.Count; pos++, j++)
            {
                neu[j] = string.Format(@"0x{0:X2}", byteList[pos]);
            }

            // Neune Reihe der Tabelle hinzufügen
            dt.Rows.Add(neu);

            return pos;
        }

        #endregion
    }
}
