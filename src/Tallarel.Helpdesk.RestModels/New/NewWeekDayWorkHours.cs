/*
 * One day's working window: the day as a string, with Start and End as TimeSpan values.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewWeekDayWorkHours
    {
        public string DayOfWeek { get; set; }
        public TimeSpan End { get; set; }
        public TimeSpan Start { get; set; }
    }
}
