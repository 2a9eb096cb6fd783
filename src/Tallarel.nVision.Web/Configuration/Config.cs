/*
 * Supplies the service's settings to several host and module interfaces by reading the
 * application's appSettings on each property access, so a changed value is seen without rebuilding
 * the object. Most values have a default applied with ?? before parsing, so the default covers
 * only a missing key; a present but malformed value still throws. ConnectProMode is read inside
 * other properties, so the WebSocket path regex and URL markers follow it together. The nested
 * ConfigUtils holds fixed schedule strings and a unit-to-multiplier parser.
 */
namespace Tallarel.nVision.Web.Configuration
{
    using System;
    using System.Configuration;
    using Tallarel.Core.DataContext;
    using Tallarel.Core.Domain.Interface.Utils.Email.Host;
    using Tallarel.Core.Domain.Model;
    using Tallarel.Core.Domain.Model.Utils.Settings;
    using Tallarel.Core.Domain.Model.Utils.Settings.Diagnostics;
    using Tallarel.Core.Domain.Model.Utils.Settings.Email;
    using Tallarel.Core.Domain.Model.Utils.Settings.Port;
    using Tallarel.Core.Domain.Model.Utils.Settings.Service;
    using Tallarel.nVision.Web.CourierApiHost;
    using Tallarel.nVision.Web.Diagnostics;
    using Tallarel.nVision.Web.DomainCore.Service;
    using Tallarel.nVision.Web.HttpHost;

    /// <summary>
    /// Each property reads ConfigurationManager on every access. A missing key without a default
    /// makes int.Parse throw ArgumentNullException.
    /// </summary>
    public class Config : ACommonHttpHostConfig, ICourierApiHostConfig, IHttpHostConfig, IServiceConfig, IDiagnosticsConfig, IEmailSenderHostConfig, IVncConfig, IBulkOperationsConfig, ITimeWindowsConfig, IActiveModulesConfig, HelpDesk.Domain.Interface.Chat.IChatEventBusConfig
    {
        /// <summary>
        /// No default: a missing key yields null.
        /// </summary>
        public string CourierApiEndpoint => ConfigurationManager.AppSettings["CourierApi_Endpoint"];

        /// <summary>
        /// No default, so CourierApi_PingInterval, PingTimeout and RpcTimeout must all be present.
        /// </summary>
        public int CourierApiPingInterval => int.Parse(ConfigurationManager.AppSettings["CourierApi_PingInterval"]);

        public int CourierApiPingTimeout => int.Parse(ConfigurationManager.AppSettings["CourierApi_PingTimeout"]);

        public int CourierApiRpcTimeout => int.Parse(ConfigurationManager.AppSettings["CourierApi_RpcTimeout"]);

        /// <summary>
        /// The key carries a _Web suffix that the property name lacks; a missing key yields null.
        /// </summary>
        public string FrontEnd_StaticContentPath => ConfigurationManager.AppSettings["FrontEnd_StaticContentPath_Web"];
              
        #region VNC

        /// <summary>
        /// An empty or non-numeric value is not replaced by the default and makes int.Parse throw
        /// FormatException.
        /// </summary>
        public int CloseTimeoutMS => int.Parse(ConfigurationManager.AppSettings["VNC_CloseTimeoutMS"] ?? "1000");

        public int ConnectTimeoutMS => int.Parse(ConfigurationManager.AppSettings["VNC_ConnectTimeoutMS"] ?? "10000");

        /// <summary>
        /// True on OS version 6.2 or later, e.g. 6.2 or 10.0, but false on 6.1.
        /// </summary>
        public bool IsWSServerSupported => Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2);

        /// <summary>
        /// The key is the singular VNC_MaxPendingConnection, so a key spelled with a plural is
        /// ignored and 128 is used.
        /// </summary>
        public int MaxPendingConnections => int.Parse(ConfigurationManager.AppSettings["VNC_MaxPendingConnection"] ?? "128");

        /// <summary>
        /// The path prefix follows ConnectProMode and must match NVisionDotNetWsRequestUrlMarkers
        /// below.
        /// </summary>
        public string ProxyLocationRegex => ConnectProMode ? "^\\/ConnectPro\\/ws(\\/|$)" : @"^\/nVision\/ws(\/|$)";

        /// <summary>
        /// The default applies only when the key is absent; an empty value is returned as empty.
        /// </summary>
        public string ProxyURI => ConfigurationManager.AppSettings["VNC_ProxyURI"] ?? "ws://127.0.0.1:4436";

        /// <summary>
        /// A new one-element array is built on each access, so changing the returned array does not
        /// affect later reads.
        /// </summary>
        public string[] NVisionDotNetWsRequestUrlMarkers => new[]
        {
            ConnectProMode ? "/ConnectPro/ws" : "/nVision/ws",
        };

        /// <summary>
        /// The nVisionDotNet server, at NVisionDotNetServerHost as the reverse proxy reaches it
        /// (127.0.0.1:4436 when unset); VNC_ProxyURI is not read here.
        /// </summary>
        public string NVisionDotNetProxyURI => "ws://" + global::Tallarel.nVision.Web.HttpHost.Config.NVisionDotNetServerHost;
        #endregion

        #region Service
        /// <summary>
        /// bool.Parse accepts only true or false, in any case and with surrounding whitespace;
        /// values such as 1 or yes throw FormatException.
        /// </summary>
        public bool ApplyPendingMigrationsOnStart => bool.Parse(ConfigurationManager.AppSettings["Service_ApplyPendingMigrationsOnStart"] ?? "false");

