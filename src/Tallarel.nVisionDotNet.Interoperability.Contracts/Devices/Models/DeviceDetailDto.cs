/*
 * Flat detail view of one device, covering identity, department, operating system, board,
 * processor and attached hardware. Every member is required and init-only, so an object
 * initializer must assign all of them at construction.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class DeviceDetailDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required string FriendlyName { get; init; }
    public required string Dns { get; init; }
    public required string IpAddress { get; init; }
    public required string Icon { get; init; }
    public required string DepartmentName { get; init; }

    public required string OperatingSystemName { get; init; }
    public required string OperatingSystemVersion { get; init; }
    public required string OperatingSystemServicePack { get; init; }
    public required string OperatingSystemSerialNumber { get; init; }

    public required string ComputerModel { get; init; }
    public required string MotherboardManufacturer { get; init; }
    public required string MotherboardProduct { get; init; }

    public required string ProcessorName { get; init; }
    /// <summary>
    /// These processor numbers and MonitorCount are nullable. "required" only forces them to be
    /// assigned, so null remains a valid value.
    /// </summary>
    public required int? ProcessorRateMhz { get; init; }
    public required int? ProcessorInstance { get; init; }
    public required int? ProcessorCorePerInstance { get; init; }

    /// <summary>
    /// Adapter, sound, monitor, video and printer names are each held in one string, not in a
    /// collection.
    /// </summary>
    public required string NetworkAdapterNames { get; init; }
    public required string SoundDevicesNames { get; init; }

    public required string MonitorTypes { get; init; }
    public required int? MonitorCount { get; init; }

    public required string VideoControllerNames { get; init; }
    public required string LocalPrinterNames { get; init; }
}
