/*
 * Converts Unix-second timestamps to local DateTime and formats them, and formats second counts as
 * durations in digit or word form. Word fetches the unit words and the elapsed template from
 * LanguageManager, and ServerTime supplies the current time. Duration methods clamp negatives to
 * zero first. The layered ones pick a simpler formatter by thresholds of a minute, an hour and a
 * day.
 */
using System;
using com.game.module.SystemData;

namespace com.game.utils
{
    /// <summary>
    /// Time text. Timestamps are Unix seconds shown in local time; durations are seconds.
    /// Day, hour, minute and second words are TimeUtil_100 to TimeUtil_400.
    /// </summary>
    public class TimeUtil
    {
        /// <summary>
        /// Kind Utc makes AddSeconds yield a UTC time, which ToLocalTime then shifts into the
        /// device's zone.
        /// </summary>
        private static readonly DateTime UnixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime GetTime(long timestamp)
        {
            return UnixStart.AddSeconds(timestamp).ToLocalTime();
        }

        public static DateTime GetServerDateTime()
        {
            return GetTime(ServerTime.Instance.Timestamp);
        }

        public static uint ConvertDateTimeInt(DateTime time)
        {
            // The inverse of GetTime: converting GetTime(60) back gives 60.
            return (uint)(time.ToUniversalTime() - UnixStart).TotalSeconds;
        }

        /// <summary>
        /// Whole calendar days from the earlier timestamp to the later one.
        /// </summary>
        public static int GetSpanDays3(long now, long from)
        {
            // Compares local calendar dates, not 24-hour spans, so 23:50 and 00:10 the next day
            // count as 1 day. A from later than now gives a negative count.
            return (GetTime(now).Date - GetTime(from).Date).Days;
        }

        /// <summary>
        /// How long ago the timestamp was, in its largest unit ("3 minutes" + TimeUtil_500).
        /// </summary>
        public static string GetElapesdTimeDesc(long timestamp)
        {
            // A timestamp ahead of server time is clamped to 0 and shows as seconds.
            long span = Math.Max(0, ServerTime.Instance.Timestamp - timestamp);
            string elapsed;
            // For example, span 7300 is below 86400 but at least 3600, so it shows 7300 / 3600 = 2
            // with the hour word; the remainder is dropped.
            if (span >= 86400)
            {
                elapsed = span / 86400 + Word(100);
            }
            else if (span >= 3600)
            {
                elapsed = span / 3600 + Word(200);
            }
            else if (span >= 60)
            {
                elapsed = span / 60 + Word(300);
            }
            else
            {
                elapsed = span + Word(400);
            }
            // Word(500) is a format template that takes the unit text as {0}.
            return string.Format(Word(500), elapsed);
        }

