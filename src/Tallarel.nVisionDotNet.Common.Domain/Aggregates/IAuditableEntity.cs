namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

/// <summary>
/// An entity stamped on creation and on every update by the DbContext.
/// </summary>
public interface IAuditableEntity<out TId> : IEntity<TId>, ICreationAudited, IUpdateAudited
{
}
