using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Projects.InitData
{
    /// <summary>
    /// Klasse, um Byte Daten verwalten zu können
    /// </summary>
    public class IDM_ByteGroup : IDM_BindItem
    {
        #region Con/Destructor

        /// <summary>
        /// Erzeugt einen ByteGroup mit leerer ByteListe
        /// </summary>
        public IDM_ByteGroup() : base()
        {
            // The element is created here rather than passed in, so a new group always starts with
            // an empty, non-null byte list of the type the ByteList property casts to.
            _ItemByteList = new DataItemElement(ColumnName_ByteList, new List<byte>());
            // Adding the element to the shared item list is what makes BYTE_LIST show up in Items.
            // Without it the element would exist only in this field, and the tests that search
            // Items would not find it.
            _pItemsList.Add(_ItemByteList);

            // This assignment runs after the base constructor, so it replaces whatever table name
            // the base class set.
            TableName = TableName_ByteGroup;
        }

        /// <summary>
        /// Erzeugt einen ByteGroup anhand von Liste an Dataitemelement und assoziertem Projekt
        /// </summary>
        /// <param name="initElements">liste an Dataitemelementen</param>
        /// <param name="correspondingProject">assoziertes Projekt</param>
        public IDM_ByteGroup(DataItemElement[] initElements, Project correspondingProject)
            : base(initElements, correspondingProject)
        {
            // This overrides the base table name here as well, so both constructors end with the
            // same TableName.
            TableName = TableName_ByteGroup;

            // The base constructor has already copied the passed elements into _pItemsList. This
            // loop only looks up the one this class needs.
            foreach (DataItemElement element in _pItemsList)
            {
                // If several elements share the name, the loop stops at the first match, so that
                // one wins.
                if (element.Name == ColumnName_ByteList) _ItemByteList = element;
                if (_ItemByteList != null) break;
            }

            // A missing BYTE_LIST column fails construction with an FE_ErrorException, not a null
            // reference later. The test Test_PK_UnvollständigeÜbergaben depends on this.
            if (_ItemByteList == null)
                throw new FE_ErrorException(new Error(_EC, 1, 2));
        }
        #endregion

        #region Props

        /// <summary>
        /// The getter returns the live list held by the element, not a copy. Adding to it changes
        /// what GetRawData returns. If the element's Value is set to something that is not a
        /// List&lt;byte&gt;, the cast throws here.
        /// </summary>
        public List<byte> ByteList
        {
            get { return (List<byte>)_ItemByteList.Value; }
        }
        #endregion

        /// <summary>
        /// Fasst die enthaltenen Bytes in ein einzelnes ByteArray der gleichen größe zusammen und
        /// gibt diese zurück. Wird benutzt um die Bytes an den Controller zu senden.
        /// </summary>
        /// <returns>die Bytes in ein ByteArray gefasst</returns>
        public override byte[] GetRawData()
        {
            // ToArray takes a snapshot. Changing the list after the call does not alter the
            // returned array, and an empty list gives an empty array, not null.
            return ((List<byte>)_ItemByteList.Value).ToArray(); ;
        }

        #region Fields

        // All classes containing a property/method, that may throw an exception must manage their own instance of _ec
        // for exception handling
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 91);

        /// <summary>
        /// The field is static, so it is initialised before the instance field _EC above reads it.
        /// The stream is opened once per type and shared by the ErrorConfig of every instance.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Um von außen immer auf ein vorhandenes und bereits initialisiertes DataItemElement zugreifen zu können
        /// </summary>
        protected DataItemElement _ItemByteList = null;

        /// <summary>
        /// Tablename des Items
        /// </summary>
        public static readonly string TableName_ByteGroup = "IDM_ByteGroups";
        /// <summary>
        /// Spaltenname, für die Kollektion an vom ByteGroup beeinhalteten Bytes
        /// </summary>
        public static readonly string ColumnName_ByteList = "BYTE_LIST";

        #endregion
    }
}
