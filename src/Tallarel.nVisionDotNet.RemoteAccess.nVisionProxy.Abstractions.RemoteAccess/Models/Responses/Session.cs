using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

/// <summary>
/// One user session on the managed computer, with its remote-access state, its WTS state and the
/// operators already attached.
/// </summary>
[DebuggerDisplay("SessionId = {SessionId}, SessionState = {SessionState,nq}")]
public class Session
{
    public required long SessionId { get; init; }
    public required string SessionUserSid { get; init; }
    public required SessionState SessionState { get; init; }
    /// <summary>
    /// SessionState says whether remote access is possible; SessionWTSState reports the
    /// terminal-services connection state separately.
    /// </summary>
    public required SessionWtsState SessionWTSState { get; init; }
    public required bool IsPhysicalSession { get; init; }

    public required IReadOnlyCollection<OperatorUserInfo> ConnectedOperators { get; init; }

    public required UserInfoWithIssue UserInfo { get; init; }
}

/// <summary>
/// Only the first member has an explicit value, so the others count up from 0 in declaration order;
/// reordering members changes their numbers.
/// </summary>
public enum SessionState
{
    /// <summary>
    /// User switched off the remote access, no permission dialog, no VNC server has been started
    /// </summary>
    RemoteAccessDisabled = 0,

    /// <summary>
    /// User does not have a valid access permission rights
    /// </summary>
    RequesterHasNoPermission,

    /// <summary>
    /// VNC Server failed to start or Launcher agent failed to start / UAC permission is required / Software started with no primary session / Session WTS state is invalid
    /// </summary>
    SessionNotAvailable,

    /// <summary>
    /// RAC permission dialog is being displayed
    /// </summary>
    AskForPermission,

    /// <summary>
    /// Access is granted, session has been started and VNC point to point session is possible
    /// </summary>
    AccessAllowed,

    /// <summary>
    /// There are to many VNC sessions running at the moment
    /// </summary>
    OverSessionAgentLimit,

    /// <summary>
    /// This session is not available because screen are covered by the message (usually used with black screen covering feature)
    /// </summary>
    ScreensCovered
}

/// <summary>
/// Members count up from WTSActive at 0, so their order fixes their numeric values.
/// </summary>
public enum SessionWtsState
{
    WTSActive = 0,
    WTSConnected,
    WTSConnectQuery,
    WTSShadow,
    WTSDisconnected,
    WTSIdle,
    WTSListen,
    WTSReset,
    WTSDown,
    WTSInit
}
