/*
 * Wraps a list of NewWeekDayWorkHours entries that forms a weekly schedule.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewWeek
    {
        public List<NewWeekDayWorkHours> WeekDays { get; set; }
    }
}
