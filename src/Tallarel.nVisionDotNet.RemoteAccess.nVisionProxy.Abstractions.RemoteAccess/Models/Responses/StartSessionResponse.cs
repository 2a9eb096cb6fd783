using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

/// <summary>
/// TryAgain is 0, so an unset or default value reads as a retryable failure rather than success.
/// </summary>
public enum StartSessionResult
{
    /// <summary>
    /// Try Again. The sidebook could be out of sync. Refresh and try again. invalid local key file could case this problem
    /// </summary>
    TryAgain = 0,

    /// <summary>
    /// Success. The RAC SIDE is AccessGranted.
    /// </summary>
    OK,

    /// <summary>
    /// Access denied. The User has declined the request.
    /// </summary>
    UserDeniedAccess ,

    /// <summary>
    /// No Response. The User did not respond to the request. It has timed out.
    /// </summary>
    UserNoResponse,

    /// <summary>
    /// AccessKeyType is quickhelp and the key is incorrect.
    /// </summary>
    InvalidQuickHelpToken,

    /// <summary>
    /// AccessKeyType is quickhelp but too many quickhelp sessions are opened on the administrator's end. Good to modify the configuration of the administrator by access policies.
    /// </summary>
    AdminOverQuickHelpSessionLimit,

    /// <summary>
    /// This session is not available because screen are covered by the message (usually used with black screen covering feature)
    /// </summary>
    ScreensCovered,
    /// <summary>
    /// InvalidSessionKey has no summary; by position it follows ScreensCovered, so its value
    /// depends on that order.
    /// </summary>
    InvalidSessionKey
}

/// <summary>
/// TCP is 0 and the relay kinds count up after it, so a default value means TCP.
/// </summary>
public enum TransportType
{
    TCP = 0,
    CloudRelayP2P,
    CloudRelay
}

/// <summary>
/// Not marked required, unlike the other response fields, so it stays None when the sender leaves
/// it out.
/// </summary>
public enum ProcessAdminRights
{
    None = 0,
    Available,
    Granted
}


/// <summary>
/// Shared by normal, quick-help and reconnect starts; the key, password and RFB path are meant for
/// use when Result is OK.
/// </summary>
[DebuggerDisplay("SessionId = {SessionId}, Result = {Result,nq}, TransportType = {TransportType,nq}")]
public class StartSessionResponse
{
    public required long SessionId { get; init; }

    public required StartSessionResult Result { get; init; }

    public required string VNCSessionKey { get; init; }

    public required string VNCPassword { get; init; }

    public required TransportType TransportType { get; init; }

    public required string RFBPath { get; init; }

    public required string ErrorMessage { get; init; }
    public required IReadOnlyCollection<OperatorUserInfo> ConnectedOperators { get; init; }

    /// <summary>
    /// Is used for <see cref="Models.Requests.UserInteractionMode.Full"/> mode, which is servered by <c>AskForPermission</c> state
    /// </summary>
    public required bool IsScreensCoveringAvailable { get; init; }
    /// <summary>
    /// IsScreensCoveringAvailable says covering can be used, while this flag says covering is
    /// switched on now.
    /// </summary>
    public required bool IsScreensCoveringActive { get; init; }
    public ProcessAdminRights ProcessAdminRights { get; init; }
}
