namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

/// <summary>
/// Covariant in TId, so IEntity&lt;string&gt; can be used where IEntity&lt;object&gt; is expected.
/// </summary>
public interface IEntity<out TId> : IEntity
{
    TId Id { get; }
}

/// <summary>
/// Marks a class as an entity, whatever its key type.
/// </summary>
public interface IEntity
{
}
