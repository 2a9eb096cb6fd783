/*
 * Read-only shape of one fixed asset as received from the remote side: only Id must be set at
 * creation, the text fields may be null, the user, host and department ids are nullable, and
 * TypeId and StatusId default to 0.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

public class RemoteFixedAsset
{
    public required int Id { get; init; }
    public string? Name { get; init; }
    public int TypeId { get; init; }
    public int StatusId { get; init; }
    public int? ResponsibleUserId { get; init; }
    public int? OwnerHostId { get; init; }
    public int? OwnerDepartmentId { get; init; }
    public string? SerialNumber { get; init; }
    public string? InventoryNumber { get; init; }
   }
