/*
 * Converts between DateTime values and millisecond counts since the Unix epoch, and formats a
 * millisecond duration as a short hours-minutes-seconds string.
 */
using System;
using UnityEngine;

public class DateTimeHelper 
{
    public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static DateTime FromMillisecondsSinceUnixEpoch(long milliseconds)
    {
        return UnixEpoch.AddMilliseconds(milliseconds);
    }

    public static long FromDateTime(DateTime dateTime)
    {
        // The cast truncates toward zero, so fractional milliseconds are dropped.
        return (long)(dateTime - UnixEpoch).TotalMilliseconds;
    }

    public static string ConvertTimeToString(long milliseconds) {
        TimeSpan timeSpan = TimeSpan.FromMilliseconds(milliseconds);
        string result = string.Empty;
        // Units print from the highest nonzero one down, each two digits with a trailing space:
        // 65000 ms gives "01m 05s ", and zero gives an empty string.
        if(timeSpan.Hours > 0) {
            result += timeSpan.Hours < 10 ? "0" + timeSpan.Hours + "h " : timeSpan.Hours + "h ";
        }

        if (timeSpan.Minutes > 0 || timeSpan.Hours > 0) {
            result += timeSpan.Minutes < 10 ? "0" + timeSpan.Minutes + "m " : timeSpan.Minutes + "m ";
        }

        if (timeSpan.Seconds > 0 || timeSpan.Minutes > 0 || timeSpan.Hours > 0) {
            result += timeSpan.Seconds < 10 ? "0" + timeSpan.Seconds + "s " : timeSpan.Seconds + "s ";
        }

        return result;
    }
}
