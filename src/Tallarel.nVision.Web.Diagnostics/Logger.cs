/*
 * Declares the contracts shared by the diagnostics installer and loggers: the choice of SignalR
 * connections logger, the courier and REST logger interfaces, and the configuration switches read
 * during registration.
 */
using Tallarel.Core.Domain.Model.Utils.Settings;
using System;
using System.Collections.Generic;

namespace Tallarel.nVision.Web.Diagnostics
{
    /// <summary>
    /// The Installer maps each value to a logger class and throws for any other value.
    /// </summary>
    public enum SignalRConnectionsLoggerType
    {
        NullConnectionsLogger, 
        MetricsConnectionsLogger
    }

    public interface ICourierInterceptorLogger
    {
        void AddMethodCall(CourierMethodCallLogEntry courierMethodCallLogEntry);
        IEnumerable<CourierMethodCallStats> Statistics();
    }

    public interface IDiagnosticsConfig
    {
        bool CsvReportEnabled { get; }
        TimeSpan CsvReportInterval { get; }
        string CsvReportPath { get; }
        bool EnableCourierLogger { get; }
        bool EnableRestLogger { get; }
        SignalRConnectionsLoggerType SignalRConnectionsLoggerType { get; }
        bool SystemAndApplicationMetrics { get; }
    }

    public interface IRestLogger
    {
        void AddRequestLogEntry(NVisionWebServices module, RequestLogEntry requestLogEntry);
        /// <summary>
        /// The in-memory implementation keeps statistics per module, so a call for one module
        /// returns only that module's endpoints.
        /// </summary>
        IEnumerable<RestStatsEntry> Statistics(NVisionWebServices module);
    }
}
