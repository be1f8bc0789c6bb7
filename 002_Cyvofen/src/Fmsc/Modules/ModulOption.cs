/*
 * Base for module options that carry a ZielInput number, a name and a Beschreibung, and write them
 * to a stream in a fixed order that subclasses extend.
 */
using System;
using System.IO;
using System.Text;
using Cyvofen.Core;
using System.Xml.Serialization;

namespace Cyvofen.Fmsc.Modules
{
    [Serializable]
    public abstract class ModulOption
    {
        protected UInt32 _ZielInput;
        protected String _Name;
        protected String _Beschreibung;

        public ModulOption(UInt32 ZielInput)
        {
            this._ZielInput = ZielInput;
        }

        public UInt32 ZielInput
        {
            get { return this._ZielInput; }
            set { this._ZielInput = value; }
        }

        public String Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public String Beschreibung
        {
            get { return this._Beschreibung; }
            set { this._Beschreibung = value; }
        }

        /// <summary>
        /// Writes Name, then Beschreibung, each converted by Tools.StringToByteArrayUnicode, then
        /// ZielInput as four bytes from BitConverter; subclasses call this first and append their
        /// own fields after it, so a reader must follow the same order.
        /// </summary>
        public virtual void AddToStream(Stream _AllObjects)
        {
            byte[] tempBytes;
            //<Name_X_bytes />
            tempBytes = Tools.StringToByteArrayUnicode(this._Name);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);

            //<Description_X_bytes />
            tempBytes = Tools.StringToByteArrayUnicode(this._Beschreibung);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);

            //<Linker_Einbau_Platz_4_Byte_uint>
            tempBytes = BitConverter.GetBytes(this._ZielInput);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);

        }

    }
}
