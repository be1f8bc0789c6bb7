namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Number N means test with output N; 0 means off.
    /// </summary>
    public enum eIN_ExternalTestMode
    {
        ExternalTestNotActive = 0,
        TestWithOutput1 = 1,
        TestWithOutput2 = 2,
        TestWithOutput3 = 3,
        TestWithOutput4 = 4,
        TestWithOutput5 = 5,
        None = ExternalTestNotActive, none = ExternalTestNotActive, NotActive = ExternalTestNotActive,
        TestMode1 = TestWithOutput1, ext_test_impulse_1 = TestWithOutput1,
        TestMode2 = TestWithOutput2, ext_test_impulse_2 = TestWithOutput2,
        TestMode3 = TestWithOutput3, ext_test_impulse_3 = TestWithOutput3,
        TestMode4 = TestWithOutput4, ext_test_impulse_4 = TestWithOutput4,
        TestMode5 = TestWithOutput5, ext_test_impulse_5 = TestWithOutput5
    }
}
