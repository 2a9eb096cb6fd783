/*
 * Exposes an entity's version as an unsigned number, so it cannot be negative.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates
{
    public interface IVersionedEntity
    {
        uint Version { get; }
    }
}
