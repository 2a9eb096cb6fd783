/*
 * Detailed inventory of one device, held mostly as strings. Every member is required, yet the five
 * int? members may still be set to null, so readers must handle null for processor speed,
 * processor instances, cores per instance and monitor count.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class DeviceDetails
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
        public required int? ProcessorRateMhz { get; init; }
        public required int? ProcessorInstance { get; init; }
        public required int? ProcessorCorePerInstance { get; init; }
        /// <summary>
        /// This and the other name fields below hold one string each, not a collection; this type
        /// defines no separator between names.
        /// </summary>
        public required string NetworkAdapterNames { get; init; }
        public required string SoundDevicesNames { get; init; }
        public required string MonitorTypes { get; init; }
        public required int? MonitorCount { get; init; }
        public required string VideoControllerNames { get; init; }
        public required string LocalPrinterNames { get; init; }
    }
}
