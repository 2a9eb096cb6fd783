/*
 * Same shape as RawWebsiteActivity except that the link id is a non-nullable Guid and there is no
 * navigation property, so every row carries a link id value.
 */
namespace Tallarel.BusinessView.DomainModel.Websites
{
    using System;
    using nVision.Web.DomainCore;

    public class RawWebsiteActivitySuspended : IEntity<int>, IActivityApplication
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime StartOf { get; set; }
        public TimeSpan Length { get; set; }
        public string Host { get; set; }
        public string Title { get; set; }
        public string IconHash { get; set; }
        public Guid LinkedApplicationActivityId { get; set; }
        public bool Private { get; set; }
        public string Action { get; set; }
        public TimeSpan? OldLength { get; set; }
        public bool? OldPrivate { get; set; }
    }
}
