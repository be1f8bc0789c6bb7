namespace Cyvofen.Fmsc.Projects.Data.Tables
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlTypes;
    using Cyvofen.Fmsc.Projects.Data.Items;
    using Cyvofen.Core.Interfaces;
    
    
    /// <summary>
    ///Represents the strongly named DataTable class.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("")]
    public class SimulationProjectMappingTable : global::System.Data.TypedTableBase<SimulationProjectMappingRow> {
        
        protected override global::System.Type GetRowType() {
            return typeof(SimulationProjectMappingRow);
        }
        
        protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
            return new SimulationProjectMappingRow(builder);
        }
        
        public SimulationProjectMappingTable() {
            this.TableName = SimulationMappingItem.Table_Name; 
            global::System.Data.DataColumn idx = this.Columns.Add(iDataItem_statics.ColumnName_Index, typeof(int));
            this.Columns.Add(SimulationMappingItem.ColumnName_MAPPED_TABLENAME, typeof(string));
            this.Columns.Add(SimulationMappingItem.ColumnName_MAIN_INDEX, typeof(int));
            this.Columns.Add(SimulationMappingItem.ColumnName_SIMULATION_INDEX, typeof(int));
            this.PrimaryKey = new global::System.Data.DataColumn[] { idx };
        idx.AutoIncrement = true;
        idx.AutoIncrementSeed = 1;
        idx.AutoIncrementStep = 1;
        }

        /// <summary>
        /// Zugriff auf eine bestimmte Zeile
        /// </summary>
        public SimulationProjectMappingRow this[int idx] {
            get {
                return (SimulationProjectMappingRow)(this.Rows[idx]);
            }
        }
        
        /// <summary>
        /// Fügt eine neue Zeile zur DAtatable hinzu
        /// </summary>
        public void Add(SimulationProjectMappingRow row) {
            this.Rows.Add(row);
        }

        /// <summary>
        /// Enfternt eine Zeile aus der DataTable
        /// </summary>
        public void Remove(SimulationProjectMappingRow row) {
            this.Rows.Remove(row);
        }
        
        /// <summary>
        /// Erstellt einen neuen Zeilenobjekt für die aktuelle DataTable; die Zeile ist noch nicht hingufgefügt!
        /// </summary>
        public SimulationProjectMappingRow GetNewRow() {
            SimulationProjectMappingRow newRow = (SimulationProjectMappingRow)this.NewRow();
            return newRow;
        }
        
        /// <summary>
        /// Erslleut eine Zeile der aktuellen DataTable
        /// </summary>
        public SimulationProjectMappingRow NewSimulationProjectMappingRow()
        {
            return (SimulationProjectMappingRow)this.NewRow();
        }

    }



    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    public class SimulationProjectMappingRow : global::System.Data.DataRow {
        /// <summary>
        /// Konstruktor. Wird von der DataTable genutzt und sollte nicht andenrs genutzt werden
        /// </summary>
        internal SimulationProjectMappingRow(global::System.Data.DataRowBuilder builder) : base(builder) {
        }

        /// <summary>
        /// Index des Datentableelements
        /// </summary>
        public int INDEX {
            get {
                return (int)this[iDataItem_statics.ColumnName_Index];
            }
        }

        /// <summary>
        /// Enthält Wert für das getrifte Formulare.
        /// </summary>
        public string MAPPED_TABLENAME
        {
            get
            {
                return (string)this[SimulationMappingItem.ColumnName_MAPPED_TABLENAME];
            }
            set
            {
                this[SimulationMappingItem.ColumnName_MAPPED_TABLENAME] = value;
            }
        }

        /// <summary>
        /// Enthält Index des Datensatzes der im Hauptformular für eine Verknüpfung mit dem getriggten Formular genutzt wird.
        /// </summary>
        public int MAIN_INDEX
        {
            get
            {
                return (int)this[SimulationMappingItem.ColumnName_MAIN_INDEX];
            }
            set
            {
                this[SimulationMappingItem.ColumnName_MAIN_INDEX] = value;
            }
        }

        /// <summary>
        /// Enthält Index des Datensatzes im getriggten Formular zu der Verknüpfung des Hauptformulares
        /// </summary>
        public int SIMULATION_INDEX
        {
            get
            {
                return (int)this[SimulationMappingItem.ColumnName_SIMULATION_INDEX];
            }
            set
            {
                this[SimulationMappingItem.ColumnName_SIMULATION_INDEX] = value;
            }
        }
    }
}
