// ProjectDataSet: the project's typed DataSet, written by hand in the form the designer would generate
// (no xsd tool runs here). Tables, columns and typed members are those the project code uses;
// the column names are the code's ColumnName_/Table_Name constants.
using System;
using System.Data;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Typed DataSet holding all data of a project. Every table has an auto-increment INDEX as primary key.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("")]
    [Serializable]
    public partial class ProjectDataSet : DataSet
    {
        public ProjectDataSet()
        {
            // DataSetName is the root element name when the set is written to or read from XML, so
            // renaming it changes that XML.
            this.DataSetName = "ProjectDataSet";
            // The tables are added in a fixed order, and the Tables collection keeps that order
            // for any code that loops over it. No DataRelation or foreign-key constraint is
            // declared between them. Rows refer to one another only through plain columns such as
            // BIND_TABLE_NAME and BIND_INDEX, so nothing here checks that such a reference names
            // an existing table or row.
            this.Tables.Add(new ActivePortsDataTable());
            this.Tables.Add(new ActiveConnectorsDataTable());
            this.Tables.Add(new ActiveNetSegmentDataTable());
            this.Tables.Add(new ActiveTextsDataTable());
            this.Tables.Add(new ResourcesDataTable());
            this.Tables.Add(new PassivePortsDataTable());
            this.Tables.Add(new PassiveModulesDataTable());
            this.Tables.Add(new PassiveCombinationsDataTable());
            this.Tables.Add(new PassiveCombinationInputsDataTable());
            this.Tables.Add(new PassiveCombinationOutputsDataTable());
            this.Tables.Add(new PassiveTextsDataTable());
            this.Tables.Add(new PassiveDevicesDataTable());
            this.Tables.Add(new PassiveFlagsDataTable());
            this.Tables.Add(new SettingsDataTable());
            this.Tables.Add(new AppConfigItemDataTable());
            this.Tables.Add(new DeviceConfigDataDataTable());
            this.Tables.Add(new DeviceInitDataInputDataTable());
            this.Tables.Add(new DeviceInitDataFastSwitchOffElementDataTable());
            this.Tables.Add(new DeviceInitDataEncoderCounterDataTable());
            this.Tables.Add(new DeviceInitDataOutputCouplingElementDataTable());
            // The string-default pass after this step only reaches tables already in Tables. A
            // table added after that loop would keep DBNull as the default for its string columns,
            // and IsIDNull and the string getters would then answer differently on its fresh rows.
            this.Tables.Add(new DeviceInitDataSafetyOutputDelayDataTable());
            // A text column defaults to the empty text: the project file stores "" as no bytes, which
            // Modul_DataSet_Converter reads back as the column's default, and the items cast it to string.
            foreach (DataTable table in this.Tables)
                foreach (DataColumn column in table.Columns)
                    if (column.DataType == typeof(string)) column.DefaultValue = "";
        }

        /// <summary>
        /// Each getter looks its table up by name on every call and casts it. The cast holds
        /// because the constructor stored an instance of exactly that class under that name. If the
        /// table is removed, the lookup gives null and the getter returns null. If it is replaced
        /// by a plain DataTable of the same name, the cast throws InvalidCastException.
        /// </summary>
        public ActivePortsDataTable ActivePorts { get { return (ActivePortsDataTable)this.Tables["ActivePorts"]; } }
        public ActiveConnectorsDataTable ActiveConnectors { get { return (ActiveConnectorsDataTable)this.Tables["ActiveConnectors"]; } }
        public ActiveNetSegmentDataTable ActiveNetSegment { get { return (ActiveNetSegmentDataTable)this.Tables["ActiveNetSegment"]; } }
        public ActiveTextsDataTable ActiveTexts { get { return (ActiveTextsDataTable)this.Tables["ActiveTexts"]; } }
        public ResourcesDataTable Resources { get { return (ResourcesDataTable)this.Tables["Resources"]; } }
        public PassivePortsDataTable PassivePorts { get { return (PassivePortsDataTable)this.Tables["PassivePorts"]; } }
        public PassiveModulesDataTable PassiveModules { get { return (PassiveModulesDataTable)this.Tables["PassiveModules"]; } }
        public PassiveCombinationsDataTable PassiveCombinations { get { return (PassiveCombinationsDataTable)this.Tables["PassiveCombinations"]; } }
        public PassiveCombinationInputsDataTable PassiveCombinationInputs { get { return (PassiveCombinationInputsDataTable)this.Tables["PassiveCombinationInputs"]; } }
        public PassiveCombinationOutputsDataTable PassiveCombinationOutputs { get { return (PassiveCombinationOutputsDataTable)this.Tables["PassiveCombinationOutputs"]; } }
        public PassiveTextsDataTable PassiveTexts { get { return (PassiveTextsDataTable)this.Tables["PassiveTexts"]; } }
        public PassiveDevicesDataTable PassiveDevices { get { return (PassiveDevicesDataTable)this.Tables["PassiveDevices"]; } }
        public PassiveFlagsDataTable PassiveFlags { get { return (PassiveFlagsDataTable)this.Tables["PassiveFlags"]; } }
        public SettingsDataTable Settings { get { return (SettingsDataTable)this.Tables["Settings"]; } }
        public AppConfigItemDataTable AppConfigItem { get { return (AppConfigItemDataTable)this.Tables["AppConfigItem"]; } }
        public DeviceConfigDataDataTable DeviceConfigData { get { return (DeviceConfigDataDataTable)this.Tables["DeviceConfigData"]; } }
        public DeviceInitDataInputDataTable DeviceInitDataInput { get { return (DeviceInitDataInputDataTable)this.Tables["DeviceInitDataInput"]; } }
        public DeviceInitDataFastSwitchOffElementDataTable DeviceInitDataFastSwitchOffElement { get { return (DeviceInitDataFastSwitchOffElementDataTable)this.Tables["DeviceInitDataFastSwitchOffElement"]; } }
        public DeviceInitDataEncoderCounterDataTable DeviceInitDataEncoderCounter { get { return (DeviceInitDataEncoderCounterDataTable)this.Tables["DeviceInitDataEncoderCounter"]; } }
        public DeviceInitDataOutputCouplingElementDataTable DeviceInitDataOutputCouplingElement { get { return (DeviceInitDataOutputCouplingElementDataTable)this.Tables["DeviceInitDataOutputCouplingElement"]; } }
        /// <summary>
        /// These long names appear twice, here and in the table's base constructor call. A mismatch
        /// between the two still compiles, and this getter then returns null.
        /// </summary>
        public DeviceInitDataSafetyOutputDelayDataTable DeviceInitDataSafetyOutputDelay { get { return (DeviceInitDataSafetyOutputDelayDataTable)this.Tables["DeviceInitDataSafetyOutputDelay"]; } }

        /// <summary>
        /// Base of the typed tables: auto-increment INDEX primary key and row access by position.
        /// </summary>
        public abstract class ProjectDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            /// <summary>
            /// Every derived table calls this before adding its own columns, so INDEX is always
            /// column 0. That is why each AddXRow array starts with a null slot. With seed 1 and
            /// step 1, rows are numbered 1, 2, 3 in creation order. NewRow draws the next number
            /// even for a row that is never added, so INDEX values can have gaps and are not
            /// positions.
            /// </summary>
            protected ProjectDataTable(string tableName)
            {
                this.TableName = tableName;
                DataColumn idx = this.Columns.Add("INDEX", typeof(int));
                idx.AutoIncrement = true;
                idx.AutoIncrementSeed = 1;
                idx.AutoIncrementStep = 1;
                // Making INDEX the primary key gives it a unique, non-null constraint and the key
                // index that Rows.Find uses in FindByINDEX. Adding a row whose INDEX repeats one
                // already in the table throws ConstraintException.
                this.PrimaryKey = new DataColumn[] { idx };
            }

            /// <summary>
            /// Reports TRow as the row class this table builds. It must agree with each subclass's
            /// NewRowFromBuilder, because the typed NewXRow methods cast NewRow's result to that
            /// same class.
            /// </summary>
            protected override Type GetRowType() { return typeof(TRow); }

            /// <summary>
            /// This indexer works by position, not by key. this[0] is the first entry in Rows
            /// whatever its INDEX is, and after a removal every later row moves down one position
            /// while its INDEX stays. A position outside 0 to Count-1 throws
            /// IndexOutOfRangeException. TypedTableBase also makes the table enumerable as TRow.
            /// </summary>
            public TRow this[int index] { get { return (TRow)this.Rows[index]; } }

            /// <summary>
            /// Finds the row through the primary key. For example, with rows numbered 1, 2 and 3
            /// and row 2 removed, FindByINDEX(2) returns null, while FindByINDEX(3) still finds the
            /// third row, now at position 1. A miss returns null; it does not throw.
            /// </summary>
            public TRow FindByINDEX(int index) { return (TRow)this.Rows.Find(index); }

            /// <summary>
            /// Counts every entry in Rows. A row marked Deleted but not yet accepted still counts,
            /// so Count can exceed the number of live rows.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }
        }

        /// <summary>
        /// Base of the typed rows: reads a column as T, DBNull as default(T).
        /// </summary>
        public abstract class ProjectDataRow : DataRow
        {
            /// <summary>
            /// Typed rows are created only by their table through NewRowFromBuilder. The builder
            /// ties the row to that table's record storage, so these classes are not meant to be
            /// constructed directly.
            /// </summary>
            protected ProjectDataRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Reads the raw column value and maps DBNull to default(T): 0 for int, uint and
            /// double, false for bool, and null for string and object. Any other value is unboxed
            /// by a direct cast, which needs the stored object to be exactly T. The column's
            /// DataType converts assigned values to that type, so typed columns read back cleanly.
            /// An object column read as a narrower T throws InvalidCastException if it holds
            /// something else. An unknown column name throws ArgumentException.
            /// </summary>
            protected T Get<T>(string column) { object v = this[column]; return v is DBNull ? default(T) : (T)v; }

            /// <summary>
            /// INDEX is read with a bare cast instead of Get, so a DBNull INDEX would throw rather
            /// than read as 0. Rows from NewRow already carry their number. Writing INDEX changes
            /// the primary key, so the new value must not already be used in the table.
            /// </summary>
            public int INDEX { get { return (int)this["INDEX"]; } set { this["INDEX"] = value; } }
        }

        /// <summary>
        /// The table holds seventeen columns: INDEX followed by the sixteen data columns below.
        /// Through TypedTableBase, a foreach or LINQ query over ActivePorts yields ActivePortsRow
        /// objects without casts.
        /// </summary>
        public class ActivePortsDataTable : ProjectDataTable<ActivePortsRow>
        {
            /// <summary>
            /// The order of the columns here is the order AddActivePortsRow's array must follow,
            /// one slot per column after INDEX. Inserting or moving a column without updating that
            /// array shifts later values into the wrong columns, or makes them fail type
            /// conversion.
            /// </summary>
            public ActivePortsDataTable() : base("ActivePorts")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("REQUIREMENTS_COMPLETED", typeof(bool));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("X", typeof(int));
                this.Columns.Add("Y", typeof(int));
                this.Columns.Add("WIDTH", typeof(int));
                this.Columns.Add("HEIGHT", typeof(int));
                // IMAGE_ROW and APP_CONFIG_OVERLAY_IMAGE are typed object, so they accept any
                // value. They get no empty-text default and start as DBNull on a new row.
                this.Columns.Add("IMAGE_ROW", typeof(object));
                this.Columns.Add("BOUNDS_X", typeof(int));
                this.Columns.Add("BOUNDS_Y", typeof(int));
                this.Columns.Add("BOUNDS_WIDTH", typeof(int));
                this.Columns.Add("BOUNDS_HEIGHT", typeof(int));
                this.Columns.Add("APP_CONFIG_OVERLAY_IMAGE", typeof(object));
                this.Columns.Add("APP_CONFIG_COMPLETED", typeof(bool));
            }

            /// <summary>
            /// Overrides the row factory so that NewRow returns an ActivePortsRow. The cast in
            /// NewActivePortsRow holds only because of this override.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActivePortsRow(builder); }
            /// <summary>
            /// Returns a detached row that already holds its INDEX, with "" in each string column
            /// and DBNull in the other columns. It becomes part of the table only after Rows.Add.
            /// </summary>
            public ActivePortsRow NewActivePortsRow() { return (ActivePortsRow)this.NewRow(); }
            /// <summary>
            /// Rows.Add throws ArgumentException for a row that already belongs to a table. A
            /// detached row from NewActivePortsRow is the expected input, and adding it also checks
            /// the INDEX key.
            /// </summary>
            public void AddActivePortsRow(ActivePortsRow row) { this.Rows.Add(row); }
            public ActivePortsRow AddActivePortsRow(string ID, string BIND_TABLE_NAME, int BIND_INDEX, bool REQUIREMENTS_COMPLETED, string STATUS, int X, int Y, int WIDTH, int HEIGHT, object IMAGE_ROW, int BOUNDS_X, int BOUNDS_Y, int BOUNDS_WIDTH, int BOUNDS_HEIGHT, object APP_CONFIG_OVERLAY_IMAGE, bool APP_CONFIG_COMPLETED)
            {
                ActivePortsRow row = this.NewActivePortsRow();
                // The leading null fills the INDEX slot. DataRow.ItemArray skips null elements, so
                // INDEX keeps the number NewRow drew. The same skip means a null string argument
                // leaves that column at "" rather than DBNull, and a null object argument leaves
                // the column at DBNull. The array has seventeen elements, one for each column.
                row.ItemArray = new object[] { null, ID, BIND_TABLE_NAME, BIND_INDEX, REQUIREMENTS_COMPLETED, STATUS, X, Y, WIDTH, HEIGHT, IMAGE_ROW, BOUNDS_X, BOUNDS_Y, BOUNDS_WIDTH, BOUNDS_HEIGHT, APP_CONFIG_OVERLAY_IMAGE, APP_CONFIG_COMPLETED };
                // Adding the row runs the primary-key check, so a duplicate INDEX throws here and
                // the row stays detached. The returned row is the instance now in the table.
                this.Rows.Add(row);
                return row;
            }
        }

        public class ActivePortsRow : ProjectDataRow
        {
            internal ActivePortsRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Every typed setter boxes the value and stores DBNull only when the box is null,
            /// which happens for a null string or object. For int, bool, double and uint properties
            /// the box is never null, so those setters always store the value and cannot clear the
            /// column.
            /// </summary>
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// Reports true only for DBNull. Because string columns default to "", a fresh row
            /// answers false. It answers true after ID = null or once DBNull has been stored, and
            /// in that state the ID getter returns null.
            /// </summary>
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// An unset BIND_INDEX reads 0 through Get, the same as a stored 0. The column has no
            /// constraint, so any number is accepted, including one that matches no row.
            /// </summary>
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// Bool columns in this table have no default, so REQUIREMENTS_COMPLETED reads false on
            /// a new row until it is written.
            /// </summary>
            public bool REQUIREMENTS_COMPLETED { get { return Get<bool>("REQUIREMENTS_COMPLETED"); } set { this["REQUIREMENTS_COMPLETED"] = (object)value ?? DBNull.Value; } }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public int X { get { return Get<int>("X"); } set { this["X"] = (object)value ?? DBNull.Value; } }
            public int Y { get { return Get<int>("Y"); } set { this["Y"] = (object)value ?? DBNull.Value; } }
            public int WIDTH { get { return Get<int>("WIDTH"); } set { this["WIDTH"] = (object)value ?? DBNull.Value; } }
            public int HEIGHT { get { return Get<int>("HEIGHT"); } set { this["HEIGHT"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// The getter returns whatever object was stored, or null for DBNull. Callers must test
            /// the runtime type themselves.
            /// </summary>
            public object IMAGE_ROW { get { return Get<object>("IMAGE_ROW"); } set { this["IMAGE_ROW"] = (object)value ?? DBNull.Value; } }
            public int BOUNDS_X { get { return Get<int>("BOUNDS_X"); } set { this["BOUNDS_X"] = (object)value ?? DBNull.Value; } }
            public int BOUNDS_Y { get { return Get<int>("BOUNDS_Y"); } set { this["BOUNDS_Y"] = (object)value ?? DBNull.Value; } }
            public int BOUNDS_WIDTH { get { return Get<int>("BOUNDS_WIDTH"); } set { this["BOUNDS_WIDTH"] = (object)value ?? DBNull.Value; } }
            public int BOUNDS_HEIGHT { get { return Get<int>("BOUNDS_HEIGHT"); } set { this["BOUNDS_HEIGHT"] = (object)value ?? DBNull.Value; } }
            public object APP_CONFIG_OVERLAY_IMAGE { get { return Get<object>("APP_CONFIG_OVERLAY_IMAGE"); } set { this["APP_CONFIG_OVERLAY_IMAGE"] = (object)value ?? DBNull.Value; } }
            public bool APP_CONFIG_COMPLETED { get { return Get<bool>("APP_CONFIG_COMPLETED"); } set { this["APP_CONFIG_COMPLETED"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// This table holds twenty-six columns: INDEX plus the twenty-five data columns below.
        /// </summary>
        public class ActiveConnectorsDataTable : ProjectDataTable<ActiveConnectorsRow>
        {
            public ActiveConnectorsDataTable() : base("ActiveConnectors")
            {
                // The binding columns come first here, while ActivePorts puts ID first. Each
                // table's AddXRow parameter order follows its own column order, not a shared
                // layout.
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("DATA_TYPE", typeof(string));
                // DATA_DIRECTION is one of the few columns with an IsNull helper, so callers can
                // tell an explicitly cleared value apart from the "" default.
                this.Columns.Add("DATA_DIRECTION", typeof(string));
                this.Columns.Add("CONNECTED", typeof(bool));
                this.Columns.Add("IS_SOURCE", typeof(bool));
                this.Columns.Add("HAS_SOURCE", typeof(bool));
                this.Columns.Add("FORCE_CONNECT", typeof(bool));
                this.Columns.Add("SOURCE_FLAG", typeof(bool));
                this.Columns.Add("NEED_ROUTING", typeof(bool));
                this.Columns.Add("INVERTED", typeof(bool));
                this.Columns.Add("X", typeof(int));
                this.Columns.Add("Y", typeof(int));
                this.Columns.Add("UNIT", typeof(string));
                // VALUE is a string here, while AppConfigItem has a VALUE column of type uint.
                // Code that copies values between the two by column name must convert them.
                this.Columns.Add("VALUE", typeof(string));
                this.Columns.Add("WIDTH", typeof(int));
                this.Columns.Add("HEIGHT", typeof(int));
                this.Columns.Add("IMAGE_ROW", typeof(object));
                this.Columns.Add("IO_LAY_ID", typeof(string));
                this.Columns.Add("ADDRESS", typeof(int));
                // NET and CONNECTOR_LINK are plain ints. Nothing here ties them to
                // ActiveNetSegment.NET or to any row's INDEX, and unset values read as 0.
                this.Columns.Add("NET", typeof(int));
                this.Columns.Add("CONNECTOR_LINK", typeof(int));
                this.Columns.Add("HARDWARE_TYP", typeof(string));
            }

            /// <summary>
            /// Like every table here, it overrides the factory so that NewRow and the typed helpers
            /// hand back ActiveConnectorsRow instances.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActiveConnectorsRow(builder); }
            public ActiveConnectorsRow NewActiveConnectorsRow() { return (ActiveConnectorsRow)this.NewRow(); }
            public void AddActiveConnectorsRow(ActiveConnectorsRow row) { this.Rows.Add(row); }
            public ActiveConnectorsRow AddActiveConnectorsRow(string BIND_TABLE_NAME, int BIND_INDEX, string ID, string STATUS, string DATA_TYPE, string DATA_DIRECTION, bool CONNECTED, bool IS_SOURCE, bool HAS_SOURCE, bool FORCE_CONNECT, bool SOURCE_FLAG, bool NEED_ROUTING, bool INVERTED, int X, int Y, string UNIT, string VALUE, int WIDTH, int HEIGHT, object IMAGE_ROW, string IO_LAY_ID, int ADDRESS, int NET, int CONNECTOR_LINK, string HARDWARE_TYP)
            {
                ActiveConnectorsRow row = this.NewActiveConnectorsRow();
                // The array has twenty-six elements: the INDEX slot, which ItemArray skips, plus
                // one for each data column in declared order.
                row.ItemArray = new object[] { null, BIND_TABLE_NAME, BIND_INDEX, ID, STATUS, DATA_TYPE, DATA_DIRECTION, CONNECTED, IS_SOURCE, HAS_SOURCE, FORCE_CONNECT, SOURCE_FLAG, NEED_ROUTING, INVERTED, X, Y, UNIT, VALUE, WIDTH, HEIGHT, IMAGE_ROW, IO_LAY_ID, ADDRESS, NET, CONNECTOR_LINK, HARDWARE_TYP };
                this.Rows.Add(row);
                return row;
            }
        }

        public class ActiveConnectorsRow : ProjectDataRow
        {
            internal ActiveConnectorsRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public string DATA_TYPE { get { return Get<string>("DATA_TYPE"); } set { this["DATA_TYPE"] = (object)value ?? DBNull.Value; } }
            public string DATA_DIRECTION { get { return Get<string>("DATA_DIRECTION"); } set { this["DATA_DIRECTION"] = (object)value ?? DBNull.Value; } }
            public bool IsDATA_DIRECTIONNull() { return this.IsNull("DATA_DIRECTION"); }
            /// <summary>
            /// The seven bool flags in this row all start as DBNull and read false until they are
            /// set. A setter cannot return them to DBNull.
            /// </summary>
            public bool CONNECTED { get { return Get<bool>("CONNECTED"); } set { this["CONNECTED"] = (object)value ?? DBNull.Value; } }
            public bool IS_SOURCE { get { return Get<bool>("IS_SOURCE"); } set { this["IS_SOURCE"] = (object)value ?? DBNull.Value; } }
            public bool HAS_SOURCE { get { return Get<bool>("HAS_SOURCE"); } set { this["HAS_SOURCE"] = (object)value ?? DBNull.Value; } }
            public bool FORCE_CONNECT { get { return Get<bool>("FORCE_CONNECT"); } set { this["FORCE_CONNECT"] = (object)value ?? DBNull.Value; } }
            public bool SOURCE_FLAG { get { return Get<bool>("SOURCE_FLAG"); } set { this["SOURCE_FLAG"] = (object)value ?? DBNull.Value; } }
            public bool NEED_ROUTING { get { return Get<bool>("NEED_ROUTING"); } set { this["NEED_ROUTING"] = (object)value ?? DBNull.Value; } }
            public bool INVERTED { get { return Get<bool>("INVERTED"); } set { this["INVERTED"] = (object)value ?? DBNull.Value; } }
            public int X { get { return Get<int>("X"); } set { this["X"] = (object)value ?? DBNull.Value; } }
            public int Y { get { return Get<int>("Y"); } set { this["Y"] = (object)value ?? DBNull.Value; } }
            public string UNIT { get { return Get<string>("UNIT"); } set { this["UNIT"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// VALUE and UNIT are strings, so numbers stored here keep whatever text form the
            /// caller wrote.
            /// </summary>
            public string VALUE { get { return Get<string>("VALUE"); } set { this["VALUE"] = (object)value ?? DBNull.Value; } }
            public int WIDTH { get { return Get<int>("WIDTH"); } set { this["WIDTH"] = (object)value ?? DBNull.Value; } }
            public int HEIGHT { get { return Get<int>("HEIGHT"); } set { this["HEIGHT"] = (object)value ?? DBNull.Value; } }
            public object IMAGE_ROW { get { return Get<object>("IMAGE_ROW"); } set { this["IMAGE_ROW"] = (object)value ?? DBNull.Value; } }
            public string IO_LAY_ID { get { return Get<string>("IO_LAY_ID"); } set { this["IO_LAY_ID"] = (object)value ?? DBNull.Value; } }
            public int ADDRESS { get { return Get<int>("ADDRESS"); } set { this["ADDRESS"] = (object)value ?? DBNull.Value; } }
            public int NET { get { return Get<int>("NET"); } set { this["NET"] = (object)value ?? DBNull.Value; } }
            public int CONNECTOR_LINK { get { return Get<int>("CONNECTOR_LINK"); } set { this["CONNECTOR_LINK"] = (object)value ?? DBNull.Value; } }
            public string HARDWARE_TYP { get { return Get<string>("HARDWARE_TYP"); } set { this["HARDWARE_TYP"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus nine columns. NET is not unique, so several segment rows may
        /// share the same NET number.
        /// </summary>
        public class ActiveNetSegmentDataTable : ProjectDataTable<ActiveNetSegmentRow>
        {
            public ActiveNetSegmentDataTable() : base("ActiveNetSegment")
            {
                this.Columns.Add("NET", typeof(int));
                this.Columns.Add("FIX", typeof(bool));
                this.Columns.Add("HAS_SOURCE", typeof(bool));
                this.Columns.Add("NEED_ROUTE", typeof(bool));
                this.Columns.Add("X", typeof(int));
                this.Columns.Add("Y", typeof(int));
                this.Columns.Add("WIDTH", typeof(int));
                this.Columns.Add("HEIGHT", typeof(int));
                this.Columns.Add("STATUS", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActiveNetSegmentRow(builder); }
            public ActiveNetSegmentRow NewActiveNetSegmentRow() { return (ActiveNetSegmentRow)this.NewRow(); }
            public void AddActiveNetSegmentRow(ActiveNetSegmentRow row) { this.Rows.Add(row); }
            public ActiveNetSegmentRow AddActiveNetSegmentRow(int NET, bool FIX, bool HAS_SOURCE, bool NEED_ROUTE, int X, int Y, int WIDTH, int HEIGHT, string STATUS)
            {
                ActiveNetSegmentRow row = this.NewActiveNetSegmentRow();
                // The array has ten elements, the INDEX slot plus nine values. A null STATUS
                // leaves the "" default in place.
                row.ItemArray = new object[] { null, NET, FIX, HAS_SOURCE, NEED_ROUTE, X, Y, WIDTH, HEIGHT, STATUS };
                this.Rows.Add(row);
                return row;
            }
        }

        public class ActiveNetSegmentRow : ProjectDataRow
        {
            internal ActiveNetSegmentRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// An unset NET reads 0 through Get, which cannot be told apart from a stored 0.
            /// </summary>
            public int NET { get { return Get<int>("NET"); } set { this["NET"] = (object)value ?? DBNull.Value; } }
            public bool FIX { get { return Get<bool>("FIX"); } set { this["FIX"] = (object)value ?? DBNull.Value; } }
            public bool HAS_SOURCE { get { return Get<bool>("HAS_SOURCE"); } set { this["HAS_SOURCE"] = (object)value ?? DBNull.Value; } }
            public bool NEED_ROUTE { get { return Get<bool>("NEED_ROUTE"); } set { this["NEED_ROUTE"] = (object)value ?? DBNull.Value; } }
            public int X { get { return Get<int>("X"); } set { this["X"] = (object)value ?? DBNull.Value; } }
            public int Y { get { return Get<int>("Y"); } set { this["Y"] = (object)value ?? DBNull.Value; } }
            public int WIDTH { get { return Get<int>("WIDTH"); } set { this["WIDTH"] = (object)value ?? DBNull.Value; } }
            public int HEIGHT { get { return Get<int>("HEIGHT"); } set { this["HEIGHT"] = (object)value ?? DBNull.Value; } }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus fifteen data columns. It is the only table in the set with a
        /// non-string column default.
        /// </summary>
        public class ActiveTextsDataTable : ProjectDataTable<ActiveTextsRow>
        {
            public ActiveTextsDataTable() : base("ActiveTexts")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("TEXT", typeof(string));
                this.Columns.Add("TEXT_ORIGINAL", typeof(string));
                this.Columns.Add("FIX_POSITION", typeof(bool));
                // SHOW_TRIGGER_ORIGINAL is text, while SHOW_TRIGGER next to it is a bool. The two
                // hold different kinds of value under related names.
                this.Columns.Add("SHOW_TRIGGER_ORIGINAL", typeof(string));
                // SHOW_TRIGGER starts as true on every new row, so a row created without setting
                // it reads true. The other bool columns here read false until written. The
                // string-default pass in the DataSet constructor changes only string columns, so
                // this default stays.
                this.Columns.Add("SHOW_TRIGGER", typeof(bool)).DefaultValue = true;
                this.Columns.Add("READ_ONLY", typeof(bool));
                this.Columns.Add("X", typeof(int));
                this.Columns.Add("Y", typeof(int));
                this.Columns.Add("LAYOUT", typeof(string));
                // FORMATTED_TEXT is stored as object, but the row property and the Add overload
                // both type it as FormattedText.
                this.Columns.Add("FORMATTED_TEXT", typeof(object));
                this.Columns.Add("CONTAINS_PLACEHOLDER", typeof(bool));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ActiveTextsRow(builder); }
            public ActiveTextsRow NewActiveTextsRow() { return (ActiveTextsRow)this.NewRow(); }
            public void AddActiveTextsRow(ActiveTextsRow row) { this.Rows.Add(row); }
            /// <summary>
            /// The FormattedText parameter is the only type check on what this overload stores in
            /// the object column. A null argument leaves the column at DBNull.
            /// </summary>
            public ActiveTextsRow AddActiveTextsRow(string ID, int BIND_INDEX, string BIND_TABLE_NAME, string STATUS, string TEXT, string TEXT_ORIGINAL, bool FIX_POSITION, string SHOW_TRIGGER_ORIGINAL, bool SHOW_TRIGGER, bool READ_ONLY, int X, int Y, string LAYOUT, global::System.Windows.Media.FormattedText FORMATTED_TEXT, bool CONTAINS_PLACEHOLDER)
            {
                ActiveTextsRow row = this.NewActiveTextsRow();
                // The array has sixteen elements, the INDEX slot plus fifteen values, matching the
                // column order above.
                row.ItemArray = new object[] { null, ID, BIND_INDEX, BIND_TABLE_NAME, STATUS, TEXT, TEXT_ORIGINAL, FIX_POSITION, SHOW_TRIGGER_ORIGINAL, SHOW_TRIGGER, READ_ONLY, X, Y, LAYOUT, FORMATTED_TEXT, CONTAINS_PLACEHOLDER };
                this.Rows.Add(row);
                return row;
            }
        }

        public class ActiveTextsRow : ProjectDataRow
        {
            internal ActiveTextsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public string TEXT { get { return Get<string>("TEXT"); } set { this["TEXT"] = (object)value ?? DBNull.Value; } }
            public string TEXT_ORIGINAL { get { return Get<string>("TEXT_ORIGINAL"); } set { this["TEXT_ORIGINAL"] = (object)value ?? DBNull.Value; } }
            public bool FIX_POSITION { get { return Get<bool>("FIX_POSITION"); } set { this["FIX_POSITION"] = (object)value ?? DBNull.Value; } }
            public string SHOW_TRIGGER_ORIGINAL { get { return Get<string>("SHOW_TRIGGER_ORIGINAL"); } set { this["SHOW_TRIGGER_ORIGINAL"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// Because of the "" default, this answers false on new rows and true only after an
            /// explicit null or a stored DBNull.
            /// </summary>
            public bool IsSHOW_TRIGGER_ORIGINALNull() { return this.IsNull("SHOW_TRIGGER_ORIGINAL"); }
            /// <summary>
            /// Because of the column default, this reads true on a fresh row, unlike the other bool
            /// properties.
            /// </summary>
            public bool SHOW_TRIGGER { get { return Get<bool>("SHOW_TRIGGER"); } set { this["SHOW_TRIGGER"] = (object)value ?? DBNull.Value; } }
            public bool READ_ONLY { get { return Get<bool>("READ_ONLY"); } set { this["READ_ONLY"] = (object)value ?? DBNull.Value; } }
            public int X { get { return Get<int>("X"); } set { this["X"] = (object)value ?? DBNull.Value; } }
            public int Y { get { return Get<int>("Y"); } set { this["Y"] = (object)value ?? DBNull.Value; } }
            public string LAYOUT { get { return Get<string>("LAYOUT"); } set { this["LAYOUT"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// The getter casts the stored object to FormattedText. A value of any other type in
            /// this column makes the read throw InvalidCastException, so the column should only be
            /// written through this property or AddActiveTextsRow.
            /// </summary>
            public global::System.Windows.Media.FormattedText FORMATTED_TEXT { get { return Get<global::System.Windows.Media.FormattedText>("FORMATTED_TEXT"); } set { this["FORMATTED_TEXT"] = (object)value ?? DBNull.Value; } }
            public bool CONTAINS_PLACEHOLDER { get { return Get<bool>("CONTAINS_PLACEHOLDER"); } set { this["CONTAINS_PLACEHOLDER"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus seven columns. It is the only table with a removal helper.
        /// </summary>
        public class ResourcesDataTable : ProjectDataTable<ResourcesRow>
        {
            public ResourcesDataTable() : base("Resources")
            {
                // TYP is an object column, so it holds any value and reads null when unset.
                this.Columns.Add("TYP", typeof(object));
                this.Columns.Add("MAPPING", typeof(int));
                this.Columns.Add("ADDRESS", typeof(int));
                this.Columns.Add("ADDRESS_OUT", typeof(int));
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("INTERNAL", typeof(bool));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ResourcesRow(builder); }
            public ResourcesRow NewResourcesRow() { return (ResourcesRow)this.NewRow(); }
            public void AddResourcesRow(ResourcesRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted. Count drops,
            /// later rows shift down one position while keeping their INDEX, and FindByINDEX with
            /// the removed number then returns null.
            /// </summary>
            public void RemoveResourcesRow(ResourcesRow row) { this.Rows.Remove(row); }
            public ResourcesRow AddResourcesRow(object TYP, int MAPPING, int ADDRESS, int ADDRESS_OUT, string BIND_TABLE_NAME, int BIND_INDEX, bool INTERNAL)
            {
                ResourcesRow row = this.NewResourcesRow();
                // The array has eight elements: the INDEX slot plus TYP, MAPPING, ADDRESS,
                // ADDRESS_OUT, BIND_TABLE_NAME, BIND_INDEX and INTERNAL in column order.
                row.ItemArray = new object[] { null, TYP, MAPPING, ADDRESS, ADDRESS_OUT, BIND_TABLE_NAME, BIND_INDEX, INTERNAL };
                this.Rows.Add(row);
                return row;
            }
        }

        public class ResourcesRow : ProjectDataRow
        {
            internal ResourcesRow(DataRowBuilder builder) : base(builder) { }
            public object TYP { get { return Get<object>("TYP"); } set { this["TYP"] = (object)value ?? DBNull.Value; } }
            public int MAPPING { get { return Get<int>("MAPPING"); } set { this["MAPPING"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// ADDRESS and ADDRESS_OUT read 0 when unset, the same as a stored address 0.
            /// </summary>
            public int ADDRESS { get { return Get<int>("ADDRESS"); } set { this["ADDRESS"] = (object)value ?? DBNull.Value; } }
            public int ADDRESS_OUT { get { return Get<int>("ADDRESS_OUT"); } set { this["ADDRESS_OUT"] = (object)value ?? DBNull.Value; } }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public bool INTERNAL { get { return Get<bool>("INTERNAL"); } set { this["INTERNAL"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus ten columns, with Name and MultipleActive in mixed case
        /// beside the upper-case names. Callers must use those exact spellings.
        /// </summary>
        public class PassivePortsDataTable : ProjectDataTable<PassivePortsRow>
        {
            public PassivePortsDataTable() : base("PassivePorts")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("Name", typeof(string));
                this.Columns.Add("MultipleActive", typeof(bool));
                this.Columns.Add("NAME_EXTENSION", typeof(string));
                this.Columns.Add("ENABLE", typeof(bool));
                this.Columns.Add("UNIT", typeof(string));
                // FACTOR is a double. An unset FACTOR reads 0.0 through Get, not 1.0, so a row
                // created without setting it scales by zero wherever the factor is multiplied.
                this.Columns.Add("FACTOR", typeof(double));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassivePortsRow(builder); }
            public PassivePortsRow NewPassivePortsRow() { return (PassivePortsRow)this.NewRow(); }
            public void AddPassivePortsRow(PassivePortsRow row) { this.Rows.Add(row); }
            public PassivePortsRow AddPassivePortsRow(string ID, int BIND_INDEX, string BIND_TABLE_NAME, string STATUS, string Name, bool MultipleActive, string NAME_EXTENSION, bool ENABLE, string UNIT, double FACTOR)
            {
                PassivePortsRow row = this.NewPassivePortsRow();
                // The array has eleven elements, the INDEX slot followed by the ten values in
                // declared order.
                row.ItemArray = new object[] { null, ID, BIND_INDEX, BIND_TABLE_NAME, STATUS, Name, MultipleActive, NAME_EXTENSION, ENABLE, UNIT, FACTOR };
                this.Rows.Add(row);
                return row;
            }
        }

        public class PassivePortsRow : ProjectDataRow
        {
            internal PassivePortsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = (object)value ?? DBNull.Value; } }
            public bool MultipleActive { get { return Get<bool>("MultipleActive"); } set { this["MultipleActive"] = (object)value ?? DBNull.Value; } }
            public string NAME_EXTENSION { get { return Get<string>("NAME_EXTENSION"); } set { this["NAME_EXTENSION"] = (object)value ?? DBNull.Value; } }
            public bool ENABLE { get { return Get<bool>("ENABLE"); } set { this["ENABLE"] = (object)value ?? DBNull.Value; } }
            public string UNIT { get { return Get<string>("UNIT"); } set { this["UNIT"] = (object)value ?? DBNull.Value; } }
            public double FACTOR { get { return Get<double>("FACTOR"); } set { this["FACTOR"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus three columns. CallPosition is a plain int with no uniqueness
        /// rule.
        /// </summary>
        public class PassiveModulesDataTable : ProjectDataTable<PassiveModulesRow>
        {
            public PassiveModulesDataTable() : base("PassiveModules")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("CallPosition", typeof(int));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveModulesRow(builder); }
            public PassiveModulesRow NewPassiveModulesRow() { return (PassiveModulesRow)this.NewRow(); }
            public void AddPassiveModulesRow(PassiveModulesRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Designer form with the row values in column order; the fourth value has no column in this table and is not stored.
            /// </summary>
            public PassiveModulesRow AddPassiveModulesRow(string ID, string STATUS, int CallPosition, bool unused)
            {
                PassiveModulesRow row = this.NewPassiveModulesRow();
                // The array has four elements: the INDEX slot plus ID, STATUS and CallPosition.
                // The last parameter has no slot in it.
                row.ItemArray = new object[] { null, ID, STATUS, CallPosition };
                this.Rows.Add(row);
                return row;
            }
        }

        public class PassiveModulesRow : ProjectDataRow
        {
            internal PassiveModulesRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// An unset CallPosition reads 0, so new rows all share position 0 until it is
            /// assigned.
            /// </summary>
            public int CallPosition { get { return Get<int>("CallPosition"); } set { this["CallPosition"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// No value-taking Add overload exists here. Rows are made with NewPassiveCombinationsRow,
        /// filled through the properties, then added with AddPassiveCombinationsRow.
        /// </summary>
        public class PassiveCombinationsDataTable : ProjectDataTable<PassiveCombinationsRow>
        {
            public PassiveCombinationsDataTable() : base("PassiveCombinations")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("CallPosition", typeof(int));
                this.Columns.Add("NAME", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveCombinationsRow(builder); }
            public PassiveCombinationsRow NewPassiveCombinationsRow() { return (PassiveCombinationsRow)this.NewRow(); }
            /// <summary>
            /// Adding runs the INDEX key check. A row from another table or one already added
            /// throws ArgumentException.
            /// </summary>
            public void AddPassiveCombinationsRow(PassiveCombinationsRow row) { this.Rows.Add(row); }
        }

        public class PassiveCombinationsRow : ProjectDataRow
        {
            internal PassiveCombinationsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public int CallPosition { get { return Get<int>("CallPosition"); } set { this["CallPosition"] = (object)value ?? DBNull.Value; } }
            public string NAME { get { return Get<string>("NAME"); } set { this["NAME"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The rows hold only INDEX, ID, STATUS and DATA_TYPE. None of their columns names the
        /// combination they belong to.
        /// </summary>
        public class PassiveCombinationInputsDataTable : ProjectDataTable<PassiveCombinationInputsRow>
        {
            public PassiveCombinationInputsDataTable() : base("PassiveCombinationInputs")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("DATA_TYPE", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveCombinationInputsRow(builder); }
            public PassiveCombinationInputsRow NewPassiveCombinationInputsRow() { return (PassiveCombinationInputsRow)this.NewRow(); }
            public void AddPassiveCombinationInputsRow(PassiveCombinationInputsRow row) { this.Rows.Add(row); }
        }

        public class PassiveCombinationInputsRow : ProjectDataRow
        {
            internal PassiveCombinationInputsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public string DATA_TYPE { get { return Get<string>("DATA_TYPE"); } set { this["DATA_TYPE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The outputs table has the same three columns as the inputs table, but the two are
        /// separate tables with separate INDEX sequences, so equal INDEX values do not link rows.
        /// </summary>
        public class PassiveCombinationOutputsDataTable : ProjectDataTable<PassiveCombinationOutputsRow>
        {
            public PassiveCombinationOutputsDataTable() : base("PassiveCombinationOutputs")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("DATA_TYPE", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveCombinationOutputsRow(builder); }
            public PassiveCombinationOutputsRow NewPassiveCombinationOutputsRow() { return (PassiveCombinationOutputsRow)this.NewRow(); }
            public void AddPassiveCombinationOutputsRow(PassiveCombinationOutputsRow row) { this.Rows.Add(row); }
        }

        public class PassiveCombinationOutputsRow : ProjectDataRow
        {
            internal PassiveCombinationOutputsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public string DATA_TYPE { get { return Get<string>("DATA_TYPE"); } set { this["DATA_TYPE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// Here BIND_INDEX comes before BIND_TABLE_NAME and ID comes last. AddPassiveTextsRow's
        /// parameter order follows this layout.
        /// </summary>
        public class PassiveTextsDataTable : ProjectDataTable<PassiveTextsRow>
        {
            public PassiveTextsDataTable() : base("PassiveTexts")
            {
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("TEXT", typeof(string));
                this.Columns.Add("TEXT_ORIGINAL", typeof(string));
                this.Columns.Add("ID", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveTextsRow(builder); }
            public PassiveTextsRow NewPassiveTextsRow() { return (PassiveTextsRow)this.NewRow(); }
            public void AddPassiveTextsRow(PassiveTextsRow row) { this.Rows.Add(row); }
            public PassiveTextsRow AddPassiveTextsRow(int BIND_INDEX, string BIND_TABLE_NAME, string TEXT, string TEXT_ORIGINAL, string ID)
            {
                PassiveTextsRow row = this.NewPassiveTextsRow();
                // The array has six elements. A null TEXT, TEXT_ORIGINAL or ID leaves the ""
                // default, so IsIDNull stays false for rows added this way.
                row.ItemArray = new object[] { null, BIND_INDEX, BIND_TABLE_NAME, TEXT, TEXT_ORIGINAL, ID };
                this.Rows.Add(row);
                return row;
            }
        }

        public class PassiveTextsRow : ProjectDataRow
        {
            internal PassiveTextsRow(DataRowBuilder builder) : base(builder) { }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public string TEXT { get { return Get<string>("TEXT"); } set { this["TEXT"] = (object)value ?? DBNull.Value; } }
            public string TEXT_ORIGINAL { get { return Get<string>("TEXT_ORIGINAL"); } set { this["TEXT_ORIGINAL"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
        }

        /// <summary>
        /// The table holds INDEX plus three columns. DEVICE_NR is not a key, so two rows may carry
        /// the same number.
        /// </summary>
        public class PassiveDevicesDataTable : ProjectDataTable<PassiveDevicesRow>
        {
            public PassiveDevicesDataTable() : base("PassiveDevices")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("DEVICE_NR", typeof(int));
                this.Columns.Add("STATUS", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveDevicesRow(builder); }
            public PassiveDevicesRow NewPassiveDevicesRow() { return (PassiveDevicesRow)this.NewRow(); }
            public void AddPassiveDevicesRow(PassiveDevicesRow row) { this.Rows.Add(row); }
            public PassiveDevicesRow AddPassiveDevicesRow(string ID, int DEVICE_NR, string STATUS)
            {
                PassiveDevicesRow row = this.NewPassiveDevicesRow();
                // The array has four elements, the INDEX slot plus ID, DEVICE_NR and STATUS.
                row.ItemArray = new object[] { null, ID, DEVICE_NR, STATUS };
                this.Rows.Add(row);
                return row;
            }
        }

        public class PassiveDevicesRow : ProjectDataRow
        {
            internal PassiveDevicesRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            /// <summary>
            /// An unset DEVICE_NR reads 0, the same as a stored device number 0.
            /// </summary>
            public int DEVICE_NR { get { return Get<int>("DEVICE_NR"); } set { this["DEVICE_NR"] = (object)value ?? DBNull.Value; } }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// This table has no NewPassiveFlagsRow or Add helper. Callers use NewRow, cast the result
        /// to PassiveFlagsRow, and add it through Rows.Add.
        /// </summary>
        public class PassiveFlagsDataTable : ProjectDataTable<PassiveFlagsRow>
        {
            public PassiveFlagsDataTable() : base("PassiveFlags")
            {
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("STATUS", typeof(string));
                this.Columns.Add("MerkerNummer", typeof(int));
            }

            /// <summary>
            /// Because of this override, the plain NewRow call already returns a PassiveFlagsRow,
            /// so that cast holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PassiveFlagsRow(builder); }
        }

        public class PassiveFlagsRow : ProjectDataRow
        {
            internal PassiveFlagsRow(DataRowBuilder builder) : base(builder) { }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string STATUS { get { return Get<string>("STATUS"); } set { this["STATUS"] = (object)value ?? DBNull.Value; } }
            public int MerkerNummer { get { return Get<int>("MerkerNummer"); } set { this["MerkerNummer"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds a single Name column besides INDEX. Rows are found by position or by
        /// INDEX, not by Name.
        /// </summary>
        public class SettingsDataTable : ProjectDataTable<SettingsRow>
        {
            public SettingsDataTable() : base("Settings")
            {
                this.Columns.Add("Name", typeof(string));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SettingsRow(builder); }
            public SettingsRow NewSettingsRow() { return (SettingsRow)this.NewRow(); }
            public void AddSettingsRow(SettingsRow row) { this.Rows.Add(row); }
            public SettingsRow AddSettingsRow(string Name)
            {
                SettingsRow row = this.NewSettingsRow();
                // The array has two elements. A null Name is skipped, so the row keeps the ""
                // default.
                row.ItemArray = new object[] { null, Name };
                this.Rows.Add(row);
                return row;
            }
        }

        public class SettingsRow : ProjectDataRow
        {
            internal SettingsRow(DataRowBuilder builder) : base(builder) { }
            public string Name { get { return Get<string>("Name"); } set { this["Name"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus four columns, and VALUE uses the full uint range from 0 to
        /// 4294967295.
        /// </summary>
        public class AppConfigItemDataTable : ProjectDataTable<AppConfigItemRow>
        {
            public AppConfigItemDataTable() : base("AppConfigItem")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ADDRESS", typeof(int));
                // Because the column type is uint, Get<uint> can unbox what it stores. A negative
                // number assigned through the untyped indexer fails conversion instead of
                // wrapping.
                this.Columns.Add("VALUE", typeof(uint));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AppConfigItemRow(builder); }
            public AppConfigItemRow NewAppConfigItemRow() { return (AppConfigItemRow)this.NewRow(); }
            public void AddAppConfigItemRow(AppConfigItemRow row) { this.Rows.Add(row); }
        }

        public class AppConfigItemRow : ProjectDataRow
        {
            internal AppConfigItemRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public int ADDRESS { get { return Get<int>("ADDRESS"); } set { this["ADDRESS"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// An unset VALUE reads 0, the same as a stored zero.
            /// </summary>
            public uint VALUE { get { return Get<uint>("VALUE"); } set { this["VALUE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// Rows are made with NewRow and added through Rows.Add, since no typed helpers are given.
        /// DATA_INDEX is a uint and is not unique.
        /// </summary>
        public class DeviceConfigDataDataTable : ProjectDataTable<DeviceConfigDataRow>
        {
            public DeviceConfigDataDataTable() : base("DeviceConfigData")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                // DATA_INDEX and DATA_VALUE are both uint, so their typed getters unbox directly,
                // and unset values read 0.
                this.Columns.Add("DATA_INDEX", typeof(uint));
                this.Columns.Add("DATA_VALUE", typeof(uint));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceConfigDataRow(builder); }
        }

        public class DeviceConfigDataRow : ProjectDataRow
        {
            internal DeviceConfigDataRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public uint DATA_INDEX { get { return Get<uint>("DATA_INDEX"); } set { this["DATA_INDEX"] = (object)value ?? DBNull.Value; } }
            public uint DATA_VALUE { get { return Get<uint>("DATA_VALUE"); } set { this["DATA_VALUE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// MODE, INPUT_VOLTAGE, EXTERNAL_TEST_MODE and TRIGGER_MODE are object columns. They take
        /// any value and read null when unset.
        /// </summary>
        public class DeviceInitDataInputDataTable : ProjectDataTable<DeviceInitDataInputRow>
        {
            public DeviceInitDataInputDataTable() : base("DeviceInitDataInput")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                // Because MODE is typed object, the column does no conversion, and callers get
                // back exactly the object they stored.
                this.Columns.Add("MODE", typeof(object));
                this.Columns.Add("INPUT_VOLTAGE", typeof(object));
                this.Columns.Add("ON_FILTER", typeof(int));
                this.Columns.Add("OFF_FILTER", typeof(int));
                this.Columns.Add("EXTERNAL_TEST_MODE", typeof(object));
                this.Columns.Add("TRIGGER_MODE", typeof(object));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInitDataInputRow(builder); }
        }

        public class DeviceInitDataInputRow : ProjectDataRow
        {
            internal DeviceInitDataInputRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public object MODE { get { return Get<object>("MODE"); } set { this["MODE"] = (object)value ?? DBNull.Value; } }
            public object INPUT_VOLTAGE { get { return Get<object>("INPUT_VOLTAGE"); } set { this["INPUT_VOLTAGE"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// ON_FILTER and OFF_FILTER are ints that read 0 when unset. Only NewRow and Rows.Add
            /// create rows in this table.
            /// </summary>
            public int ON_FILTER { get { return Get<int>("ON_FILTER"); } set { this["ON_FILTER"] = (object)value ?? DBNull.Value; } }
            public int OFF_FILTER { get { return Get<int>("OFF_FILTER"); } set { this["OFF_FILTER"] = (object)value ?? DBNull.Value; } }
            public object EXTERNAL_TEST_MODE { get { return Get<object>("EXTERNAL_TEST_MODE"); } set { this["EXTERNAL_TEST_MODE"] = (object)value ?? DBNull.Value; } }
            public object TRIGGER_MODE { get { return Get<object>("TRIGGER_MODE"); } set { this["TRIGGER_MODE"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus twenty-two columns: binding and text columns, four bool
        /// outputs, twelve object inputs in A/B pairs, and DEACTIVATION.
        /// </summary>
        public class DeviceInitDataFastSwitchOffElementDataTable : ProjectDataTable<DeviceInitDataFastSwitchOffElementRow>
        {
            public DeviceInitDataFastSwitchOffElementDataTable() : base("DeviceInitDataFastSwitchOffElement")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("TEXT_NAME", typeof(string));
                this.Columns.Add("VIEW_POSITION", typeof(int));
                // The SAFETY_OUTPUT columns are bool here and in the coupling-element table, but
                // int in DeviceInitDataSafetyOutputDelay. Values copied by column name between
                // these tables must be converted.
                this.Columns.Add("SAFETY_OUTPUT1", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT2", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT3", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT4", typeof(bool));
                // Each INPUTnA/INPUTnB pair is a pair of object columns with no type check. Unset
                // inputs read null.
                this.Columns.Add("INPUT1A", typeof(object));
                this.Columns.Add("INPUT1B", typeof(object));
                this.Columns.Add("INPUT2A", typeof(object));
                this.Columns.Add("INPUT2B", typeof(object));
                this.Columns.Add("INPUT3A", typeof(object));
                this.Columns.Add("INPUT3B", typeof(object));
                this.Columns.Add("INPUT4A", typeof(object));
                this.Columns.Add("INPUT4B", typeof(object));
                this.Columns.Add("INPUT5A", typeof(object));
                this.Columns.Add("INPUT5B", typeof(object));
                this.Columns.Add("INPUT6A", typeof(object));
                this.Columns.Add("INPUT6B", typeof(object));
                // DEACTIVATION is an object column like the inputs and also starts as DBNull on a
                // new row.
                this.Columns.Add("DEACTIVATION", typeof(object));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInitDataFastSwitchOffElementRow(builder); }
        }

        public class DeviceInitDataFastSwitchOffElementRow : ProjectDataRow
        {
            internal DeviceInitDataFastSwitchOffElementRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string TEXT_NAME { get { return Get<string>("TEXT_NAME"); } set { this["TEXT_NAME"] = (object)value ?? DBNull.Value; } }
            public int VIEW_POSITION { get { return Get<int>("VIEW_POSITION"); } set { this["VIEW_POSITION"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT1 { get { return Get<bool>("SAFETY_OUTPUT1"); } set { this["SAFETY_OUTPUT1"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT2 { get { return Get<bool>("SAFETY_OUTPUT2"); } set { this["SAFETY_OUTPUT2"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT3 { get { return Get<bool>("SAFETY_OUTPUT3"); } set { this["SAFETY_OUTPUT3"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT4 { get { return Get<bool>("SAFETY_OUTPUT4"); } set { this["SAFETY_OUTPUT4"] = (object)value ?? DBNull.Value; } }
            public object INPUT1A { get { return Get<object>("INPUT1A"); } set { this["INPUT1A"] = (object)value ?? DBNull.Value; } }
            public object INPUT1B { get { return Get<object>("INPUT1B"); } set { this["INPUT1B"] = (object)value ?? DBNull.Value; } }
            public object INPUT2A { get { return Get<object>("INPUT2A"); } set { this["INPUT2A"] = (object)value ?? DBNull.Value; } }
            public object INPUT2B { get { return Get<object>("INPUT2B"); } set { this["INPUT2B"] = (object)value ?? DBNull.Value; } }
            public object INPUT3A { get { return Get<object>("INPUT3A"); } set { this["INPUT3A"] = (object)value ?? DBNull.Value; } }
            public object INPUT3B { get { return Get<object>("INPUT3B"); } set { this["INPUT3B"] = (object)value ?? DBNull.Value; } }
            public object INPUT4A { get { return Get<object>("INPUT4A"); } set { this["INPUT4A"] = (object)value ?? DBNull.Value; } }
            public object INPUT4B { get { return Get<object>("INPUT4B"); } set { this["INPUT4B"] = (object)value ?? DBNull.Value; } }
            public object INPUT5A { get { return Get<object>("INPUT5A"); } set { this["INPUT5A"] = (object)value ?? DBNull.Value; } }
            public object INPUT5B { get { return Get<object>("INPUT5B"); } set { this["INPUT5B"] = (object)value ?? DBNull.Value; } }
            public object INPUT6A { get { return Get<object>("INPUT6A"); } set { this["INPUT6A"] = (object)value ?? DBNull.Value; } }
            public object INPUT6B { get { return Get<object>("INPUT6B"); } set { this["INPUT6B"] = (object)value ?? DBNull.Value; } }
            public object DEACTIVATION { get { return Get<object>("DEACTIVATION"); } set { this["DEACTIVATION"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus nine columns. MODE, COUNTING_DIRECTION and MOVEMENT_TYPE are
        /// object columns, while the others are text or int.
        /// </summary>
        public class DeviceInitDataEncoderCounterDataTable : ProjectDataTable<DeviceInitDataEncoderCounterRow>
        {
            public DeviceInitDataEncoderCounterDataTable() : base("DeviceInitDataEncoderCounter")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("MODE", typeof(object));
                this.Columns.Add("COUNTING_DIRECTION", typeof(object));
                this.Columns.Add("MOVEMENT_TYPE", typeof(object));
                // RESOLUTION, STANDSTILL_SPEED and MAXIMUM_SPEED are ints with no range check, and
                // unset values read 0.
                this.Columns.Add("RESOLUTION", typeof(int));
                this.Columns.Add("STANDSTILL_SPEED", typeof(int));
                this.Columns.Add("MAXIMUM_SPEED", typeof(int));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInitDataEncoderCounterRow(builder); }
        }

        public class DeviceInitDataEncoderCounterRow : ProjectDataRow
        {
            internal DeviceInitDataEncoderCounterRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public object MODE { get { return Get<object>("MODE"); } set { this["MODE"] = (object)value ?? DBNull.Value; } }
            public object COUNTING_DIRECTION { get { return Get<object>("COUNTING_DIRECTION"); } set { this["COUNTING_DIRECTION"] = (object)value ?? DBNull.Value; } }
            public object MOVEMENT_TYPE { get { return Get<object>("MOVEMENT_TYPE"); } set { this["MOVEMENT_TYPE"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// The typed speed setters always store their value, so none of these columns can be
            /// returned to DBNull through them.
            /// </summary>
            public int RESOLUTION { get { return Get<int>("RESOLUTION"); } set { this["RESOLUTION"] = (object)value ?? DBNull.Value; } }
            public int STANDSTILL_SPEED { get { return Get<int>("STANDSTILL_SPEED"); } set { this["STANDSTILL_SPEED"] = (object)value ?? DBNull.Value; } }
            public int MAXIMUM_SPEED { get { return Get<int>("MAXIMUM_SPEED"); } set { this["MAXIMUM_SPEED"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The first nine columns match the fast-switch-off element table in name, type and order.
        /// MASTER_OUTPUT replaces that table's input and deactivation columns.
        /// </summary>
        public class DeviceInitDataOutputCouplingElementDataTable : ProjectDataTable<DeviceInitDataOutputCouplingElementRow>
        {
            public DeviceInitDataOutputCouplingElementDataTable() : base("DeviceInitDataOutputCouplingElement")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                this.Columns.Add("TEXT_NAME", typeof(string));
                this.Columns.Add("VIEW_POSITION", typeof(int));
                this.Columns.Add("SAFETY_OUTPUT1", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT2", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT3", typeof(bool));
                this.Columns.Add("SAFETY_OUTPUT4", typeof(bool));
                // MASTER_OUTPUT is an object column, so it accepts any value and reads null until
                // set.
                this.Columns.Add("MASTER_OUTPUT", typeof(object));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInitDataOutputCouplingElementRow(builder); }
        }

        public class DeviceInitDataOutputCouplingElementRow : ProjectDataRow
        {
            internal DeviceInitDataOutputCouplingElementRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public string TEXT_NAME { get { return Get<string>("TEXT_NAME"); } set { this["TEXT_NAME"] = (object)value ?? DBNull.Value; } }
            public int VIEW_POSITION { get { return Get<int>("VIEW_POSITION"); } set { this["VIEW_POSITION"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT1 { get { return Get<bool>("SAFETY_OUTPUT1"); } set { this["SAFETY_OUTPUT1"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT2 { get { return Get<bool>("SAFETY_OUTPUT2"); } set { this["SAFETY_OUTPUT2"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT3 { get { return Get<bool>("SAFETY_OUTPUT3"); } set { this["SAFETY_OUTPUT3"] = (object)value ?? DBNull.Value; } }
            public bool SAFETY_OUTPUT4 { get { return Get<bool>("SAFETY_OUTPUT4"); } set { this["SAFETY_OUTPUT4"] = (object)value ?? DBNull.Value; } }
            /// <summary>
            /// The getter returns the stored object unchanged, or null for DBNull.
            /// </summary>
            public object MASTER_OUTPUT { get { return Get<object>("MASTER_OUTPUT"); } set { this["MASTER_OUTPUT"] = (object)value ?? DBNull.Value; } }
        }

        /// <summary>
        /// The table holds INDEX plus six columns. Its four SAFETY_OUTPUT columns are int, unlike
        /// the bool columns of the same name in the element tables.
        /// </summary>
        public class DeviceInitDataSafetyOutputDelayDataTable : ProjectDataTable<DeviceInitDataSafetyOutputDelayRow>
        {
            public DeviceInitDataSafetyOutputDelayDataTable() : base("DeviceInitDataSafetyOutputDelay")
            {
                this.Columns.Add("BIND_TABLE_NAME", typeof(string));
                this.Columns.Add("BIND_INDEX", typeof(int));
                this.Columns.Add("ID", typeof(string));
                // The delay values are ints with no range check, and an unset delay reads 0.
                this.Columns.Add("SAFETY_OUTPUT1", typeof(int));
                this.Columns.Add("SAFETY_OUTPUT2", typeof(int));
                this.Columns.Add("SAFETY_OUTPUT3", typeof(int));
                this.Columns.Add("SAFETY_OUTPUT4", typeof(int));
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeviceInitDataSafetyOutputDelayRow(builder); }
        }

        public class DeviceInitDataSafetyOutputDelayRow : ProjectDataRow
        {
            internal DeviceInitDataSafetyOutputDelayRow(DataRowBuilder builder) : base(builder) { }
            public string BIND_TABLE_NAME { get { return Get<string>("BIND_TABLE_NAME"); } set { this["BIND_TABLE_NAME"] = (object)value ?? DBNull.Value; } }
            public int BIND_INDEX { get { return Get<int>("BIND_INDEX"); } set { this["BIND_INDEX"] = (object)value ?? DBNull.Value; } }
            public string ID { get { return Get<string>("ID"); } set { this["ID"] = (object)value ?? DBNull.Value; } }
            public bool IsIDNull() { return this.IsNull("ID"); }
            /// <summary>
            /// Writing through this property always stores the int, so a delay once written cannot
            /// be returned to DBNull this way.
            /// </summary>
            public int SAFETY_OUTPUT1 { get { return Get<int>("SAFETY_OUTPUT1"); } set { this["SAFETY_OUTPUT1"] = (object)value ?? DBNull.Value; } }
            public int SAFETY_OUTPUT2 { get { return Get<int>("SAFETY_OUTPUT2"); } set { this["SAFETY_OUTPUT2"] = (object)value ?? DBNull.Value; } }
            public int SAFETY_OUTPUT3 { get { return Get<int>("SAFETY_OUTPUT3"); } set { this["SAFETY_OUTPUT3"] = (object)value ?? DBNull.Value; } }
            public int SAFETY_OUTPUT4 { get { return Get<int>("SAFETY_OUTPUT4"); } set { this["SAFETY_OUTPUT4"] = (object)value ?? DBNull.Value; } }
        }

    }
}
