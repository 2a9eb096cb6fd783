/*
 * Request for every device; only the session token is carried.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class GetAllDevicesRequest : RequestBase;
}
