/*
 * Applies optional logging settings to a JsonRpc's TraceSource: null settings change nothing, a
 * level is set only when given, and console or file listeners are added only when enabled or given
 * a non-blank path.
 */
using StreamJsonRpc;

using System.Diagnostics;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;

public static class JsonRpcExtensions
{
    public static void ConfigureLogging(this JsonRpc jsonRpc, JsonRpcLoggingSettings? settings)
    {
        if (settings is null)
        {
            return;
        }

        if (settings.LogLevels.HasValue)
        {
            jsonRpc.TraceSource.Switch.Level = settings.LogLevels.Value;
        }

        if (settings.LogToConsole)
        {
            jsonRpc.TraceSource.Listeners.Add(new ConsoleTraceListener
            {
                TraceOutputOptions = settings.ConsoleTraceOptions
            });
        }

        if (!string.IsNullOrWhiteSpace(settings.FilePath))
        {
            // DefaultTraceListener appends to LogFileName as well as writing to debug output.
            jsonRpc.TraceSource.Listeners.Add(new DefaultTraceListener
            {
                LogFileName = settings.FilePath,
                TraceOutputOptions = settings.FileTraceOptions
            });
        }
    }
}
