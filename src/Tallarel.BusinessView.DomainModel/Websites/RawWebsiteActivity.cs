/*
 * Int-keyed raw website activity with user, start, TimeSpan length, host, title, icon hash and a
 * private flag. It can be linked to a LinkedApplicationActivity through a nullable Guid and a
 * navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using nVision.Web.DomainCore;

    public class RawWebsiteActivity : IEntity<int>, IActivityApplication
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOf { get; set; }
        public TimeSpan Length { get; set; }
        public string Host { get; set; }
        public string Title { get; set; }
        public string IconHash { get; set; }
        public bool Private { get; set; }
        public Guid? LinkedApplicationActivityId { get; set; }
        public LinkedApplicationActivity LinkedApplicationActivity { get; set; }
        /// <summary>
        /// Action is a free string, and OldLength and OldPrivate are nullable companions of Length
        /// and Private.
        /// </summary>
        public string Action { get; set; }
        public TimeSpan? OldLength { get; set; }
        public bool? OldPrivate { get; set; }
    }
}
