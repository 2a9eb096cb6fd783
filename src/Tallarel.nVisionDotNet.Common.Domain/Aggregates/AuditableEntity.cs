/*
 * Adds the same four audit fields to plain entities, and the id constructor passes the id through
 * to Entity.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public abstract class AuditableEntity<TId> : Entity<TId>, IAuditableEntity<TId>
{
    public DateTime CreatedDate { get; set; }
    public int? CreatedBy { get; set; }

    public DateTime? UpdatedDate { get; set; }
    public int? UpdatedBy { get; set; }

    protected AuditableEntity() { }
    protected AuditableEntity(TId id) : base(id) { }
}
