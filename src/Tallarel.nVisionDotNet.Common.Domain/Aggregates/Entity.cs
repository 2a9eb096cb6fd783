/*
 * Base entity carrying an identifier of type TId with a protected setter.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public abstract class Entity<TId> : IEntity<TId>
{
    public TId Id { get; protected set; } = default!;

    protected Entity() { }

    protected Entity(TId id)
    {
        Id = id;
    }
}
