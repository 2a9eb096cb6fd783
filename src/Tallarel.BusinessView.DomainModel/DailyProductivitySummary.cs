/*
 * Holds a unit start, the first and last activity times within it, and an integer total time.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;

    public class DailyProductivitySummary
    {
        public DateTime StartOfUnit { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }
        public int TotalTime {get; set; }
    }
}
