/*
 * Exposes a flag telling whether an entity is marked soft-deleted.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public interface ISoftDelete
{
    bool SoftDeleted { get; }
}
