/*
 * Options bound for JSON-RPC connectors: the base server URI each connector joins with its
 * relative path, a listening switch that defaults to on, and optional trace logging and
 * configuration endpoint settings.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

public class JsonRpcSettings
{
    public string BaseServerUri { get; set; } = string.Empty;

    public bool ServerListeningEnabled { get; set; } = true;

    public JsonRpcLoggingSettings? Logging { get; set; }

    public ConfigurationEndpointSettings? ConfigurationEndpoint { get; set; }
}

public class JsonRpcLoggingSettings
{
    /// <summary>
    /// JsonRpc log levels.
    /// </summary>
    public SourceLevels? LogLevels { get; set; }

    public bool LogToConsole { get; set; }

    public TraceOptions ConsoleTraceOptions { get; set; }

    public string? FilePath { get; set; }

    public TraceOptions FileTraceOptions { get; set; }
}
