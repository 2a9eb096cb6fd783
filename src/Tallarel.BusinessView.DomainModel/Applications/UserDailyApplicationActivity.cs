/*
 * A stored daily record of one user's time in one application, with first and last activity times,
 * an int duration and a nullable second duration, DurationWithoutWebsites.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class UserDailyApplicationActivity: IEntity, IEntity<int>, IActivityUnit
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOfUnit { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }

        public int Application_Id { get; set; }
        public virtual Application Application { get; set; }
        public int Duration { get; set; }
        public int? DurationWithoutWebsites { get; set; }
    }
}
