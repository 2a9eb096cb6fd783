/*
 * Serilog filter matching events whose SourceContext ends with "JsonRpcConnector" or equals the
 * background service's full type name; XOR with invert makes IsEnabled keep only those events, or
 * everything else when inverted.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

using Serilog.Core;
using Serilog.Events;
using Serilog.Filters;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Logging.Filters;

public class JsonRpcConnectorFilter(bool invert = false) : ILogEventFilter
{
    public static readonly Func<LogEvent, bool> JsonRpcConnectorPredicate = Matching.WithProperty<string>(
        "SourceContext",
        s => s.EndsWith("JsonRpcConnector", StringComparison.Ordinal) || s == typeof(JsonRpcBackgroundService).FullName);

    public bool IsEnabled(LogEvent logEvent)
    {
        return JsonRpcConnectorPredicate.Invoke(logEvent) ^ invert;
    }
}
