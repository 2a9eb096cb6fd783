/*
 * Guid-keyed entity that describes a website by host, with a default productivity level and an
 * optional category pattern link held as an id plus a navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.Pattern
{
    using System;
    using nVision.Web.DomainCore;

    public class WebsitePattern : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public string Host { get; set; }
        public Guid? CategoryPatternId { get; set; }
        public virtual CategoryPattern CategoryPattern { get; set; }
        public ProductivityLevel DefaultProductivityLevel { get; set; }
    }
}
