// ProjectDebugDataSet: the typed DataSet of live debug values (memory, timer and flag values and their
// rendered texts), written by hand in the designer form; it is built on the table and row bases of
// ProjectDataSet.
using System;
using System.Data;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Typed DataSet holding the debug values shown over the project. Every table has an auto-increment INDEX as primary key.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("")]
    [Serializable]
    public partial class ProjectDebugDataSet : DataSet
    {
        /// <summary>
        /// Creates all five tables once for each data set, and each table builds its own columns in
        /// its constructor, so rows can be added right away. A DataSet refuses a second table with
        /// a name it already holds, so each of these table types can be added only once.
        /// </summary>
        public ProjectDebugDataSet()
        {
            this.DataSetName = "ProjectDebugDataSet";
            this.Tables.Add(new TableTextMemoryDataTable());
            this.Tables.Add(new TableBoolDataTable());
            this.Tables.Add(new TableTextTimerDataTable());
            this.Tables.Add(new TableMemoryDataTable());
            this.Tables.Add(new TableTimerDataTable());
        }

        /// <summary>
        /// Each accessor looks its table up by name on every call and casts the result. The key
        /// must equal the table's name, and the constructors pass these same strings to their
        /// bases. An unknown key makes Tables return null, and the accessor then returns null.
        /// </summary>
        public TableTextMemoryDataTable TableTextMemory { get { return (TableTextMemoryDataTable)this.Tables["TableTextMemory"]; } }
        public TableBoolDataTable TableBool { get { return (TableBoolDataTable)this.Tables["TableBool"]; } }
        public TableTextTimerDataTable TableTextTimer { get { return (TableTextTimerDataTable)this.Tables["TableTextTimer"]; } }
        public TableMemoryDataTable TableMemory { get { return (TableMemoryDataTable)this.Tables["TableMemory"]; } }
        public TableTimerDataTable TableTimer { get { return (TableTimerDataTable)this.Tables["TableTimer"]; } }
        /// <summary>
        /// Holds rendered memory texts. POSITION, TEXTCREATEDELEGATE and FORMATTEDTEXT are typed
        /// object, so any reference can be stored in them and readers must cast it back themselves.
        /// </summary>
        public class TableTextMemoryDataTable : ProjectDataSet.ProjectDataTable<TableTextMemoryRow>
        {
            public TableTextMemoryDataTable() : base("TableTextMemory")
            {
                // Columns are added in this order, and ItemArray positions follow it after any
                // column the base table already created.
                this.Columns.Add("MAPPING", typeof(int));
                this.Columns.Add("POSITION", typeof(object));
                this.Columns.Add("TEXTCREATEDELEGATE", typeof(object));
                this.Columns.Add("FORMATTEDTEXT", typeof(object));
                this.Columns.Add("FACTOR", typeof(double));
                this.Columns.Add("UNIT", typeof(string));
            }

            /// <summary>
            /// DataTable.NewRow builds rows through this override, which is why the cast in
            /// NewTableTextMemoryRow succeeds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TableTextMemoryRow(builder); }
            public TableTextMemoryRow NewTableTextMemoryRow() { return (TableTextMemoryRow)this.NewRow(); }
            /// <summary>
            /// NewTableTextMemoryRow returns a detached row. It becomes part of the table only when
            /// it is passed to this method.
            /// </summary>
            public void AddTableTextMemoryRow(TableTextMemoryRow row) { this.Rows.Add(row); }
        }

        public class TableTextMemoryRow : ProjectDataSet.ProjectDataRow
        {
            internal TableTextMemoryRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Boxing a value type never gives null, so the DBNull fallback never applies to int,
            /// double, bool or uint properties. It applies only to the string and object ones. For
            /// example, UNIT = null stores DBNull, while FACTOR = 0 stores 0.0.
            /// </summary>
            public int MAPPING { get { return Get<int>("MAPPING"); } set { this["MAPPING"] = (object)value ?? DBNull.Value; } }
            public object POSITION { get { return Get<object>("POSITION"); } set { this["POSITION"] = (object)value ?? DBNull.Value; } }
            public object TEXTCREATEDELEGATE { get { return Get<object>("TEXTCREATEDELEGATE"); } set { this["TEXTCREATEDELEGATE"] = (object)value ?? DBNull.Value; } }
            public object FORMATTEDTEXT { get { return Get<object>("FORMATTEDTEXT"); } set { this["FORMATTEDTEXT"] = (object)value ?? DBNull.Value; } }
            public double FACTOR { get { return Get<double>("FACTOR"); } set { this["FACTOR"] = (object)value ?? DBNull.Value; } }
            public string UNIT { get { return Get<string>("UNIT"); } set { this["UNIT"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// Holds one boolean flag value for each mapping number, with the same row creation and
        /// adding pattern as the text tables.
        /// </summary>
        public class TableBoolDataTable : ProjectDataSet.ProjectDataTable<TableBoolRow>
        {
            public TableBoolDataTable() : base("TableBool")
            {
                this.Columns.Add("MAPPING", typeof(int));
                this.Columns.Add("VALUE", typeof(bool));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TableBoolRow(builder); }
            public TableBoolRow NewTableBoolRow() { return (TableBoolRow)this.NewRow(); }
            public void AddTableBoolRow(TableBoolRow row) { this.Rows.Add(row); }
        }

        public class TableBoolRow : ProjectDataSet.ProjectDataRow
        {
            internal TableBoolRow(DataRowBuilder builder) : base(builder) { }
            public int MAPPING { get { return Get<int>("MAPPING"); } set { this["MAPPING"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// VALUE is a bool, so the setter always stores true or false, never DBNull.
            /// </summary>
            public bool VALUE { get { return Get<bool>("VALUE"); } set { this["VALUE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// Its columns and row properties match TableTextMemory column for column, with the same
        /// names, types and order.
        /// </summary>
        public class TableTextTimerDataTable : ProjectDataSet.ProjectDataTable<TableTextTimerRow>
        {
            public TableTextTimerDataTable() : base("TableTextTimer")
            {
                this.Columns.Add("MAPPING", typeof(int));
                this.Columns.Add("POSITION", typeof(object));
                this.Columns.Add("TEXTCREATEDELEGATE", typeof(object));
                this.Columns.Add("FORMATTEDTEXT", typeof(object));
                this.Columns.Add("FACTOR", typeof(double));
                this.Columns.Add("UNIT", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TableTextTimerRow(builder); }
            public TableTextTimerRow NewTableTextTimerRow() { return (TableTextTimerRow)this.NewRow(); }
            public void AddTableTextTimerRow(TableTextTimerRow row) { this.Rows.Add(row); }
        }

        public class TableTextTimerRow : ProjectDataSet.ProjectDataRow
        {
            internal TableTextTimerRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// The properties read and write by column name, so renaming a column in the table
            /// constructor also requires changing the strings here.
            /// </summary>
            public int MAPPING { get { return Get<int>("MAPPING"); } set { this["MAPPING"] = (object)value ?? DBNull.Value; } }
            public object POSITION { get { return Get<object>("POSITION"); } set { this["POSITION"] = (object)value ?? DBNull.Value; } }
            public object TEXTCREATEDELEGATE { get { return Get<object>("TEXTCREATEDELEGATE"); } set { this["TEXTCREATEDELEGATE"] = (object)value ?? DBNull.Value; } }
            public object FORMATTEDTEXT { get { return Get<object>("FORMATTEDTEXT"); } set { this["FORMATTEDTEXT"] = (object)value ?? DBNull.Value; } }
            public double FACTOR { get { return Get<double>("FACTOR"); } set { this["FACTOR"] = (object)value ?? DBNull.Value; } }
            public string UNIT { get { return Get<string>("UNIT"); } set { this["UNIT"] = (object)value ?? DBNull.Value; } }
        }

        public class TableMemoryDataTable : ProjectDataSet.ProjectDataTable<TableMemoryRow>
        {
            public TableMemoryDataTable() : base("TableMemory")
            {
                // Number and Value are unsigned, and HEXValue and BitValue hold text forms that
                // the callers supply. This table does not derive them from Value.
                this.Columns.Add("Number", typeof(uint));
                this.Columns.Add("Value", typeof(uint));
                this.Columns.Add("HEXValue", typeof(string));
                this.Columns.Add("BitValue", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TableMemoryRow(builder); }
            public TableMemoryRow NewTableMemoryRow() { return (TableMemoryRow)this.NewRow(); }
            public void AddTableMemoryRow(TableMemoryRow row) { this.Rows.Add(row); }
            /// <summary>
            /// A convenience overload that creates, fills and attaches a row in one call, returning
            /// the attached row.
            /// </summary>
            public TableMemoryRow AddTableMemoryRow(uint Number, uint Value, string HEXValue, string BitValue)
            {
                TableMemoryRow row = this.NewTableMemoryRow();
                // The array has one more element than the four columns added here, so the table
                // already has a column ahead of Number. A null entry in ItemArray leaves that
                // column's value as NewRow set it. For example, AddTableMemoryRow(3, 255, h, b)
                // puts 3 into Number and 255 into Value.
                row.ItemArray = new object[] { null, Number, Value, HEXValue, BitValue };
                // The row is added only after all its values are set, so the table sees a complete
                // row when it is added.
                this.Rows.Add(row);
                return row;
            }
        }

        public class TableMemoryRow : ProjectDataSet.ProjectDataRow
        {
            internal TableMemoryRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Number and Value are read as uint. Assigning a uint stores the boxed uint, which
            /// matches the column type.
            /// </summary>
            public uint Number { get { return Get<uint>("Number"); } set { this["Number"] = (object)value ?? DBNull.Value; } }
            public uint Value { get { return Get<uint>("Value"); } set { this["Value"] = (object)value ?? DBNull.Value; } }
            public string HEXValue { get { return Get<string>("HEXValue"); } set { this["HEXValue"] = (object)value ?? DBNull.Value; } }
            public string BitValue { get { return Get<string>("BitValue"); } set { this["BitValue"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// Holds plain timer values by number, with only the Number and Value columns.
        /// </summary>
        public class TableTimerDataTable : ProjectDataSet.ProjectDataTable<TableTimerRow>
        {
            public TableTimerDataTable() : base("TableTimer")
            {
                this.Columns.Add("Number", typeof(uint));
                this.Columns.Add("Value", typeof(uint));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TableTimerRow(builder); }
            public TableTimerRow NewTableTimerRow() { return (TableTimerRow)this.NewRow(); }
            public void AddTableTimerRow(TableTimerRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Works the same way as AddTableMemoryRow, with an array of three elements: the
            /// leading null for the preexisting column, then Number and Value.
            /// </summary>
            public TableTimerRow AddTableTimerRow(uint Number, uint Value)
            {
                TableTimerRow row = this.NewTableTimerRow();
                // The null keeps the value NewRow gave the first column. Passing a number there
                // instead would replace that value.
                row.ItemArray = new object[] { null, Number, Value };
                this.Rows.Add(row);
                return row;
            }
        }

        /// <summary>
        /// Gives typed access to the two timer columns by name, and the base row's Get reads them.
        /// </summary>
        public class TableTimerRow : ProjectDataSet.ProjectDataRow
        {
            internal TableTimerRow(DataRowBuilder builder) : base(builder) { }
            public uint Number { get { return Get<uint>("Number"); } set { this["Number"] = (object)value ?? DBNull.Value; } }
            public uint Value { get { return Get<uint>("Value"); } set { this["Value"] = (object)value ?? DBNull.Value; } }
        }

    }
}
