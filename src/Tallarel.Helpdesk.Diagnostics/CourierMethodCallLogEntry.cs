/*
 * Holds one timed courier method call and the per-method aggregate built from many such calls.
 */
using System;
namespace Tallarel.Helpdesk.Diagnostics
{
  public class CourierMethodCallLogEntry
  {
    public string Method { get; set; }

    public TimeSpan Duration { get; set; }
  }

  public class CourierMethodCallStats
  {
    public string Method { get; set; }

    public int Count { get; set; }

    public TimeSpan AverageDuration
    {
      get
      {
        // Integer tick division truncates, e.g. 10 ticks over 3 calls gives 3; a Count of zero
        // throws.
        return TimeSpan.FromTicks(TotalDuration.Ticks / Count);
      }
    }

    public TimeSpan TotalDuration { get; set; }

    public TimeSpan MinDuration { get; set; }

    public TimeSpan MaxDuration { get; set; }
  }
}
