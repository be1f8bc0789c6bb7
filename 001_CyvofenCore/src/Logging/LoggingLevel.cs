/*
 * Levels carry fixed values from NONE = 0 to ALL = 7, so their numeric order stays stable.
 */
namespace Cyvofen.Core.Logging
{
    public enum LoggingLevel
    {
        NONE = 0,
        EXCEPTIONS = 1,
        USB = 2,
        USER_ACTIONS = 3,
        EVENTS = 4,
        PROCESS_TREE = 5,
        APP_FLOW = 6,
        ALL = 7
    }
}
