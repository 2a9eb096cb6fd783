/*
 * Holds a weekly time as a day, hour and minute, set once in the constructor. TimeOfDay combines
 * them, for example 14 and 30 gives 14:30:00.
 */
using System;

namespace Tallarel.Core.Domain.Model.Utils.Time
{
  public class CronData
  {
    public CronData(DayOfWeek dayOfWeek, int hour, int minute)
    {
      DayOfWeek = dayOfWeek;
      Hour = hour;
      Minute = minute;
    }

    public DayOfWeek DayOfWeek { get; private set; }
    public int Hour { get; private set; }

    public int Minute { get; private set; }
    public TimeSpan TimeOfDay => new TimeSpan(Hour, Minute, 0);
  }
}
