/*
 * Abstract Guid-keyed base for a requester's suggested productivity level, with a comment and
 * creation time. The status, processing user, optional processing time and comment record how the
 * suggestion was handled.
 */
namespace Tallarel.BusinessView.DomainModel.ProductivitySuggestions
{
    using System;
    using nVision.Web.DomainCore;
    using DomainModel.Users;

    public abstract class ProductivitySuggestion : IEntity<Guid>
    {
        public Guid Id { get; set; }
        public virtual User Requester { get; set; }
        public ProductivityLevel SuggestedProductivity { get; set; }
        public string Comment { get; set; }
        public DateTime CreationDateTime { get; set; }
        public ProductivitySuggestionStatus Status { get; set; }
        public virtual User ProcessingUser { get; set; }
        public DateTime? ProcessingDateTime { get; set; }
        public string ProcessingUserComment { get; set; }
    }
}
