/*
 * Int-keyed website activity unit for one user, with a start, a titles string and an integer
 * duration, linked to a website and an optional application. ActivityUnitKey reads Website.Host
 * and the application fields from it, so both navigations need loading before a key is built.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using System.Linq.Expressions;
    using nVision.Web.DomainCore;
    using DomainModel.Users;
    using DomainModel.Applications;

    public class UserWebsiteActivityUnit : IEntity<int>, IActivityUnit
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOfUnit { get; set; }
        public string Titles { get; set; }
        public int Website_Id { get; set; }
        public virtual Website Website { get; set; }
        public int Duration { get; set; }
        public int? Application_Id { get; set; }
        public virtual Application Application { get; set; }
    }
}
