/*
 * Declares product key checks: a hash check that returns a bool, and a classification of the key
 * into a KeyType.
 */
using System.Security.Cryptography;


namespace Cyvofen.Core
{ 
    public interface IProductKeyValidation
    {
        bool IsKeyHashCorrect(string key);
        KeyType VerifyKey(string key);
    }

    public enum KeyType { Invalid, DemoUse, StarterKit, Full, Admin, Transfer }
}
