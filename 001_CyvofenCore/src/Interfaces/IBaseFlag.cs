namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Base object of a flag (Merker) that connects lines without a wire.
    /// </summary>
    public interface IBaseFlag : iBaseObject, IBaseIdObject, iBaseIcon
    {
    }
}
