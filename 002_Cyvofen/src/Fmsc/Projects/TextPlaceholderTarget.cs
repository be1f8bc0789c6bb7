namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// A table column that texts of the project show through a placeholder, such as
    /// "[$[PassiveDevices,DEVICE_NR]]" or "&amp;[NET]", with the number of texts that show it. A
    /// change of such a column means the texts must be rendered again.
    /// </summary>
    public class TextPlaceholderTarget
    {
        /// <summary>
        /// Table whose column is shown.
        /// </summary>
        public string TargetTable { get; set; }

        /// <summary>
        /// Column that is shown.
        /// </summary>
        public string TargetColumn { get; set; }

        /// <summary>
        /// Number of placeholders in the project's texts that show this column.
        /// </summary>
        public int HitCount { get; set; }
    }
}
