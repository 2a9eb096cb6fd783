/*
 * One user's work time for a unit: the unit start in StarOfUnit, the first and last activity
 * times, and an integer total.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using System;

    public class UserDailyWorkTime
    {
        public int UserId { get; set; }
        public DateTime StarOfUnit { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }
        public int TotalTime { get; set; }
    }
}
