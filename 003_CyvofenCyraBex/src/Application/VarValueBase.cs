using System.Runtime.Serialization;

namespace Cyvofen.CyraBex.Application
{
    /// <summary>
    /// Value of a handover variable; HandoverData reads it through ReturnObject().
    /// </summary>
    [DataContract(Namespace = "http://Cyvofen.CyraBex/Port")]
    public class VarValueBase
    {
        [DataMember]
        public object Value { get; set; }

        public virtual object ReturnObject()
        {
            return Value;
        }
    }
}
