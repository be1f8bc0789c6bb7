/*
 * Declares one configuration entry as a readable and writable string key/value pair.
 */
namespace Cyvofen.Core.ApplicationConfiguration
{
    public interface IEntry
    {
        string Key { get; set; }

        string Value { get; set; }
    }

}
