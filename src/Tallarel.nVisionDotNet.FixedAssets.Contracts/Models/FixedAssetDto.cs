/*
 * Describes one fixed asset with its serial and inventory numbers, type, status and ticket count,
 * plus an optional responsible user, owner device and owner department.
 */
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class FixedAssetDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required string SerialNumber { get; init; }

    public required string InventoryNumber { get; init; }

    public required FixedAssetTypeDto Type { get; init; }

    public required FixedAssetStatusDto Status { get; init; }

    public required int TicketCount { get; set; }

    /// <summary>
    /// Each of the three id properties is init-only and left out of JSON, while its object
    /// counterpart below is settable and serialized. The object can therefore be assigned after
    /// construction, and only the object reaches the JSON output.
    /// </summary>
    [JsonIgnore]
    public int? ResponsibleUserId { get; init; }

    /// <summary>
    /// Required yet nullable: an object initializer must name this property, though the value it
    /// supplies may be null.
    /// </summary>
    public required UserDto? ResponsibleUser { get; set; }

    [JsonIgnore]
    public int? OwnerDeviceId { get; init; }

    public required DeviceDto? OwnerDevice { get; set; }

    [JsonIgnore]
    public int? OwnerDepartmentId { get; init; }

    public required DepartmentDto? OwnerDepartment { get; set; }
}
