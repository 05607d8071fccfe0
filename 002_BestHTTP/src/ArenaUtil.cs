/*
 * Decides from server time whether the default arena's daily window is open, and builds the
 * countdown text shown to the player. Both methods rebuild the same window: midnight of the server
 * date plus the arena's start_time and end_time offsets in seconds. The window opens at the start
 * time and needs at least one whole second left before the end time.
 */
using System;

public static class ArenaUtil
{
    public static bool IsPlaying()
    {
        var now = Singleton<ProxyLogin>.Instance.GetServerTime();
        // Dropping the time of day makes the offsets count from midnight, so a start_time of 36000
        // puts the start at 10:00 of the server date.
        var day = new DateTime(now.Year, now.Month, now.Day);
        var deafultArena = Singleton<ProxyArena>.Instance.DeafultArena;
        var time_start = day.AddSeconds(deafultArena.start_time);
        var time_end = day.AddSeconds(deafultArena.end_time);
        var startRemaining = (int)(now - time_start).TotalSeconds;
        var endRemaining = (int)(time_end - now).TotalSeconds;
        return startRemaining >= 0 && endRemaining > 0;
    }

    public static string GetTimeTip()
    {
        var now = Singleton<ProxyLogin>.Instance.GetServerTime();
        var day = new DateTime(now.Year, now.Month, now.Day);
        var deafultArena = Singleton<ProxyArena>.Instance.DeafultArena;
        var time_start = day.AddSeconds(deafultArena.start_time);
        var time_end = day.AddSeconds(deafultArena.end_time);
        var startRemaining = (int)(now - time_start).TotalSeconds;
        var endRemaining = (int)(time_end - now).TotalSeconds;
        // Stays empty when none of the branches below sets a text.
        string desc = string.Empty;
        
        // This is the same test IsPlaying uses, so while the arena is open the tip counts down to
        // the end time.
        if (startRemaining >= 0 && endRemaining > 0)
        {
            desc = string.Format(TextUtil.Arena_End_Tip, ToolUtils.GetRemainTime(time_end - now));
        }
        else if (startRemaining < 0)
        {
            // Before today's start the tip counts down to that start.
            desc = string.Format(TextUtil.Arena_Start_Tip, ToolUtils.GetRemainTime(time_start - now));
        }
        else if (endRemaining <= 0)
        {
            // After today's end the tip counts down to the same start time on the next day. For
            // example, with a start at 10:00 and now at 23:00, the countdown is 11 hours.
            var dayTomorrow = time_start.AddDays(1);
            var spanRemaint = dayTomorrow - now;
            if (spanRemaint.TotalSeconds > 0)
                desc = string.Format(TextUtil.Arena_Start_Tip, ToolUtils.GetRemainTime(spanRemaint));
        }

        return desc;
    }
}
