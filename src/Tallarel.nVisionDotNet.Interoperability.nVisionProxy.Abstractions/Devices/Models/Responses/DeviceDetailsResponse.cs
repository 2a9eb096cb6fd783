/*
 * Wraps one required device details object.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class DeviceDetailsResponse
    {
        public required DeviceDetails Details { get; init; }
    }
}
