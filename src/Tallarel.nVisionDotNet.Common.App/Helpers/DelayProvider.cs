namespace Tallarel.nVisionDotNet.Common.App.Helpers;

/// <summary>
/// Exponential backoff between retries: 1 s, 2 s, 4 s ... up to one minute, until reset.
/// </summary>
public sealed class DelayProvider
{
    private static readonly TimeSpan InitialDelay = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan MaxDelay = TimeSpan.FromMinutes(1);

    private TimeSpan _nextDelay = InitialDelay;

    public TimeSpan GetDelay()
    {
        var delay = _nextDelay;
        _nextDelay = TimeSpan.FromTicks(Math.Min(_nextDelay.Ticks * 2, MaxDelay.Ticks));
        return delay;
    }

    public void ResetDelay() => _nextDelay = InitialDelay;
}
