/*
 * Supplies Helpdesk settings to every configuration interface it implements by reading application
 * settings whenever a property is read. No value is kept in a field, so each read looks up and
 * parses its value again. Most properties fall back to a built-in default when their key is
 * absent. FeedbackEmail returns null when its key is missing. FileMaxSize, FileThumbnailSizes and
 * CleanUpConfigs throw instead. Because numbers are parsed on read, a malformed value throws where
 * the property is used rather than when this object is built.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.CleanUp.Config;
using Tallarel.Helpdesk.CustomFiltering.Configuration;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.Files.Config;
using Tallarel.Helpdesk.Handlers.Jobs;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Reports;
using Tallarel.Helpdesk.RestApiHost;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;

namespace Tallarel.nVision.Web.Configuration.Helpdesk
{
    public class HdConfig : ACommonConfig, IEventBusConfig, ISchedulerConfig, IReportProblemConfig, IFileStreamConfig,
        IFileConfiguration, IHDRestApiHostConfig, IReportsConfig, INotificationConfig, IServiceLevelAgreementConfig,
        IFreeWorkDaysConfig, IServiceLevelAgreementReportsConfig, IViewConfig, IDbSchedulerConfig, ICleanUpConfig
    {
        public string AbsenceEventWatcherRunnerCronExpression =>
            ConfigurationManager.AppSettings["AbsenceEventWatcher_CronTriggerExpression"] ?? Config.ConfigUtils.EveryMinute;

        /// <summary>
        /// The defaults use six-field cron with seconds first, so this one fires at minute zero of
        /// every hour.
        /// </summary>
        public string AutomationsRunnerCronExpression =>
            ConfigurationManager.AppSettings["Automation_CronTriggerExpression"] ?? "0 0 * * * ?";

        /// <summary>
        /// The statistics and cleaner defaults fire daily at 03:00, 03:15, 03:30 and 03:45, one
        /// runner in each slot.
        /// </summary>
        public string EventCleanerRunnerCronExpression =>
            ConfigurationManager.AppSettings["EventsCleaner_CronTriggerExpression"] ?? "0 15 3 * * ?";

        public string FileCleanerRunnerCronExpression =>
            ConfigurationManager.AppSettings["FileCleanerRunner_CronTriggerExpression"] ??
            "0 30 3 * * ?";

        public string NotificationCleanerRunnerCronExpression =>
            ConfigurationManager.AppSettings["NotificationCleanerRunner_CronTriggerExpression"] ??
            "0 45 3 * * ?";

        public string StatisticsRunnerCronExpression =>
            ConfigurationManager.AppSettings["StatisticsRunner_CronTriggerExpression"] ??
            "0 0 3 * * ?";

        public string FeedbackEmail => ConfigurationManager.AppSettings["ReportProblem_FeedbackEmail"];

        /// <summary>
        /// A missing key falls back to 3600 seconds, or one hour; a value that is not a whole
        /// number makes long.Parse throw.
        /// </summary>
        public TimeSpan FileStreamTimeout => TimeSpan.FromSeconds(
            long.Parse(ConfigurationManager.AppSettings["FileStream_MaxTimeoutInSecond"] ??
                       "3600"));


        /// <summary>
        /// A missing key falls back to 604800 seconds, which is seven days.
        /// </summary>
        public TimeSpan TimeToLiveOfFinishedTransfers => TimeSpan.FromSeconds(
            long.Parse(ConfigurationManager.AppSettings["FileStream_FinishedTransferTTL"] ??
                       "604800"));

        public int FileMaxSize
        {
            get
            {
                var value = ConfigurationManager.AppSettings["FileMaxSize"];
                // No default exists, so a missing or empty setting throws rather than allowing
                // unlimited size.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ConfigurationErrorsException("Invalid value for FileMaxSize");
                }

                // This accepts a whole or decimal number, optional whitespace and an optional
                // upper-case unit, for example "1.5 MB". Lower-case "mb" does not match.
                var match = Regex.Match(value, @"^(?<value>\d+(\.\d+)?)\s*(?<units>GB|MB|KB|B)?$");
                if (!match.Success)
                {
                    throw new ConfigurationErrorsException("Invalid FileMaxSize format");
                }

                // Invariant culture keeps "1.5" parsing the same on any server. With no unit the
                // factor is 1. Math.Round rounds halves to even, so "2.5" gives 2.
                return (int)Math.Round(
                    double.Parse(match.Groups["value"].Value, System.Globalization.CultureInfo.InvariantCulture) *
                    (match.Groups["units"].Success ? Config.ConfigUtils.ParseUnits(match.Groups["units"].Value) : 1)
                );
            }
        }


        /// <summary>
        /// The expected form is "64x64;128x128", and empty segments from stray semicolons are
        /// dropped. Split runs on read, but Select is deferred, so a bad entry throws only when the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<ImageSize> FileThumbnailSizes =>
            ConfigurationManager.AppSettings["FileThumbnailSizes"].Split(new[] { ';' },
                    StringSplitOptions.RemoveEmptyEntries)
                .Select(s =>
                {
                    // Each side must fit ushort, from 0 to 65535. An entry without 'x' fails at
                    // index 1, and any parts after the second are ignored.
                    var widthAndHeight = s.Split('x').Select(ushort.Parse).ToArray();
                    return new ImageSize(widthAndHeight[0], widthAndHeight[1]);
                });

        public int ReportGeneratorWorkerThreadCount =>
            int.Parse(ConfigurationManager.AppSettings["ReportGeneratorWorkerThreadCount"] ?? "2");

        /// <summary>
        /// When the key is absent, the time zone of the machine running the code is used.
        /// </summary>
        public string ReportsServerTimeZone =>
            ConfigurationManager.AppSettings["ReportsServerTimeZone"] ?? TimeZoneInfo.Local.Id;

        public int MaxMetricDescriptionLength =>
            int.Parse(ConfigurationManager.AppSettings["MaxMetricDescriptionLength"] ?? "300");

        public int MaxMetricNameLength => int.Parse(ConfigurationManager.AppSettings["MaxMetricNameLength"] ?? "150");

        public int MaxMetricTimeLimit =>
            int.Parse(ConfigurationManager.AppSettings["MaxMetricTimeLimit"] ?? "44640");

        /// <summary>
        /// The default "23:59" parses as 23 hours and 59 minutes.
        /// </summary>
        public TimeSpan MaxWorkDayTimeSpan =>
            TimeSpan.Parse(ConfigurationManager.AppSettings["MaxWorkDayTimeSpan"] ?? "23:59");

        public int MinMetricTimeLimit =>
            int.Parse(ConfigurationManager.AppSettings["MinMetricTimeLimit"] ?? "30");

        public int MaxFreeWorkDayTitleLength => int.Parse(ConfigurationManager.AppSettings["MaxFreeWorkDayTitleLength"] ?? "120");

        public int MaxReportsDaysInterval =>
            int.Parse(ConfigurationManager.AppSettings["MaxSlaReportsDaysInterval"] ??
                      "105");

        /// <summary>
        /// The three view-range defaults give the same span in different units: 36500 days equal
        /// 876000 hours, which equal 52560000 minutes.
        /// </summary>
        public int MaxViewDaysRange =>
            int.Parse(ConfigurationManager.AppSettings["MaxViewDaysRange"] ?? 36500.ToString());

        public int MaxViewHoursRange =>
            int.Parse(ConfigurationManager.AppSettings["MaxViewHoursRange"] ?? 876000.ToString());

        public int MaxViewMinutesRange =>
            int.Parse(ConfigurationManager.AppSettings["MaxViewMinutesRange"] ?? 52560000.ToString());

        public int FreeWorkDayEndedJobPriority =>
            int.Parse(ConfigurationManager.AppSettings["FreeWorkDayEndedJobPriority"] ??
                      "100");

        public int FreeWorkDayStartedJobPriority =>
            int.Parse(ConfigurationManager.AppSettings["FreeWorkDayStartedJobPriority"] ??
                      "100");

        public int MetricOverRunJobPriority => int.Parse(ConfigurationManager.AppSettings["MetricOverRunJobPriority"] ??
                                                         "0");

        public int WeekWorkDayEndedJobPriority =>
            int.Parse(ConfigurationManager.AppSettings["WeekWorkDayEndedJobPriority"] ??
                      "50");

        public int WeekWorkDayStartedJobPriority =>
            int.Parse(ConfigurationManager.AppSettings["WeekWorkDayStartedJobPriority"] ??
                      "50");

        /// <summary>
        /// Reading throws if the section is missing or of another type. Cast is deferred, so an
        /// element that is not a CleanUpConfig fails only during enumeration.
        /// </summary>
        public IEnumerable<CleanUpConfig> CleanUpConfigs =>
            ((CleanUpSection)ConfigurationManager.GetSection("CleanUpSection")).CleanUpElements.Cast<CleanUpConfig>();

        public int OldNotificationDailyInterval => Int32.Parse(ConfigurationManager.AppSettings["OldNotificationDailyInterval"]??"90");

    }
}
