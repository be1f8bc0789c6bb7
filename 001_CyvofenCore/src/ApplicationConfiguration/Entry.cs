namespace Cyvofen.Core.ApplicationConfiguration
{
    using System;

    /// <summary>
    /// Key-Value Pair
    /// </summary>
    [Serializable]
    public class Entry : IEntry
    {
        /// <summary>
        /// Key-Value Pair
        /// </summary>
        /// <param name="Key">Key</param>
        /// <param name="Value">Value</param>
        public Entry(string Key, string Value)
        {
            // No checks are made: null or duplicate keys are accepted, and a null Value is left
            // out of the XML.
            this.Key = Key;
            this.Value = Value;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Entry() { }

        #region IEntry Members

        /// <summary>
        /// Key
        /// </summary>
        public string Key
        {
            // Key and Value are written in this order, and the test's expected XML depends on it.
            get;
            set;
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}
