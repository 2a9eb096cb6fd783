/*
 * Guid-keyed entity that gives a named category pattern an optional link to a category by id.
 */
namespace Tallarel.BusinessView.DomainModel.Pattern
{
    using System;
    using nVision.Web.DomainCore;

    public class CategoryPattern : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid? CategoryId { get; set; }
    }
}
