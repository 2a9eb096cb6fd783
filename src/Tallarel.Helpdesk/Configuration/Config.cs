/*
 * Exposes application settings as typed properties that satisfy many subsystem config interfaces
 * at once. Each property re-reads ConfigurationManager.AppSettings on every access and converts
 * the text with int, bool or Enum parsing, which throw FormatException on malformed values. Most
 * keys fall back to a built-in default when absent; string properties without a default return
 * null, and numeric ones without a default throw.
 */
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.CourierApiHost;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.Diagnostics;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.Email.Configuration;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Files.Config;
using Tallarel.Helpdesk.Handlers.Jobs;
using Tallarel.Helpdesk.HttpHost;
using Tallarel.Helpdesk.Search;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using IReportProblemConfig = Tallarel.Helpdesk.Application.IReportProblemConfig;

namespace Tallarel.Helpdesk.Configuration
{
    public class Config : IRdbmsConfig, IEventBusConfig, ICourierApiHostConfig, IHttpHostConfig, IFileConfiguration,
        ISearchConfig, IReportProblemConfig, IEmailConfiguration, ISchedulerConfig, IChatConfig, IServiceConfig, IDiagnosticsConfig
    {
        /// <summary>
        /// The connection defaults apply when a key is missing entirely; an empty value is returned
        /// as is or fails to parse.
        /// </summary>
        public string Host => ConfigurationManager.AppSettings["DB_server"] ?? "127.0.0.1";
        public int Port => int.Parse(ConfigurationManager.AppSettings["DB_port"] ?? "12032");
        public string Database => ConfigurationManager.AppSettings["DB_database"] ?? "nv_atlas";
        public string UserName => ConfigurationManager.AppSettings["DB_user_name"] ?? "nVision";
        public string Password => ConfigurationManager.AppSettings["DB_password"] ?? "<db-password>";
        public int DbPoolMaxSize => Int32.Parse(ConfigurationManager.AppSettings["DB_pool_max_size"] ?? "10");
        public int DbPoolMinSize => Int32.Parse(ConfigurationManager.AppSettings["DB_pool_min_size"] ?? "0");
        public int DbConnectionLifetime => Int32.Parse(ConfigurationManager.AppSettings["DB_connection_life_time"] ?? "15");
        public bool SeedInitialData => bool.Parse(ConfigurationManager.AppSettings["SeedInitialData"] ?? "false");
        public bool SeedAutomationData => bool.Parse(ConfigurationManager.AppSettings["SeedAutomationData"] ?? "false");

        /// <summary>
        /// There is no fallback here: a missing key passes null to Int32.Parse, which throws
        /// ArgumentNullException; the two CourierApi timing properties below behave the same way.
        /// </summary>
        public int WaitTimeout => Int32.Parse(ConfigurationManager.AppSettings["EventBus_WaitTimeout"]);
        public int HandledEventsClearLimit => Int32.Parse(ConfigurationManager.AppSettings["EventBus_HandledEventsClearLimit"] ?? "1000000");
        public int EventCleanerBatchSize => Int32.Parse(ConfigurationManager.AppSettings["EventBus_EventCleanerBatchSize"] ?? "100");

        public string CourierApiEndpoint => ConfigurationManager.AppSettings["CourierApi_Endpoint"];
        public int CourierApiRpcTimeout => Int32.Parse(ConfigurationManager.AppSettings["CourierApi_RpcTimeout"]);
        public int CourierApiPingInterval => Int32.Parse(ConfigurationManager.AppSettings["CourierApi_PingInterval"]);
        /// <summary>
        /// Parsing ignores case, so "tcp" and "Tcp" both work; the default is the Tcp member's own
        /// name, which always parses.
        /// </summary>
        public CourierServerTransportType ServerTransportType => (CourierServerTransportType)Enum.Parse(typeof(CourierServerTransportType), ConfigurationManager.AppSettings["CourierApi_ServerTransportType"] ?? CourierServerTransportType.Tcp.ToString(), true);

        #region IHttpHostConfig

        /// <summary>
        /// HttpHost and HttpPort also feed the FrontEnd_Endpoint default below.
        /// </summary>
        public int HttpPort => Int32.Parse(ConfigurationManager.AppSettings["Http_Port"] ?? "3590");

        public string HttpHost => ConfigurationManager.AppSettings["Http_Host"] ?? "localhost";

        public string RestApiPath => ConfigurationManager.AppSettings["RestApiPath"];

        public string FrontEnd_StaticContentPath => ConfigurationManager.AppSettings["FrontEnd_StaticContentPath"];

        public bool EnableCorsOnRestApi => bool.Parse(ConfigurationManager.AppSettings["Http_EnableCorsOnRestApi"] ?? "false");

        #endregion
        #region IFileConfiguration
        public IEnumerable<ImageSize> FileThumbnailSizes
        {
            get
            {
                // The value is a ';'-separated list of WIDTHxHEIGHT pairs, e.g. "64x64;200x150"
                // yields ImageSize(64,64) and ImageSize(200,150). A missing key throws
                // NullReferenceException here. The Select is deferred, so bad numbers only throw
                // when the result is enumerated, and each enumeration parses again.
                var sizesStrings = ConfigurationManager.AppSettings["FileThumbnailSizes"].Split(new [] { ';'}, StringSplitOptions.RemoveEmptyEntries);
                return sizesStrings.Select(s =>
                {
                    var values = s.Split('x').Select(ushort.Parse).ToArray();
                    return new ImageSize(values[0], values[1]);
                });
            }
        }

        public int FileMaxSize
        {
            get
            {
                var value = ConfigurationManager.AppSettings["FileMaxSize"];
                if (string.IsNullOrEmpty(value))
                {
                    throw new ConfigurationErrorsException("Invalid value for FileMaxSize");
                }
                // Accepts a number with an optional fraction, optional spaces and an optional
                // case-sensitive unit, e.g. "2.5 MB", "512KB" or "1000"; lowercase units or a
                // leading sign fail the match.
                var match = Regex.Match(value, "^(?<value>\\d+(\\.\\d+)?)\\s*(?<units>GB|MB|KB|B)?$");
                if (!match.Success)
                {
                    throw new ConfigurationErrorsException($"Invalid {nameof(FileMaxSize)} format");
                }
                // Invariant culture keeps '.' as the decimal separator on machines whose locale
                // uses a comma.
                var mantissa = Double.Parse(match.Groups["value"].Value, System.Globalization.CultureInfo.InvariantCulture);
                // Without a unit the number is taken as bytes, multiplier 1.
                var exponent = match.Groups["units"].Success ? ConfigUtils.ParseUnits(match.Groups["units"].Value) : 1;

                var totalValue = (double) mantissa * exponent;
                // Example: "2.5 MB" gives 2.5 × 1048576 = 2621440. Math.Round rounds half to even,
                // so 0.5 B becomes 0.
                return (int)Math.Round(totalValue);
            }
        }

        #endregion

        #region ISearchConfig
        public string ElasticSearchEndpoint => ConfigurationManager.AppSettings["ElasticSearch_Endpoint"] ?? "http://localhost:12033";

        public string DefaultSearchIndex => ConfigurationManager.AppSettings["ElasticSearch_DefaultIndex"] ?? "tallarel-helpdesk";

        #endregion

        public Uri FrontEnd_Endpoint => new Uri(ConfigurationManager.AppSettings["FrontEnd_Endpoint"] ?? $"http://{HttpHost}:{HttpPort}/");

        #region IEmailConfiguration 
        public string EmailTemplatesPath => ConfigurationManager.AppSettings["EmailTemplatePath"] ?? "EmailTemplates";
        #endregion

        #region ISchedulerConfig

        /// <summary>
        /// These are six-field cron expressions with seconds first: "0 0 * * * ?" fires at the top
        /// of every hour.
        /// </summary>
        public string AutomationsRunnerCronExpression => ConfigurationManager.AppSettings["Automation_CronTriggerExpression"] ?? "0 0 * * * ?";
        public string EventCleanerRunnerCronExpression => ConfigurationManager.AppSettings["EventsCleaner_CronTriggerExpression"] ?? "0 0 * * * ?";
        public string LocalUsersRefreshCronExpression => ConfigurationManager.AppSettings["UsersRefresh_CronTriggerExpression"] ?? "0 0 * * * ?";
        /// <summary>
        /// "0/30 * * * * ?" fires every 30 seconds.
        /// </summary>
        public string LocalEmailToNVisionSendRunnerExpression => ConfigurationManager.AppSettings["SendEmail_CronTriggerExpression"] ?? "0/30 * * * * ?";

        #endregion

        #region IReportProblemConfig

        public string FeedbackEmail => ConfigurationManager.AppSettings["ReportProblem_FeedbackEmail"];

        #endregion

        /// <summary>
        /// A missing key means false; a present value must be "true" or "false" (any case),
        /// otherwise Convert.ToBoolean throws FormatException.
        /// </summary>
        public bool ChatIsEnabled => ConfigurationManager.AppSettings["Chat_IsEnabled"] != null && Convert.ToBoolean(ConfigurationManager.AppSettings["Chat_IsEnabled"]);

        #region IServiceConfig
        /// <summary>
        /// The value is in whole seconds, 60 by default.
        /// </summary>
        public TimeSpan StartTimeout => TimeSpan.FromSeconds(Int32.Parse(ConfigurationManager.AppSettings["Service_StartTimeout"] ?? "60"));
        public bool ApplyPendingMigrationsOnStart => bool.Parse(ConfigurationManager.AppSettings["Service_ApplyPendingMigrationsOnStart"] ?? "false");
        public bool RebuildSearchIndexIfNotExistOnStart => bool.Parse(ConfigurationManager.AppSettings["Service_RebuildSearchIndexIfNotExistOnStart"] ?? "false");
        #endregion

        #region IDiagnosticsConfig

        public SignalRConnectionsLoggerType SignalRConnectionsLoggerType => (SignalRConnectionsLoggerType)Enum.Parse(typeof(SignalRConnectionsLoggerType), ConfigurationManager.AppSettings["Diagnostics_SignalRConnectionsLoggerType"] ?? SignalRConnectionsLoggerType.NVision.ToString(), true);
        public bool EnableRestLogger => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_EnableRestLogger"] ?? "false");
        public bool EnableCourierLogger => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_EnableCourierLogger"] ?? "false");
        /// <summary>
        /// The value is in seconds; the default 15 × 60 gives 900 seconds, i.e. 15 minutes.
        /// </summary>
        public TimeSpan CsvReportInterval => TimeSpan.FromSeconds(int.Parse(ConfigurationManager.AppSettings["Diagnostics_CsvReportIntervalInSeconds"] ?? (15 * 60).ToString()));
        public bool CsvReportEnabled => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_CsvReportEnabled"] ?? "false");
        public string CsvReportPath => ConfigurationManager.AppSettings["Diagnostics_CsvReportPath"] ?? "metrics";
        public bool SystemAndApplicationMetrics => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_SystemAndApplicationMetrics"] ?? "false");
        public bool GeneralNancyFxMetrics => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_GeneralNancyFxMetrics"] ?? "false");
        public bool MetricsForEachNancyFxRequest => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_MetricsForEachNancyFxRequest"] ?? "false");
        public bool MetricsNancyModule => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_MetricsNancyModule"] ?? "false");

        #endregion
    }
}
