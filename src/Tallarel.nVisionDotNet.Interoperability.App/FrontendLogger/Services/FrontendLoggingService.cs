using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.App.FrontendLogger.Services;

/// <summary>
/// Service to handle logging of log messages provided by the frontend client.
/// </summary>
public class FrontendLoggingService
{
    private readonly ILogger _logger;
    private readonly ILogger _frontendLogger;

    public FrontendLoggingService(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<FrontendLoggingService>();
        _frontendLogger = loggerFactory.CreateLogger("Frontend");
    }

    /// <summary>
    /// Logs a log message provided by the frontend client.
    /// received JsonElement should contain at least a couple of important fields inside the first level of the JsonElement. E.g. 'message', 'level', 'tags', 'sessionId' and 'exception'
    /// Any logging error is just logged and NOT rethrown.
    /// </summary>
    /// <param name="jsonLog"> Json containing a log message and other relevant fields.</param>
    public void Log(JsonElement jsonLog)
    {
        try
        {
            // The element is re-parsed into a mutable JsonObject so fields can be added; arrays,
            // strings and numbers fall through here and are rejected.
            if (ParseJsonLog(jsonLog) is not JsonObject logEntity)
            {
                throw new ArgumentException("Invalid jsonLog. JsonLog must be a JSON object", nameof(jsonLog));
            }

            // An empty object carries nothing worth logging, so it is treated as invalid rather
            // than written as "{}".
            if (logEntity.Count == 0)
            {
                throw new ArgumentException("Log entity is empty", nameof(jsonLog));
            }

            // Add creation date only if not already present
            if (!logEntity.ContainsKey("creationDate"))
            {
                // Round-trip "o" format keeps a UTC timestamp with full precision; a
                // client-supplied creationDate is never overwritten.
                logEntity["creationDate"] = JsonValue.Create(DateTime.UtcNow.ToString("o"));
            }
            
            var logPayload = logEntity.ToJsonString();

            // Every frontend entry is written at Error level under the "Frontend" category,
            // whatever its own level field says.
            _frontendLogger.LogError(logPayload);
        }
        catch (Exception exception)
        {
            // Failures go to this service's own logger with the raw JSON, so a bad entry never
            // throws back to the caller.
            _logger.LogError(exception, "Error occurred while logging frontend JsonLog: {JsonLog}",
                jsonLog.GetRawText());
        }
    }

    private static JsonNode? ParseJsonLog(in JsonElement jsonLog)
    {
        try
        {
            return JsonNode.Parse(jsonLog.GetRawText());
        }
        catch (JsonException jsonException)
        {
            // Parse errors are rethrown as ArgumentException to match the other validation
            // failures, keeping the JsonException as inner exception.
            throw new ArgumentException("Invalid jsonLog. Json could not be parsed", nameof(jsonLog), jsonException);
        }
    }
}