        public static string GetTimeHhmm(long timestamp) { return GetTime(timestamp).ToString("HH:mm"); }
        public static string GetTimeYyyymmdd(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd"); }
        public static string GetTimeYyyymmdd2(long timestamp) { return GetTime(timestamp).ToString("yyyy/MM/dd"); }
        public static string GetTimeYyyymmddHhmm(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm"); }
        public static string GetTimeYyyymmddHhmmss(long timestamp) { return GetTime(timestamp).ToString("yyyy-MM-dd HH:mm:ss"); }
        public static string GetTimeYyyymmddHhmmss2(long timestamp) { return GetTime(timestamp).ToString("yyyy/MM/dd HH:mm:ss"); }
        public static string GetTimeYyyymmddHhmmss3(long timestamp) { return GetTime(timestamp).ToString("yyyy.MM.dd HH:mm:ss"); }
        public static string GetTimemmddHhmm(long timestamp) { return GetTime(timestamp).ToString("MM-dd HH:mm"); }

        /// <summary>
        /// Durations below zero show as zero.
        /// </summary>
        public static string GetTimeHhmmss(long seconds)
        {
            seconds = Math.Max(0, seconds);
            // For example, 3725 gives 01:02:05. Hours are not capped at 24, so 90000 gives
            // 25:00:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        public static string GetTimeHhmmss2(long seconds)
        {
            seconds = Math.Max(0, seconds);
            // Like GetTimeHhmmss but with unpadded hours: 3725 gives 1:02:05.
            return string.Format("{0}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        public static string GetTimeHhmmss3(long seconds)
        {
            seconds = Math.Max(0, seconds);
            // 3725 gives 1, 2 and 5, each followed by the hour, minute and second word.
            return seconds / 3600 + Word(200) + seconds % 3600 / 60 + Word(300) + seconds % 60 + Word(400);
        }

        public static string GetTimeHhmm2(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return string.Format("{0:D2}:{1:D2}", seconds / 3600, seconds % 3600 / 60);
        }

        public static string GetTimeMmss(long seconds)
        {
            seconds = Math.Max(0, seconds);
            // Minutes are not capped at 60: 3725 gives 62:05.
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        public static string GetTimeMmss2(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return seconds / 60 + Word(300) + seconds % 60 + Word(400);
        }

        /// <summary>
        /// Hours and minutes from an hour up, minutes and seconds below.
        /// </summary>
        public static string GetTimeHhmmOrmmss(long seconds)
        {
            // The threshold is tested on the unclamped value; negatives fall to GetTimeMmss, which
            // shows 00:00.
            return seconds >= 3600 ? GetTimeHhmm2(seconds) : GetTimeMmss(seconds);
        }

        public static string GetTimeHhmmOrmmss2(long seconds)
        {
            return seconds >= 3600 ? GetTimeHhmmss(seconds) : GetTimeMmss(seconds);
        }

        public static string GetCountdown(long seconds)
        {
            return GetTimeHhmmOrmmss2(seconds);
        }

        public static string GetTimeDdHhmm(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return seconds / 86400 + Word(100) + seconds % 86400 / 3600 + Word(200) + seconds % 3600 / 60 + Word(300);
        }

        public static string GetTimeDdHhmmss(long seconds)
        {
            // GetTimeDdHhmm clamps only its own copy, so the seconds part repeats the clamp here.
            return GetTimeDdHhmm(seconds) + Math.Max(0, seconds) % 60 + Word(400);
        }

        public static string GetTimeDdHhmmss2(long seconds)
        {
            seconds = Math.Max(0, seconds);
            // 90061 gives 1 day 1 hour 1 minute 1 second in words; below a day the digit form
            // hh:mm:ss is used instead.
            return seconds >= 86400 ? GetTimeDdHhmmss(seconds) : GetTimeHhmmss(seconds);
        }

        /// <summary>
        /// As GetTimeDdHhmm, without the days when there are none.
        /// </summary>
        public static string GetTimeDdHhmmNew(long seconds)
        {
            seconds = Math.Max(0, seconds);
            return seconds >= 86400 ? GetTimeDdHhmm(seconds) : seconds / 3600 + Word(200) + seconds % 3600 / 60 + Word(300);
        }

        /// <summary>
        /// Days and hours from a day up, otherwise hours and minutes, minutes and seconds under an hour.
        /// </summary>
        public static string GetTimeDdHhmmNew1(long seconds)
        {
            seconds = Math.Max(0, seconds);
            if (seconds >= 86400)
            {
                // Minutes are dropped here: 90061 gives 1 day 1 hour.
                return seconds / 86400 + Word(100) + seconds % 86400 / 3600 + Word(200);
            }
            if (seconds >= 3600)
            {
                return seconds / 3600 + Word(200) + seconds % 3600 / 60 + Word(300);
            }
            return GetTimeMmss2(seconds);
        }

        /// <summary>
        /// Days from a day up, otherwise as GetTimeDdHhmmNew1.
        /// </summary>
        public static string GetTimeDdHhmmNew2(long seconds)
        {
            // Negative input skips the day branch and is clamped inside GetTimeDdHhmmNew1.
            return seconds >= 86400 ? seconds / 86400 + Word(100) : GetTimeDdHhmmNew1(seconds);
        }

        private static string Word(int id)
        {
            return LanguageManager.GetWord("TimeUtil_" + id);
        }
    }
}
