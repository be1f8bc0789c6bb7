/*
 * Two option types holding a default and a current value: an unsigned number with bounds, and a
 * flag. Each writes the base option's fields first and then its own, in a fixed order.
 */
using System;
using System.IO;
using System.Text;

namespace Cyvofen.Fmsc.Modules
{
    [Serializable]
    public class ModulOptionDezimal : ModulOption
    {
        /// <summary>
        /// Properties store what they are given; Value is not compared with Min or Max in this
        /// class.
        /// </summary>
        private uint _Default;
        private uint _Min;
        private uint _Max;
        private uint _Value;

        public uint Default 
        {
            get { return this._Default; }
            set { this._Default = value; }
        }

        public uint Min 
        {
            get { return this._Min; }
            set { this._Min = value; }
        }

        public uint Max 
        {
            get { return this._Max; }
            set { this._Max = value; }
        }

        public uint Value 
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        /// <summary>
        /// ZielInput comes last among the parameters but is written before the values, by the base
        /// class.
        /// </summary>
        public ModulOptionDezimal(uint _Default, uint _Value, uint _Min, uint _Max, uint _ZielInput)
            :base(_ZielInput)
        {
            this._Default = _Default;
            this._Value = _Value;
            this._Min = _Min;
            this._Max = _Max;
        }

        /// <summary>
        /// Appends Default, Value, Min and Max as four bytes each, in the order of the
        /// constructor's parameters, so this option adds 16 bytes after the base fields.
        /// </summary>
        public override void AddToStream(Stream _AllObjects)
        {
            base.AddToStream(_AllObjects);

            byte[] tempBytes;
            //default
            tempBytes = BitConverter.GetBytes(this._Default);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);

            //value
            tempBytes = BitConverter.GetBytes(this._Value);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);
            
            //min
            tempBytes = BitConverter.GetBytes(this._Min);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);
            
            //max
            tempBytes = BitConverter.GetBytes(this._Max);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);
        }
    }

    [Serializable]
    public class ModulOptionBool : ModulOption
    {
        private bool _Default;
        private bool _Value;

        public bool Default
        {
            get { return this._Default; }
            set { this._Default = value; }
        }

        public bool Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }

        public ModulOptionBool(bool _Default, bool _Value, uint _ZielInput)
            : base(_ZielInput)
        {
            this._Default = _Default;
            this._Value = _Value;
        }

        /// <summary>
        /// BitConverter.GetBytes on a bool gives one byte, 1 for true and 0 for false, so Default
        /// and Value add two bytes after the base fields.
        /// </summary>
        public override void AddToStream(Stream _AllObjects)
        {
            base.AddToStream(_AllObjects);

            byte[] tempBytes;

            //default
            tempBytes = BitConverter.GetBytes(this._Default);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);

            //value
            tempBytes = BitConverter.GetBytes(this._Value);
            _AllObjects.Write(tempBytes, 0, tempBytes.Length);
        }
    }
}
