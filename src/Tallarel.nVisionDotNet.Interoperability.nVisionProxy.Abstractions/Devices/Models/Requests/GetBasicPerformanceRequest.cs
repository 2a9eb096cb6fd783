/*
 * Performance request for one device that must include earlier CPU time totals; those totals have
 * the same two fields as the response's CpuPerformance.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class GetBasicPerformanceRequest : RequestBase
    {
        public required int DeviceId { get; init; }
        public required PreviousCpuPerformance PreviousCpuPerformance { get; init; }
    }

    public class PreviousCpuPerformance
    {
        public required long TotalTime { get; init; }
        public required long UsedTime { get; init; }
    }
}
