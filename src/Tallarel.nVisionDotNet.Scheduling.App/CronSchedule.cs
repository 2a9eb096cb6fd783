using System.Diagnostics.CodeAnalysis;
using Cronos;

namespace Tallarel.nVisionDotNet.Scheduling.App;

/// <summary>
/// A five-field cron expression, evaluated in the server's local time zone.
/// </summary>
public sealed class CronSchedule
{
    private readonly CronExpression _expression;

    private CronSchedule(CronExpression expression) => _expression = expression;

    public static CronSchedule Parse(string expression) => new(CronExpression.Parse(expression));

    public static bool TryParse(string expression, [NotNullWhen(true)] out CronSchedule? schedule)
    {
        schedule = CronExpression.TryParse(expression, out var cronExpression) ? new CronSchedule(cronExpression) : null;
        return schedule is not null;
    }

    /// <summary>
    /// The first occurrence strictly after <paramref name="from"/>, or null when there is none.
    /// </summary>
    public DateTimeOffset? GetNextOccurrence(DateTimeOffset from) =>
        _expression.GetNextOccurrence(from, TimeZoneInfo.Local);
}
