/*
 * Settings read by the diagnostics Installer to choose logger implementations and to switch on
 * Metrics counters and CSV reporting.
 */
using System;

namespace Tallarel.Helpdesk.Diagnostics
{
  /// <summary>
  /// Selects which SignalR connections logger the Installer creates.
  /// </summary>
  public enum SignalRConnectionsLoggerType
  {
    NullConnectionsLogger,
    MetricsConnectionsLogger
  }

  public interface IDiagnosticsConfig
  {
    SignalRConnectionsLoggerType SignalRConnectionsLoggerType { get; }

    bool EnableRestLogger { get; }

    bool EnableCourierLogger { get; }

    /// <summary>
    /// Read by the Installer only when CsvReportEnabled is true.
    /// </summary>
    TimeSpan CsvReportInterval { get; }

    bool CsvReportEnabled { get; }

    string CsvReportPath { get; }

    bool SystemAndApplicationMetrics { get; }

    bool GeneralNancyFxMetrics { get; }

    bool MetricsForEachNancyFxRequest { get; }

    bool MetricsNancyModule { get; }
  }
}
