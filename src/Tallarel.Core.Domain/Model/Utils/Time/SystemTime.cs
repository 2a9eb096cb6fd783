using System;

namespace Tallarel.Core.Domain.Model.Utils.Time
{
  /// <summary>
  /// Carries the clock value from before and after SetNowDateTime.
  /// </summary>
  public class SystemTimeChangedArgs : EventArgs
  {
    public SystemTimeChangedArgs(DateTime oldDateTime, DateTime newDateTime)
    {
      OldDateTime = oldDateTime;
      NewDateTime = newDateTime;
    }

    public DateTime NewDateTime { get; }

    public DateTime OldDateTime { get; }
  }

  /// <summary>
  ///   This class is used when you would like to control your current datetime
  ///
  ///   This class is especially useful for unit and blackbox testing.
  ///   Default implementation of "NOW" is based on UTC time.
  /// </summary>
  public static class SystemTime
  {
    public delegate void SystemTimeChangedHandler(object sender, SystemTimeChangedArgs e);

    // Yes .net uses postfixes for events 
    public static event SystemTimeChangedHandler SystemTimeChanged;

    static SystemTime()
    {
      // Until a value is set, the clock follows real UTC time.
      _now = () => DateTime.UtcNow;
    }

    private static Func<DateTime> _now;

    /// <summary>
    ///   Returns the current <see cref="DateTime" /> based on the mocked version of <see cref="SystemTime" />
    ///   by <see cref="SetNowDateTime(DateTime)" /> or <see cref="UtcOffSet" />.
    ///   Be careful of using Now instead of UtcNow in the UTC world!!!
    /// </summary>
    /// <value> A <see cref="DateTime" /> object representing the <see cref="DateTime" />. </value>
    public static DateTime Now => UtcOffSet.HasValue ? _now().Add(UtcOffSet.Value) : DateTime.Now;

    /// <summary>
    ///   Offset from UTC time.
    /// </summary>
    /// <see cref="Now" />
    public static TimeSpan? UtcOffSet { get; set; }

    /// <summary>
    ///   Returns the current UTC <see cref="DateTime" /> based on the mocked version of <see cref="SystemTime" />
    ///   by <see cref="SetNowDateTime(DateTime)" /> metod.
    ///   Be careful of using Now instead of UtcNow in the UTC world!!!
    /// </summary>
    /// <value> A <see cref="DateTime" /> object representing the current ( UTC ) <see cref="DateTime" />. </value>
    public static DateTime UtcNow => _now();

    public static TimeSpan GetOffsetToUtc()
    {
      // Without a set offset, the machine time zone is asked for its offset at Now, so daylight
      // saving is taken into account.
      return UtcOffSet ?? TimeZone.CurrentTimeZone.GetUtcOffset(Now);
    }

    public static TimeSpan GetOffsetToUtc(DateTime date)
    {
      return UtcOffSet ?? TimeZone.CurrentTimeZone.GetUtcOffset(date);
    }

    /// <summary>
    /// Clears both the set offset and any fixed time.
    /// </summary>
    public static void ResetNowToUtcDate()
    {
      UtcOffSet = null;
      _now = () => DateTime.UtcNow;
    }

    public static void SetNowDateTime(DateTime now, bool suppressEvent = false)
    {
      // The event reports the previous value of the clock, so it fires before the clock is
      // replaced.
      if (!suppressEvent)
        OnSystemTimeChanged(new SystemTimeChangedArgs(_now(), now));

      // After this call the clock is frozen at this value and does not advance.
      _now = () => now;
    }

    private static void OnSystemTimeChanged(SystemTimeChangedArgs e)
    {
      // If some one has subscribed, notify him.
      SystemTimeChanged?.Invoke(null, e);
    }
  }
}
