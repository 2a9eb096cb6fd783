/*
 * Base type for fixed-asset events: the id constructor passes the asset id and the name
 * "FixedAsset" to the base DomainEvent.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Events;

public abstract class FixedAssetDomainEvent : DomainEvent<int>
{
    protected FixedAssetDomainEvent()
    {
    }

    protected FixedAssetDomainEvent(int entityId) : base(
        entityId: entityId,
        entityName: nameof(FixedAsset))
    {
    }
}
