/*
 * Performance snapshot for one device: memory in megabytes, the CPU name, a usage percent, raw CPU
 * time totals, the agent state, and storage volumes, each with its own sizes and status.
 * CpuPerformance has the same TotalTime and UsedTime fields as the request's
 * PreviousCpuPerformance, so its values can fill that object in a later request.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class BasicPerformanceResponse
    {
        public required int MemoryAvailableMb { get; init; }
        public required int MemoryTotalMb { get; init; }
        public required string CpuName { get; init; }
        public required CpuPerformance CpuPerformance { get; init; }
        public required int CpuUsagePercent { get; init; }
        public required AgentState AgentState { get; init; }
        public required IReadOnlyCollection<StorageVolume> StorageVolumes { get; init; }
    }

    public class CpuPerformance
    {
        public required long TotalTime { get; init; }
        public required long UsedTime { get; init; }
    }

    public class StorageVolume
    {
        public required string Label { get; init; }
        public required int TotalMb { get; init; }
        public required int AvailableMb { get; init; }
        public required SmartStatus SmartStatus { get; init; }
    }
}
