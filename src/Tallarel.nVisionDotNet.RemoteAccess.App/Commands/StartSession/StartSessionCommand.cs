using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartSession;

/// <summary>
/// Represents a command to start a session for a specific device.
/// </summary>
/// <remarks>Use this command to initiate a session on a device by specifying its unique identifier. Commands of
/// this type are typically processed by a command handler responsible for managing device sessions.</remarks>
public record StartSessionCommand : IProxyCommand<StartSessionResultDto>
{
    /// <summary>
    /// Get/init the device ID.
    /// </summary>
    /// <remarks>Support: 0 for console session, -1 for RDP session, any other for nVISION device ID</remarks>
    public required int DeviceId { get; init; }

    /// <summary>
    /// Session identifier which the session should be started for.
    /// The value is num_id from the `sessions` table.
    /// </summary>
    /// <remarks>This value is used to identify the session to be started.</remarks>
    public required long SessionId { get; init; }

    /// <summary>
    /// Session user SID (security identifier). It's mandatory for RDP session.
    /// </summary>
    /// <remarks>It's used to identify the user in the remote session. It is required for RDP sessions.</remarks>
    public required string? SessionUserSid { get; init; }
}
