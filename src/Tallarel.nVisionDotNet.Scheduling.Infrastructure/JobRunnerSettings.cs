/*
 * Holds runner options with their defaults, and Validate gathers every error message instead of
 * stopping at the first.
 */
namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure;

using Tallarel.nVisionDotNet.Scheduling.App;

public sealed class JobRunnerSettings
{
    public bool IsEnabled { get; set; } = true;
    public int MaxConcurrency { get; set; } = 2;
    public TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromMinutes(30);
    /// <summary>
    /// CronJobFactory matches these keys to job names ignoring case.
    /// </summary>
    public Dictionary<string, CronJobSettings> Jobs { get; set; } = new();
    internal IReadOnlyCollection<string> Validate()
    {
        var errors = new List<string>();
        if (MaxConcurrency < 1)
            errors.Add("MaxConcurrency must be at least 1.");
        if (DefaultTimeout <= TimeSpan.Zero)
            errors.Add("DefaultTimeout must be positive.");
        foreach (var (name, settings) in Jobs)
        {
            // A null cron falls back to the factory's default, so only a given expression is
            // checked.
            if (settings.Cron is not null && !CronSchedule.TryParse(settings.Cron, out _))
                errors.Add($"Job '{name}': invalid cron expression '{settings.Cron}'.");
            // A null timeout falls back to the default, so only an explicit value is checked.
            if (settings.Timeout is { } t && t <= TimeSpan.Zero)
                errors.Add($"Job '{name}': timeout must be positive.");
        }

        return errors;
    }
}

public sealed class CronJobSettings
{
    public string? Cron { get; set; }
    public TimeSpan? Timeout { get; set; }
}
