namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

/// <summary>
/// Base for messages from the agent; derived types cannot be built without token and device ID.
/// </summary>
public abstract class RemoteAccessMessageBase
{
    /// <summary>
    /// The session token from the agent
    /// </summary>
    public required string SessionToken { get; init; }

    /// <summary>
    /// The device ID from the agent
    /// </summary>
    public required int DeviceId { get; init; }
}
