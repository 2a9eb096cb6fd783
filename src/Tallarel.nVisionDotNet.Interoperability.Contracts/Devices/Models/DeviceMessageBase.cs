/*
 * Abstract base that gives derived device messages a required session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public abstract class DeviceMessageBase
{
    public required string SessionToken { get; init; }
}
