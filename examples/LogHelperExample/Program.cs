using FenleVo.DebugExt;

// A few lines that show LogHelper's tags through the engine's Debug (console here).
class Program
{
    static void Main()
    {
        var player = new UnityEngine.Object { name = "Player" };
        "loading".DebugLogFormat("step {0} of {1}", 1, 3);
        LogHelper.DebugLogWarningFormat<Program>("low memory: {0} MB", 12);
        player.DebugUOLogErrorFormat("missing sprite {0}", "icon_1");
        LogHelper.logWarning = false;
        LogHelper.DebugLogWarningFormat<Program>("this warning is switched off");
    }
}
