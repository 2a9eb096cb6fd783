using DevExpress.Xpo.Logger;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

public class XpoLogger : global::DevExpress.Xpo.Logger.ILogger
{
    /// <summary>
    /// Queries slower than one minute are logged as warnings. All others are logged at Debug level.
    /// </summary>
    private static readonly TimeSpan LongQueryThreshold = TimeSpan.FromMinutes(1);

    public bool Enabled { get; set; } = true;

    /// <summary>
    /// The counters and capacity are fixed values because messages go straight to Serilog and are
    /// not buffered.
    /// </summary>
    public int Count => 0; // The actual count is not tracked

    public int LostMessageCount => 0; // No lost message tracking

    public bool IsServerActive => true;

    public int Capacity => 0; // No specific capacity tracking here

    public void ClearLog()
    {
        // Logs cannot be cleared in Serilog, so this function is left empty
    }

    public void Log(LogMessage message)
    {
        if (!Enabled)
            return;

        // Duration must be strictly greater than the threshold. A query of exactly 1:00.000 is
        // still logged at Debug level.
        if (message.Duration > LongQueryThreshold)
        {
            Serilog.Log.Warning(
                "Report SQL query took a long time to execute: {Duration:hh\\:mm\\:ss\\.fff} \n{MessageText}",
                message.Duration,
                message.MessageText
            );
        }
        else
        {
            Serilog.Log.Debug(
                "Report SQL query was executed at: {Duration:hh\\:mm\\:ss\\.fff} \n{MessageText}",
                message.Duration,
                message.MessageText
            );
        }
    }

    public void Log(LogMessage[] messages)
    {
        foreach (var message in messages)
        {
            Log(message);
        }
    }
}
