/*
 * Enumerations for analytics: log verbosity, the outcome of recording an event, and user gender,
 * each with explicit integer values.
 */
namespace Analytics
{
    public enum LogLevel
    {
        None = 0,
        CriticalOnly = 1,
        Debug = 2,
        All = 3,
    }

    public enum EventRecordStatus
    {
        Failed = 0,
        Recorded = 1,
        UniqueCountExceeded = 2,
        ParamsCountExceeded = 3,
        LogCountExceeded = 4,
        LoggingDelayed = 5,
    }

    public enum UserGender
    {
        None = 0,
        Male = 1,
        Female = 2,
    }
}
