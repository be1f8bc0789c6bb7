/*
 * Converts a project DataSet to and from a length-prefixed binary stream. GetProjectData writes
 * each table as its UTF-16 name and a row count, then column by column the name and one
 * length-prefixed value per row; -1 closes each table's columns, -2 closes the stream, and a CRC
 * can be added. SetProjectData reads that layout back into tables the data set already defines,
 * appending new rows, and uses ProjectVersion to skip or convert columns and tables that older
 * projects still contain. setColumnData and getColumnData map each cell to bytes by column type,
 * with an empty block standing for DBNull, and readBlock reads every length in full. The data set
 * must come from the first constructor or ConfigureDataset before either direction works.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Data;
using System.IO;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Binary;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core;
using System.Windows.Forms;
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Portierung von Converter_DataSetModul_Project nach V1.4.1
    /// </summary>
    public class Modul_DataSet_Converter : IModul_DataSet_Converter
    {
        /// <summary>
        /// Used only when reading: values below 4, 6 and 8 enable the legacy column handling in
        /// SetProjectData, and 1 makes double columns read as 32-bit integers.
        /// </summary>
        public int ProjectVersion { get; set; }

        private DataSet _ProjectDataSet;
        private ILog _Log;
        /// <summary>
        /// When ProjectVersion is below 5, these tables may appear in the stream even though the
        /// data set lacks them; they are accepted only with zero rows.
        /// </summary>
        private List<string> _Version5RemovedTables = new List<string>() { 
            "InitDataItems", 
            "InitDataValues",
            "InitDataParameter",
            "InitParameterBlock", 
            "InitDataBytes" 
        };

        /// <summary>
        /// Starts empty and nothing in this class adds to it, so as shown every table is written.
        /// </summary>
        private List<string> _BlacklistTabellen = new List<string>();

        /// <summary>
        /// GetProjectData leaves out columns with these names in every table. SetProjectData only
        /// sees written columns, so these keep their NewRow defaults after a round trip.
        /// </summary>
        private List<string> _BlacklistSpalten = new List<string>() { 
            "IMAGE_ROW",
            ActivePort.ColumnName_ConfigOverlayImage, 
            "BRUSH",
            "FONT",
            "FORMAT",
            "FORMATTED_TEXT",
            "STATUS",
            "SHOW_TRIGGER_ORIGINAL",
            "SHOW_TRIGGER",
            "CONTAINS_PLACEHOLDER"
        };
        
        /// <summary>
        /// The data set is filled in place by SetProjectData and read directly by GetProjectData.
        /// </summary>
        public Modul_DataSet_Converter(DataSet projectDataSet, ILog log, int projectversion)
        {
            _ProjectDataSet = projectDataSet;

            _Log = log;
            ProjectVersion = projectversion;
        }
        
        /// <summary>
        /// Leaves the data set null, so SetProjectData returns false and GetProjectData returns
        /// null until ConfigureDataset is called.
        /// </summary>
        public Modul_DataSet_Converter( ILog log, int projectversion)
        {
            _Log = log;
            ProjectVersion = projectversion;
        }

        /// <summary>
        /// Replaces the target data set; later reads and writes use this one.
        /// </summary>
        public void ConfigureDataset(DataSet projectDataSet)
        {
            _ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// sender is not used. Rows are appended to existing tables, so reading into a data set
        /// that already has rows adds to them. The stream is consumed strictly in order, so a
        /// misread length shifts every later field, and an unknown table or column normally throws.
        /// </summary>
        public bool SetProjectData(object sender, MemoryStream msDataSet)
        {
            if (_ProjectDataSet == null)
            {
                return false;
            }
            bool zwingendEinzulesen = false;

            // Each pass handles one table block; the loop ends only at the -2 marker or through an
            // exception.
            while (true)
            {
                // check for no more tables 
                byte[] linebuf = readBlock(msDataSet, 2);

                // On a little-endian machine the bytes FE FF read as -2. Any other value is the
                // byte length of the UTF-16 table name, for example 20 for a ten-character name.
                Int16 tempInt = BitConverter.ToInt16(linebuf, 0);
                if (BitConverter.ToInt16(linebuf, 0) != -2)
                {
                    // read table name
                    linebuf = readBlock(msDataSet, tempInt);
                    string tabellenName = new System.Text.UnicodeEncoding().GetString(linebuf);

                    // Only tables the data set already defines can receive data; no schema is
                    // created here.
                    if (_ProjectDataSet.Tables.Contains(tabellenName))
                    {
                        // read table entry count
                        linebuf = readBlock(msDataSet, 2);
                        Int16 anzT = BitConverter.ToInt16(linebuf, 0);
                        // A count of 0 means the writer emitted no column section and no -1
                        // marker, so the loop moves straight to the next table.
                        if (anzT > 0)
                        {
                            // create rows in table
                            List<DataRow> rowsToAdd = new List<DataRow>();
                            // Rows are created up front because the stream is column-major: each
                            // column supplies one value for every row before the next column
                            // starts.
                            for (int a = 0; a < anzT; a++)
                            {
                                rowsToAdd.Add(_ProjectDataSet.Tables[tabellenName].NewRow());
                            }
                            // Keeps each row's raw VALUE so a later FACTOR column in old projects
                            // can rescale it; this depends on VALUE coming before FACTOR in the
                            // stream.
                            uint[] appCfgValue = new uint[anzT];
                            bool thisTableRead = false;
                            while (!thisTableRead)
                            {
                                // read column name
                                linebuf = readBlock(msDataSet, 2);
                                // A positive value is a column-name length; -1 ends this table's
                                // columns.
                                Int16 anzS = BitConverter.ToInt16(linebuf, 0);

                                if (anzS > 0)
                                {

                                    linebuf = readBlock(msDataSet, anzS);
                                    string spaltenName = new System.Text.UnicodeEncoding().GetString(linebuf);

                                    // A column the data set still has is read normally even for
                                    // old project versions; the legacy branches below apply only
                                    // to names it lacks.
                                    if (_ProjectDataSet.Tables[tabellenName].Columns.Contains(spaltenName))
                                    {
                                        for (int a = 0; a < anzT; a++)
                                        {
                                            linebuf = readBlock(msDataSet, 2);
                                            Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                            linebuf = readBlock(msDataSet, anzZ);
                                            // The value is parsed by the column's DataType; an
                                            // empty block leaves the NewRow default.
                                            setColumnData(rowsToAdd[a],_ProjectDataSet.Tables[tabellenName].Columns[spaltenName], linebuf, ProjectVersion);

                                            if (tabellenName == "AppConfigItem" && spaltenName == "VALUE")
                                            {
                                                // Takes the first four bytes of the VALUE block as
                                                // an unsigned integer.
                                                appCfgValue[a] = BitConverter.ToUInt32(linebuf, 0);
                                            }
                                        }
                                    }
                                    else if (ProjectVersion < 4 && tabellenName == "Settings")
                                    {
                                        if (spaltenName == "Kombination")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                            }
                                        }
                                        else if (spaltenName == "ShowGridLines")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                            }
                                        }
                                        else if (spaltenName == "ShowConnectionLines")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                            }

                                        }
                                        else
                                        {
                                            throw new NotImplementedException("Column: " + spaltenName + " not found in table " + tabellenName);
                                        }
                                    }
                                    else if (ProjectVersion < 6 && tabellenName == "AppConfigItem")
                                    {
                                        if (spaltenName == "FACTOR")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                                // FACTOR is read as an 8-byte double, so its block
                                                // must hold at least eight bytes.
                                                double factor = BitConverter.ToDouble(linebuf, 0);
                                                if (factor != 0)
                                                {
                                                    // Convert.ToUInt32 rounds to the nearest integer,
                                                    // with ties going to the even one, so 1000 / 3
                                                    // becomes 333.
                                                    uint value = Convert.ToUInt32(appCfgValue[a] / factor);
                                                    byte[] bytes = BitConverter.GetBytes(value);
                                                    setColumnData(rowsToAdd[a], _ProjectDataSet.Tables[tabellenName].Columns["VALUE"], bytes, ProjectVersion);
                                                }
                                            }
                                        }
                                        else if (spaltenName == "TEXT")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                            }
                                        }
                                        else
                                        {
                                            throw new NotImplementedException("Column: " + spaltenName + " not found in table " + tabellenName);
                                        }
                                    }
                                    else if (ProjectVersion < 8 && tabellenName == "PassivePorts")
                                    {
                                        // Before version 8, PassivePorts data may contain
                                        // BASE_OBJ_ID, which is read and dropped.
                                        if (spaltenName == "BASE_OBJ_ID")
                                        {
                                            for (int a = 0; a < anzT; a++)
                                            {
                                                linebuf = readBlock(msDataSet, 2);
                                                Int16 anzZ = BitConverter.ToInt16(linebuf, 0);

                                                linebuf = readBlock(msDataSet, anzZ);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throw new NotImplementedException("Column: " + spaltenName + " not found in table " + tabellenName);
                                    }
                                }
                                else if (anzS == -1)
                                {
                                    thisTableRead = true;
                                }
                            }
                            // Rows join the table only after all its columns are read, so an
                            // exception mid-table leaves that table without any of these rows.
                            foreach (DataRow dr in rowsToAdd)
                            {
                                _ProjectDataSet.Tables[tabellenName].Rows.Add(dr);
                            }
                        }
                    }
                    else
                    {
                        // A table name the data set lacks is an error unless it is one of the
                        // removed tables in an old project and carries no rows.
                        bool throwException = true;

                        if (ProjectVersion < 5 && _Version5RemovedTables.Contains(tabellenName))
                        {
                            linebuf = readBlock(msDataSet, 2);
                            Int16 anzT = BitConverter.ToInt16(linebuf, 0);

                            // With zero rows, nothing else follows for this table, which is why
                            // only that case can continue to the next table.
                            if (anzT > 0)
                            {
                                // if rows in table
                                throw new NotImplementedException();
                            }
                            else
                            {
                                throwException = false;
                            }
                        }

                        // Also reached for the removed tables in projects of version 5 or later.
                        if (throwException)
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {// Fedig alle Tabellen eingelesen
                    // Returns true only when at most three bytes follow the -2 marker. For
                    // example, a 200-byte stream gives true if the marker ends at position 197 or
                    // later; a longer tail after the tables gives false.
                    if (msDataSet.Position + 3 >= msDataSet.Length)
                    {
                        zwingendEinzulesen = true;
                    }

                    break;// aus while-schleife herrausspringen
                }
            }
            
            return zwingendEinzulesen;
        }

        /// <summary>
        /// Tables and columns are written in their DataSet order. For example, one table "Ab" with
        /// one row and an int column "X" holding 7 gives, on a little-endian machine: 04 00, 'A' 00
        /// 'b' 00, 01 00, 02 00 'X' 00, 04 00 07 00 00 00, FF FF, and finally FE FF.
        /// </summary>
        public byte[] GetProjectData(bool withCRC)
        {
            if (_ProjectDataSet == null)
            {
                return null;
            }

            // convert dateset into binary format
            MemoryStream ms = new MemoryStream();
            foreach (DataTable dt in _ProjectDataSet.Tables)
            {
                if (!_BlacklistTabellen.Contains(dt.TableName))
                {
                    byte[] baTabellenname = new System.Text.UnicodeEncoding().GetBytes(dt.TableName);

                    // Lengths are byte counts of the UTF-16 text, two bytes per character here,
                    // and must fit in Int16, or Convert throws OverflowException.
                    Int16 ibaTN = Convert.ToInt16(baTabellenname.Count<byte>());
                    ms.Write(System.BitConverter.GetBytes(ibaTN), 0, 2);
                    ms.Write(baTabellenname, 0, baTabellenname.Count<byte>());

                    // Convert.ToUInt16 throws for more than 65535 rows. A table with zero rows
                    // gets no column section and no -1 marker, which matches SetProjectData
                    // skipping columns when the count is 0.
                    ms.Write(BitConverter.GetBytes(Convert.ToUInt16(dt.Rows.Count)), 0, 2);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (!_BlacklistSpalten.Contains(dc.ColumnName))
                            {
                                // PassiveText's TEXT and TEXT_ORIGINAL are never written, so after
                                // reading they keep their NewRow defaults.
                                if (!(dt.TableName == PassiveText.Table_Name && (dc.ColumnName == PassiveText.ColumnName_TEXT || dc.ColumnName == PassiveText.ColumnName_TEXT_ORIGINAL)))
                                {
                                    baTabellenname = new System.Text.UnicodeEncoding().GetBytes(dc.ColumnName);

                                    Int16 ibaSN = Convert.ToInt16(baTabellenname.Count<byte>());
                                    ms.Write(System.BitConverter.GetBytes(ibaSN), 0, 2);
                                    ms.Write(baTabellenname, 0, baTabellenname.Count<byte>());

                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        byte[] baData;
                                        // Both casts require READ_ONLY and FIX_POSITION to hold
                                        // non-null booleans in every ActiveText row that reaches
                                        // this check.
                                        if (dt.TableName == ActiveText.Table_Name && (dc.ColumnName == ActiveText.ColumnName_TEXT_ORIGINAL || dc.ColumnName == ActiveText.ColumnName_TEXT)
                                            && ((bool)dr[ActiveText.ColumnName_READ_ONLY]) && ((bool)dr[ActiveText.ColumnName_FIX_POSITION]))
                                        {
                                            // dann ist das eine Übrschrift, diese soll Überschrift "_" interpretiert werden
                                            baData = new System.Text.UnicodeEncoding().GetBytes("_");
                                        }
                                        else
                                        {
                                            // Converts by column type; a null cell yields an empty
                                            // block.
                                            baData = getColumnData(dr, dc);
                                        }
                                        // A value longer than 32767 bytes overflows Int16 and is
                                        // reported as NotImplementedException.
                                        try
                                        {
                                            ms.Write(BitConverter.GetBytes(Convert.ToInt16(baData.Count<byte>())), 0, 2);
                                        }
                                        catch (Exception)
                                        { throw new NotImplementedException(); }
                                        ms.Write(baData, 0, baData.Count<byte>());
                                    }
                                }
                            }
                        }
                        // -1 closes this table's column list; SetProjectData stops reading columns
                        // there.
                        Int16 termination = -1;
                        ms.Write(BitConverter.GetBytes(termination), 0, 2);
                    }
                }
            }
            {
                // -2 after the last table tells SetProjectData that no more tables follow.
                Int16 termination = -2;
                ms.Write(BitConverter.GetBytes(termination), 0, 2);
                // Rewinds so BinaryData receives the stream from its start; ToArray in the other
                // branch does not depend on the position.
                ms.Position = 0;
            }
            
            if (withCRC)
            {
                // Berechnen Checksumme von bisher vorhandenen daten und Anhängen get erzeugten Daten...
                BinaryData binData = new BinaryData(ms);
                binData.AddCRC();
                return binData.ToByteArray();
            }
            else
            {
                // Without a CRC the bytes end right at the -2 marker, so SetProjectData on these
                // bytes returns true.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than requested, so this loops until count bytes are
        /// in the buffer; a count of 0 returns an empty array without reading. A negative length,
        /// as a misaligned Int16 prefix can produce, and a stream that ends early both throw
        /// instead of returning a short buffer.
        /// </summary>
        private static byte[] readBlock(Stream stream, int count)
        {
            if (count < 0)
            {
                throw new InvalidDataException("Invalid block length " + count + " in project data.");
            }
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    throw new EndOfStreamException("Unexpected end of project data.");
                }
                offset += read;
            }
            return buffer;
        }

        #region Column Bytes

        /// <summary>
        /// Always called on a freshly created row, so returning without assignment for an empty
        /// block leaves the column's default; this is how DBNull from getColumnData comes back.
        /// </summary>
        private void setColumnData(DataRow row, DataColumn column, byte[] baData, int projectversion)
        {
            if (baData.Count<byte>() != 0)
            // empty bytearray=dbnull
            {
                if (column.DataType == typeof(string))
                {
                    // Strings are UTF-16 without a byte-order mark, the same encoding
                    // getColumnData writes.
                    row[column] = new System.Text.UnicodeEncoding().GetString(baData);
                }
                else if (column.DataType == typeof(bool))
                {
                    row[column] = BitConverter.ToBoolean(baData, 0);
                }
                else if (column.DataType == typeof(short))
                {
                    row[column] = BitConverter.ToInt16(baData, 0);
                }
                else if (column.DataType == typeof(ushort))
                {
                    row[column] = BitConverter.ToUInt16(baData, 0);
                }
                else if (column.DataType == typeof(int))
                {
                    row[column] = BitConverter.ToInt32(baData, 0);
                }
                else if (column.DataType == typeof(uint))
                {
                    row[column] = BitConverter.ToUInt32(baData, 0);
                }
                else if (column.DataType == typeof(double))
                {
                    // Version 1 stored doubles as 32-bit integers, so bytes 05 00 00 00 become
                    // 5.0; later versions hold the 8-byte IEEE value.
                    if (projectversion == 1)
                    {
                        row[column] = (double)BitConverter.ToInt32(baData, 0);
                    }
                    else
                    {
                        row[column] = BitConverter.ToDouble(baData, 0);
                    }
                }
                else if (column.DataType == typeof(object))
                {
                    // Object columns hold enums written as one byte, which is turned into decimal
                    // text and parsed. Enum.TryParse accepts numeric text even when no named
                    // member has that value, so byte 3 becomes (eIN_Mode)3 either way. Object
                    // columns in other tables, or with other names, are left unset without error.
                    if (row.Table.TableName == InputConfig_VM.Table_Name)
                    {
                        if (column.ColumnName == InputConfig_VM.ColumnName_Mode)
                        {
                            eIN_Mode value;
                            if (Enum.TryParse<eIN_Mode>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == InputConfig_VM.ColumnName_TriggerMode)
                        {
                            eIN_TriggerMode value;
                            if (Enum.TryParse<eIN_TriggerMode>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == InputConfig_VM.ColumnName_InputVoltage)
                        {
                            eIN_Voltage value;
                            if (Enum.TryParse<eIN_Voltage>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == InputConfig_VM.ColumnName_ExternalTestMode)
                        {
                            eIN_ExternalTestMode value;
                            if (Enum.TryParse<eIN_ExternalTestMode>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                    }
                    else if (row.Table.TableName == EncoderCounter_VM.Table_Name)
                    {
                        if (column.ColumnName == EncoderCounter_VM.ColumnName_Mode)
                        {
                            eEC_Mode value;
                            if (Enum.TryParse<eEC_Mode>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == EncoderCounter_VM.ColumnName_CountingDirection)
                        {
                            eEC_CountingDirection value;
                            if (Enum.TryParse<eEC_CountingDirection>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == EncoderCounter_VM.ColumnName_MovementType)
                        {
                            eEC_MovementType value;
                            if (Enum.TryParse<eEC_MovementType>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                    }
                    else if (row.Table.TableName == OutputCoupling_VM.Table_Name)
                    {
                        if (column.ColumnName == OutputCoupling_VM.OutputCouplingElement_statics.ColumnName_MasterOutput)
                        {
                            eOC_MasterOutputs value;
                            if (Enum.TryParse<eOC_MasterOutputs>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                    }
                    else if (row.Table.TableName == FastSwitchOffElement_VM.Table_Name)
                    {
                        // Deactivation has its own enum, while all twelve input columns below
                        // share eFS_InputUsage.
                        if (column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Deactivation)
                        {
                            eFS_Deactivation value;
                            if (Enum.TryParse<eFS_Deactivation>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                        else if (column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input1a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input1b ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input2a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input2b ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input3a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input3b ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input4a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input4b ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input5a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input5b ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input6a ||
                                column.ColumnName == iFastSwitchOffElement_statics.ColumnName_Input6b)
                        {
                            eFS_InputUsage value;
                            if (Enum.TryParse<eFS_InputUsage>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                    }
                    else if (row.Table.TableName == ResourceItem.Table_Name)
                    {
                        // A resource item's type is restored the same single-byte way as the
                        // device enums above.
                        if (column.ColumnName == ResourceItem.ColumnName_Type)
                        {
                            ResourceType value;
                            if (Enum.TryParse<ResourceType>(baData[0].ToString(), true, out value))
                            {
                                row[column] = value;
                            }
                            else
                            { throw new NotImplementedException(); }
                        }
                    }
                }
                else
                {
                    // Any column type not listed, such as DateTime, cannot be read and throws.
                    throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Inverse of setColumnData: DBNull becomes an empty array, numeric and bool values use
        /// BitConverter in machine byte order, and strings use UTF-16.
        /// </summary>
        private byte[] getColumnData(DataRow row, DataColumn column)
        {
            byte[] baData = null;
            // empty bytearray=dbnull
            if (row.IsNull(column))
            {
                baData = new byte[0];
            }
            else
            {
                if (column.DataType == typeof(string))
                {
                    baData = new System.Text.UnicodeEncoding().GetBytes((string)row[column]);
                }
                else if (column.DataType == typeof(bool))
                {
                    baData = BitConverter.GetBytes((bool)row[column]);
                }
                else if (column.DataType == typeof(short))
                {
                    baData = BitConverter.GetBytes((short)row[column]);
                }
                else if (column.DataType == typeof(ushort))
                {
                    baData = BitConverter.GetBytes((ushort)row[column]);
                }
                else if (column.DataType == typeof(int))
                {
                    baData = BitConverter.GetBytes((int)row[column]);
                }
                else if (column.DataType == typeof(uint))
                {
                    baData = BitConverter.GetBytes((uint)row[column]);
                }
                else if (column.DataType == typeof(double))
                {
                    baData = BitConverter.GetBytes((double)row[column]);
                }
                else if (column.DataType == typeof(object))
                {
                    object obj = row[column];
                    if (obj is Enum)
                    {
                        try
                        {
                            // Unboxing to int needs an enum whose underlying type is int, and
                            // Convert.ToByte throws above 255; both failures surface as
                            // NotImplementedException. A value of 3 is written as the single byte
                            // 03.
                            baData = new byte[1] { Convert.ToByte((int)obj) };
                        }
                        catch (Exception)
                        { throw new NotImplementedException(); }
                    }

                }
                else
                {
                    // Any column type not listed, such as DateTime, cannot be written.
                    throw new NotImplementedException();
                }
            }

            return baData;
        }

        #endregion
    }
}
