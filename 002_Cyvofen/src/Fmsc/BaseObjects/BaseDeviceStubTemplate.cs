using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Test template of a device (written for the stubs that derive from it). The virtual
    /// auto-properties hold whatever is assigned; Find and GetPort throw unless overridden.
    /// </summary>
    public class BaseDeviceStubTemplate : IBaseDevice
    {
        public virtual eBaseAvailability Availability { get; set; }
        public virtual string Category { get; set; }
        public virtual iBaseImage Icon { get; set; }
        public virtual string Id { get; set; }
        public virtual iBaseInitValue[] InitValues { get; set; }
        public virtual System.IO.Stream MessagesStream { get; set; }
        public virtual System.IO.Stream MessagesStreamCSV { get; set; }
        public virtual IBaseIdObject Owner { get; set; }
        public virtual iBasePort[] Ports { get; set; }
        public virtual iBaseText[] Texts { get; set; }
        public virtual string Typ { get; set; }
        public virtual IBaseUsbActions UsbActions { get; set; }

        public virtual IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }

        public virtual iBasePort GetPort(string id)
        {
            throw new NotImplementedException();
        }
    }
}
