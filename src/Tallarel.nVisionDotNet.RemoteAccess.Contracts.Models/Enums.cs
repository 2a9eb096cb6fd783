/*
 * Enumerations shared by the remote access contracts; each starts at zero and its later members
 * count up in order.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public enum StartSessionResult
{
    /// <summary>
    /// This is the default value, so an unset result reads as TryAgain, not OK.
    /// </summary>
    TryAgain = 0,
    OK,
    UserDeniedAccess,
    UserNoResponse,
    InvalidQuickHelpToken,
    AdminOverQuickHelpSessionLimit,
    ScreensCovered,
    InvalidSessionKey
}

public enum TransportType
{
    TCP = 0,
    CloudRelayP2P,
    CloudRelay
}

public enum SessionState
{
    /// <summary>
    /// This is the default value, so an unset state reads as disabled.
    /// </summary>
    RemoteAccessDisabled = 0,
    RequesterHasNoPermission,
    SessionNotAvailable,
    AskForPermission,
    AccessAllowed,
    OverSessionAgentLimit,
    ScreensCovered
}

public enum SessionWtsState
{
    WtsActive = 0,
    WtsConnected,
    WtsConnectQuery,
    WtsShadow,
    WtsDisconnected,
    WtsIdle,
    WtsListen,
    WtsReset,
    WtsDown,
    WtsInit
}

public enum UserInteractionMode
{
    Full = 0,
    BlockUserInput,
    BlockUserInputAndCoverScreens
}
