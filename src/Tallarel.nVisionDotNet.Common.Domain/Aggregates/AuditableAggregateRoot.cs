/*
 * Adds creation and update audit fields to aggregate roots; CreatedDate is required, while
 * UpdatedDate, CreatedBy and UpdatedBy may be null.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public abstract class AuditableAggregateRoot<TId> : AggregateRoot<TId>, IAuditableEntity<TId>
{
    public DateTime CreatedDate { get; set; }
    public int? CreatedBy { get; set; }

    public DateTime? UpdatedDate { get; set; }
    public int? UpdatedBy { get; set; }

    protected AuditableAggregateRoot() { }
    protected AuditableAggregateRoot(TId id) : base(id) { }
}
