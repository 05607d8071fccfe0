// Stands in for the Bugly crash-reporting agent (BuglyAgent, LogSeverity): it accepts the set-up
// calls and reports nothing.
public enum LogSeverity { LogException }

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) { }
    public static void ConfigAutoReportLogLevel(LogSeverity level) { }
    public static void InitWithAppId(string appId) { }
    public static void EnableExceptionHandler() { }
}
