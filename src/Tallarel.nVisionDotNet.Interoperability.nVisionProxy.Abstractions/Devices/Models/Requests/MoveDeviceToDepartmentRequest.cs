/*
 * Request to move one device into a department; both the device id and the department id are
 * required.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class MoveDeviceToDepartmentRequest : RequestBase
    {
        public required int DeviceId { get; init; }
        public required int DepartmentId { get; init; }
    }
}
