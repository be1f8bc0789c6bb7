/*
 * External test mode of an input; 0 is inactive and values 1 to 5 equal the number in each member
 * name.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eIN_ExternalTestMode
    {
        ExternalTestNotActive = 0,
        TestWithOutput1 = 1,
        TestWithOutput2 = 2,
        TestWithOutput3 = 3,
        TestWithOutput4 = 4,
        TestWithOutput5 = 5,
    }
}
