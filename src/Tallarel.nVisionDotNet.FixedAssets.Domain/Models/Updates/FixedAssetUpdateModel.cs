/*
 * Input values for FixedAsset.Create and Update. As a struct, a default instance has Name null
 * despite its non-nullable type, and TypeId and StatusId 0.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;

public struct FixedAssetUpdateModel
{
    public string Name { get; init; }
    public int TypeId { get; init; }
    public int StatusId { get; init; }
    public int? ResponsibleUserId { get; init; }
    public int? OwnerHostId { get; init; }
    public int? OwnerDepartmentId { get; init; }
    public string? SerialNumber { get; init; }
    public string? InventoryNumber { get; init; }
}
