namespace Cyvofen.Core.SevenZip
{
    /// <summary>
    /// Identifies a coder property in ISetCoderProperties.SetCoderProperties.
    /// </summary>
    public enum CoderPropID
    {
    }
}
