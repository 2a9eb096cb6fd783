using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

/// <summary>
/// Every required member must be set even when Result is not OK, so failure replies still fill in
/// password, path and operators.
/// </summary>
public class StartSessionResultDto : VNCSessionResultDto
{
    /// <summary>
    /// The new session's ID
    /// </summary>
    public required long SessionId { get; init; }

    /// <summary>
    /// The requested result
    /// </summary>
    public required StartSessionResult Result { get; init; }

    // -- VNC cred --

    /// <summary>
    /// VNC password
    /// </summary>
    public required string VncPassword { get; init; }

    /// <summary>
    /// Transport type
    /// </summary>
    public required TransportType TransportType { get; init; }

    /// <summary>
    /// RFB Path for CloudRelayP2P
    /// </summary>
    public required string RfbPath { get; init; }

    /// <summary>
    /// May or may not be provided regardless of the result.
    /// </summary>
    public string? ErrorMessage { get; init; }

    /// <summary>
    /// Operators already connected, as seen when this start was answered.
    /// </summary>
    public required IReadOnlyCollection<OperatorUserInfoDto> ConnectedOperators { get; init; }

    /// <summary>
    /// Active only makes sense when Available is true.
    /// </summary>
    public required bool IsScreensCoveringAvailable { get; init; }
    public required bool IsScreensCoveringActive { get; init; }

    /// <summary>
    /// Represents the admin rights the user has for the requested process
    /// </summary>
    public ProcessAdminRights ProcessAdminRights { get; init; }
}

public enum ProcessAdminRights
{
    None,
    Available,
    Granted
}
