/*
 * Maps scheduler options, download states, weekday numbers and hours to localized display strings
 * kept in static dictionaries. Each lookup method checks the key first and throws an
 * ArgumentException for any key its table lacks, instead of returning a fallback string. The
 * tables are filled once, when the class is first used, so each string is read from Strings at
 * that moment and later changes to the resources do not alter the stored text.
 */
using System;
using System.Collections.Generic;
using UssManagement.Localization;
using UssManagement.Models;

namespace UssManagement.Converters
{
    public static class DisplayNamesFriendly
    {

        /// <summary>
        /// Only the five options listed here have names, and any other TaskSchedulerOptions value
        /// makes GetScheduleOptionFriendlyName throw.
        /// </summary>
        static readonly Dictionary<TaskSchedulerOptions, string> schedulerOptionToFriendlyName = new Dictionary<TaskSchedulerOptions, string>()
        {
            {TaskSchedulerOptions.disable, Strings.cbSettingsScheduleDisabled},
            {TaskSchedulerOptions.monthly, Strings.cbSettingsScheduleMonthly},
            {TaskSchedulerOptions.weekly, Strings.cbSettingsScheduleWeekly},
            {TaskSchedulerOptions.daily, Strings.cbSettingsScheduleDaily},
            {TaskSchedulerOptions.hourly, Strings.cbSettingsScheduleHourly},
        };

        /// <summary>
        /// Only Waiting and Downloading have text, so every other status makes
        /// GetComponentStatusToTextFriendly throw.
        /// </summary>
        static readonly Dictionary<DownloadStatusCommon, string> downloadStatusToTextFriendly = new Dictionary<DownloadStatusCommon, string>()
        {
            {DownloadStatusCommon.Waiting, Strings.lbStateWaiting},
            {DownloadStatusCommon.Downloading, Strings.lbStateRunning}
        };

        /// <summary>
        /// Days are numbered from Monday as 0 to Sunday as 6, unlike System.DayOfWeek, where Sunday
        /// is 0, so a DayOfWeek value cast directly would name the wrong day.
        /// </summary>
        static readonly Dictionary<UInt16, string> daysOfWeekToFriendlyName = new Dictionary<ushort, string>()
        {
            {0, Strings.cbSettingsScheduleMonday},
            {1, Strings.cbSettingsScheduleTuesday},
            {2, Strings.cbSettingsScheduleWednesday},
            {3, Strings.cbSettingsScheduleThursday},
            {4, Strings.cbSettingsScheduleFriday},
            {5, Strings.cbSettingsScheduleSaturday},
            {6, Strings.cbSettingsScheduleSunday},
        };

        /// <summary>
        /// Keys follow a 24-hour clock from 0 to 23, so 13 maps to cbSettingsScheduleTime13 and 24
        /// has no entry.
        /// </summary>
        static readonly Dictionary<UInt16, string> hourToFriendlyName = new Dictionary<ushort, string>()
        {
            {0 , Strings.cbSettingsScheduleTime0},
            {1 , Strings.cbSettingsScheduleTime1},
            {2 , Strings.cbSettingsScheduleTime2},
            {3 , Strings.cbSettingsScheduleTime3},
            {4 , Strings.cbSettingsScheduleTime4},
            {5 , Strings.cbSettingsScheduleTime5},
            {6 , Strings.cbSettingsScheduleTime6},
            {7 , Strings.cbSettingsScheduleTime7},
            {8 , Strings.cbSettingsScheduleTime8},
            {9 , Strings.cbSettingsScheduleTime9},
            {10, Strings.cbSettingsScheduleTime10},
            {11, Strings.cbSettingsScheduleTime11},
            {12, Strings.cbSettingsScheduleTime12},
            {13, Strings.cbSettingsScheduleTime13},
            {14, Strings.cbSettingsScheduleTime14},
            {15, Strings.cbSettingsScheduleTime15},
            {16, Strings.cbSettingsScheduleTime16},
            {17, Strings.cbSettingsScheduleTime17},
            {18, Strings.cbSettingsScheduleTime18},
            {19, Strings.cbSettingsScheduleTime19},
            {20, Strings.cbSettingsScheduleTime20},
            {21, Strings.cbSettingsScheduleTime21},
            {22, Strings.cbSettingsScheduleTime22},
            {23, Strings.cbSettingsScheduleTime23}
        };

        public static string GetScheduleOptionFriendlyName(TaskSchedulerOptions option) 
        {
            // Checking ContainsKey first turns a missing key into an ArgumentException with a
            // readable message instead of the KeyNotFoundException the indexer would raise.
            if(!schedulerOptionToFriendlyName.ContainsKey(option))
                throw new ArgumentException("There is no such scheduler option.");

            return schedulerOptionToFriendlyName[option];
        }

        public static string GetDayOfWeekFriendlyName(ushort dayOfWeek) 
        {
            // A ushort cannot be negative, so the only values rejected here are those above 6.
            if (!daysOfWeekToFriendlyName.ContainsKey(dayOfWeek))
                throw new ArgumentException("There is no such day of week.");

            return daysOfWeekToFriendlyName[dayOfWeek]; 
        }

        public static string GetHourFriendlyName(ushort hour) 
        {
            // For example, 23 returns the last hour string, while 24 or more reaches this throw.
            if (!hourToFriendlyName.ContainsKey(hour))
                throw new ArgumentException("There is no such hour value.");

            return hourToFriendlyName[hour]; 
        }

        public static string GetComponentStatusToTextFriendly(DownloadStatusCommon status)
        {
            // This also rejects any status that might be added to DownloadStatusCommon later until
            // it gets its own entry above.
            if (!downloadStatusToTextFriendly.ContainsKey(status))
                throw new ArgumentException("There is no such component download status");

            return downloadStatusToTextFriendly[status];
        }
    }
}
