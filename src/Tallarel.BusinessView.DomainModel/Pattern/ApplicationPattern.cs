/*
 * Guid-keyed entity that describes applications by original file name, product name and company.
 * It carries a default productivity level and an optional link to a category pattern, held as a
 * nullable id plus a virtual navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.Pattern
{
    using System;
    using DomainModel.Applications;
    using nVision.Web.DomainCore;

    public class ApplicationPattern : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public string OriginalFileName { get; set; }
        public string ProductName { get; set; }
        public string Company { get; set; }
        public Guid? CategoryPatternId { get; set; }
        public virtual CategoryPattern CategoryPattern { get; set; }
        public ProductivityLevel DefaultProductivityLevel { get; set; }
    }
}
