/*
 * Int-keyed website activity for one user. It holds the unit start, first and last activity times
 * and an integer duration, and links to a website by Website_Id and to an optional application by
 * nullable Application_Id, each with a virtual navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using nVision.Web.DomainCore;
    using DomainModel.Applications;

    public class UserDailyWebsiteActivity : IEntity<int>, IActivityUnit
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOfUnit { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }
        public int Website_Id { get; set; }
        public virtual Website Website { get; set; }
        public int Duration { get; set; }
        public int? Application_Id { get; set; }
        public virtual Application Application { get; set; }
    }
}
