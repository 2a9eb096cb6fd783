/*
 * Describes a change to an existing fixed asset. Each property holds the old and new value of a
 * field that changed, and stays null for a field that did not, so handlers can tell which fields
 * moved.
 */
using Tallarel.nVisionDotNet.Common.Domain.Updates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Events;

public class FixedAssetUpdatedEvent : FixedAssetDomainEvent
{
    protected FixedAssetUpdatedEvent()
    {
    }

    public FixedAssetUpdatedEvent(int fixedAssetId) : base(fixedAssetId)
    {
    }

    public PropertyUpdated<string>? Name { get; init; }
    public PropertyUpdated<int>? TypeId { get; init; }
    public PropertyUpdated<int>? StatusId { get; init; }
    /// <summary>
    /// A non-null wrapper can still carry null as its old or new value, for example (5, null) when
    /// the responsible user is cleared.
    /// </summary>
    public PropertyUpdated<int?>? ResponsibleUserId { get; init; }
    public PropertyUpdated<int?>? OwnerHostId { get; init; }
    public PropertyUpdated<int?>? OwnerDepartmentId { get; init; }
    public PropertyUpdated<string?>? SerialNumber { get; init; }
    public PropertyUpdated<string?>? InventoryNumber { get; init; }
}