        /// <summary>
        /// The value is whole seconds, e.g. "120" gives a two-minute TimeSpan.
        /// </summary>
        public TimeSpan StartTimeout => TimeSpan.FromSeconds(int.Parse(ConfigurationManager.AppSettings["Service_StartTimeout"] ?? "60"));
        #endregion

        #region Diagnostics

        public bool CsvReportEnabled => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_CsvReportEnabled"] ?? "false");

        public TimeSpan CsvReportInterval
        {
            get
            {
                // The default of 900 seconds gives a 15-minute interval.
                var intervalInSecondsString = ConfigurationManager.AppSettings["Diagnostics_CsvReportIntervalInSeconds"] ?? 900.ToString();

                // e.g. a setting of "60" gives a one-minute interval.
                return TimeSpan.FromSeconds(int.Parse(intervalInSecondsString));
            }
        }

        /// <summary>
        /// The default is the relative path metrics.
        /// </summary>
        public string CsvReportPath => ConfigurationManager.AppSettings["Diagnostics_CsvReportPath"] ?? @"metrics";

        public bool EnableCourierLogger => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_EnableCourierLogger"] ?? "false");

        public bool EnableRestLogger => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_EnableRestLogger"] ?? "false");

        public SignalRConnectionsLoggerType SignalRConnectionsLoggerType
        {
            get
            {
                // A missing key falls back to the NullConnectionsLogger member's own name, which
                // Enum.Parse then turns back into that member.
                var typeAsString = ConfigurationManager.AppSettings["Diagnostics_SignalRConnectionsLoggerType"] ?? SignalRConnectionsLoggerType.NullConnectionsLogger.ToString();

                // Case-insensitive parse; an unknown name throws ArgumentException.
                return (SignalRConnectionsLoggerType)Enum.Parse(typeof(SignalRConnectionsLoggerType), typeAsString, true);
            }
        }

        public bool SystemAndApplicationMetrics => bool.Parse(ConfigurationManager.AppSettings["Diagnostics_SystemAndApplicationMetrics"] ?? "false");
        #endregion

        #region Email
        /// <summary>
        /// Whole seconds, defaulting to 30.
        /// </summary>
        public TimeSpan EmailSenderWaitTimeout => TimeSpan.FromSeconds(int.Parse(ConfigurationManager.AppSettings["EmailSender_WaitTimeout"] ?? "30"));
        #endregion

        public int BVCompactingEngine_DefaultBatchSize => int.Parse(ConfigurationManager.AppSettings["BVCompactingEngine_DefaultBatchSize"] ?? "10");

        /// <summary>
        /// Fixed value with no setting behind it; changing it needs a code change.
        /// </summary>
        public int CacheSize => 1000;

        /// <summary>
        /// Fixed five-minute window with no setting behind it.
        /// </summary>
        public TimeSpan BVTimeWindows_Default => TimeSpan.FromMinutes(5);

        /// <summary>
        /// A missing key means false; a value that is not a boolean makes Convert.ToBoolean throw.
        /// </summary>
        public bool ChatIsEnabled => ConfigurationManager.AppSettings["Chat_IsEnabled"] != null && Convert.ToBoolean(ConfigurationManager.AppSettings["Chat_IsEnabled"]);

        /// <summary>
        /// Explicit interface implementation: reachable only through IChatEventBusConfig, not
        /// through a Config reference.
        /// </summary>
        int HelpDesk.Domain.Interface.Chat.IChatEventBusConfig.WaitTimeout => int.Parse(ConfigurationManager.AppSettings["ChatEventBus_WaitTimeout"] ?? "60");

        /// <summary>
        /// The raw string, null when the key is missing, goes to
        /// NVisionActiveModulesExtensions.Parse; callers in Program treat a null result as no
        /// module active.
        /// </summary>
        public NVisionActiveModules? NVisionActiveModules => NVisionActiveModulesExtensions.Parse(ConfigurationManager.AppSettings["Service_NVisionActiveModules"]);

        /// <summary>
        /// Also drives ProxyLocationRegex and NVisionDotNetWsRequestUrlMarkers, and Program picks
        /// the service name, display name and description from it.
        /// </summary>
        public bool ConnectProMode => bool.Parse(ConfigurationManager.AppSettings["Service_ConnectProMode"] ?? "false");

        /// <summary>
        /// Static helpers with no link to the instance settings above.
        /// </summary>
        internal static class ConfigUtils
        {
            /// <summary>
            /// Six-field cron expressions whose first field is seconds; this one fires at second 0
            /// of minute 0.
            /// </summary>
            internal static string EveryHour => "0 0 * * * ?";
            internal static string EveryMinute => "0 * * * * ?";

            /// <summary>
            /// Accepts only exact uppercase B, KB, MB or GB, e.g. "MB" gives 1048576. Any other
            /// value throws.
            /// </summary>
            internal static int ParseUnits(string unitsString)
            {
                // The switch compares strings ordinally, so "kb", " MB" or null fall to the
                // default branch and throw.
                switch (unitsString)
                {
                    case "B":
                        return 1;
                    case "KB":
                        // Math.Pow returns a double; the cast is exact for these powers of 1024,
                        // here 1024.
                        return (int)Math.Pow(1024, 1);
                    case "MB":
                        return (int)Math.Pow(1024, 2);
                    case "GB":
                        // 1024^3 = 1073741824, which still fits in an int.
                        return (int)Math.Pow(1024, 3);
                    default:
                        throw new ConfigurationErrorsException("Invalid units : " + unitsString);
                }
            }
        }
    }
}
