/*
 * Fixed-asset aggregate that records its own changes as domain events. Create fills every field
 * from an update model and raises a created event. Update compares the model field by field,
 * writes only the differences and raises one updated event listing them. If the asset is
 * soft-deleted, Update instead overwrites everything and raises a created event. Delete only sets
 * the flag, so a later Update brings the asset back.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Events;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

public class FixedAsset(int id)
    : AggregateRoot<int>(id), IVersionedEntity
{
    /// <summary>
    /// Starts with id 0; it is private, so outside code gets new instances only through Create.
    /// </summary>
    private FixedAsset() : this(0)
    {
    }

    /// <summary>
    /// Starts empty and cannot be changed through this class.
    /// </summary>
    public IReadOnlyCollection<TicketAsset> TicketAssets { get; private set; } = [];
    public string Name { get; private set; } = default!;
    public int TypeId { get; private set; }
    public int StatusId { get; private set; }
    public int? ResponsibleUserId { get; private set; }
    public int? OwnerHostId { get; private set; }
    public int? OwnerDepartmentId { get; private set; }
    public string? SerialNumber { get; private set; }
    public string? InventoryNumber { get; private set; }
    /// <summary>
    /// Soft-delete flag: field values stay in place while it is set, and Update clears it.
    /// </summary>
    public bool Deleted { get; private set; }
    /// <summary>
    /// Nothing in this class changes Version.
    /// </summary>
    public uint Version { get; private set; }

    /// <summary>
    /// Related objects for the id fields above; this class assigns only the ids, never these.
    /// </summary>
    public User? ResponsibleUser { get; private set; }
    public Device? OwnerHost { get; private set; }
    public Department? OwnerDepartment { get; private set; }
    public FixedAssetStatus Status { get; private set; } = default!;
    public FixedAssetType Type { get; private set; } = default!;

    public static FixedAsset Create(
        int id,
        FixedAssetUpdateModel updateModel)
    {
        var fixedAsset = new FixedAsset(id)
        {
            Name = updateModel.Name,
            TypeId = updateModel.TypeId,
            StatusId = updateModel.StatusId,
            ResponsibleUserId = updateModel.ResponsibleUserId,
            OwnerHostId = updateModel.OwnerHostId,
            OwnerDepartmentId = updateModel.OwnerDepartmentId,
            SerialNumber = updateModel.SerialNumber,
            InventoryNumber = updateModel.InventoryNumber,
            Deleted = false,
        };

        // The event is raised after all fields are set, on the new instance's own event list.
        fixedAsset.PublishEvent(new FixedAssetCreatedEvent(id));

        return fixedAsset;
    }

    public void Update(
        FixedAssetUpdateModel updateModel)
    {
        // Restoring skips the diff: every field is overwritten and a created event is raised
        // instead of an updated one, so handlers treat the asset as new.
        if (Deleted)
        {
            Deleted = false;

            Name = updateModel.Name;
            TypeId = updateModel.TypeId;
            StatusId = updateModel.StatusId;
            ResponsibleUserId = updateModel.ResponsibleUserId;
            OwnerHostId = updateModel.OwnerHostId;
            OwnerDepartmentId = updateModel.OwnerDepartmentId;
            SerialNumber = updateModel.SerialNumber;
            InventoryNumber = updateModel.InventoryNumber;

            PublishEvent(new FixedAssetCreatedEvent(Id));
            return;
        }

        // Each of these stays null unless its field differs, which marks which fields the event
        // reports.
        PropertyUpdated<string>? name = null;
        PropertyUpdated<int>? typeId = null;
        PropertyUpdated<int>? statusId = null;
        PropertyUpdated<int?>? responsibleUserId = null;
        PropertyUpdated<int?>? ownerHostId = null;
        PropertyUpdated<int?>? ownerDepartmentId = null;
        PropertyUpdated<string?>? serialNumber = null;
        PropertyUpdated<string?>? inventoryNumber = null;

        var publishPropertiesUpdated = false;

        // String != compares ordinally, so a case-only change such as "Laptop" to "laptop" counts
        // as an update.
        if (updateModel.Name != Name)
        {
            name = new PropertyUpdated<string>(
                Name,
                updateModel.Name);

            Name = updateModel.Name;
            publishPropertiesUpdated = true;
        }

        if (updateModel.TypeId != TypeId)
        {
            typeId = new PropertyUpdated<int>(
                TypeId,
                updateModel.TypeId);

            TypeId = updateModel.TypeId;
            publishPropertiesUpdated = true;
        }

        if (updateModel.StatusId != StatusId)
        {
            statusId = new PropertyUpdated<int>(
                StatusId,
                updateModel.StatusId);

            StatusId = updateModel.StatusId;
            publishPropertiesUpdated = true;
        }

        // Nullable comparison: null against 5 differs, but null against null does not, so clearing
        // an already empty owner raises nothing.
        if (updateModel.ResponsibleUserId != ResponsibleUserId)
        {
            responsibleUserId = new PropertyUpdated<int?>(
                ResponsibleUserId,
                updateModel.ResponsibleUserId);

            ResponsibleUserId = updateModel.ResponsibleUserId;
            publishPropertiesUpdated = true;
        }

        if (updateModel.OwnerHostId != OwnerHostId)
        {
            ownerHostId = new PropertyUpdated<int?>(
                OwnerHostId,
                updateModel.OwnerHostId);

            OwnerHostId = updateModel.OwnerHostId;
            publishPropertiesUpdated = true;
        }

        if (updateModel.OwnerDepartmentId != OwnerDepartmentId)
        {
            ownerDepartmentId = new PropertyUpdated<int?>(
                OwnerDepartmentId,
                updateModel.OwnerDepartmentId);

            OwnerDepartmentId = updateModel.OwnerDepartmentId;
            publishPropertiesUpdated = true;
        }

        if (updateModel.SerialNumber != SerialNumber)
        {
            serialNumber = new PropertyUpdated<string?>(
                SerialNumber,
                updateModel.SerialNumber);

            SerialNumber = updateModel.SerialNumber;
            publishPropertiesUpdated = true;
        }

        if (updateModel.InventoryNumber != InventoryNumber)
        {
            inventoryNumber = new PropertyUpdated<string?>(
                InventoryNumber,
                updateModel.InventoryNumber);

            InventoryNumber = updateModel.InventoryNumber;
            publishPropertiesUpdated = true;
        }

        // Nothing is raised when no field changed. Example: StatusId 2 becomes 3 with all else
        // equal, giving one event whose StatusId is (2, 3) and whose other properties are null.
        if (publishPropertiesUpdated)
            PublishEvent(new FixedAssetUpdatedEvent(Id)
            {
                Name = name,
                TypeId = typeId,
                StatusId = statusId,
                ResponsibleUserId = responsibleUserId,
                OwnerHostId = ownerHostId,
                OwnerDepartmentId = ownerDepartmentId,
                SerialNumber = serialNumber,
                InventoryNumber = inventoryNumber,
            });
    }
    
    /// <summary>
    /// Calling this again on a deleted asset returns early and raises no second event.
    /// </summary>
    public void Delete()
    {
        if (Deleted)
            return;

        Deleted = true;

        PublishEvent(new FixedAssetDeletedEvent(Id));
    }
}
