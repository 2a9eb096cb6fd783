/*
 * SMART status. Unknown is first, so default(SmartStatus) is Unknown.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

public enum SmartStatus
{
    Unknown,
    Ok,
    Warning
}
