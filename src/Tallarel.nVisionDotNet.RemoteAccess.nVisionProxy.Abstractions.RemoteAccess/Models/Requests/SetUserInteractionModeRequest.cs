namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
/// <summary>
/// The numeric values are fixed explicitly, so they must stay stable if the mode crosses a wire or
/// is stored.
/// </summary>
public enum UserInteractionMode
{
    /// <summary>
    /// The user can see the screen and interact with inputs as normal. The access agent is delivering a full RAC experience.
    /// </summary>
    Full = 0,

    /// <summary>
    /// The user can see their screen and watch the operator. Their input is blocked until the work is done. There will be a message displayed that says the remote user will be back. The user can interrupt the operator by moving their mouse or prevent further access by closing the message box. Manual Disconnect will belegal again.
    /// </summary>
    BlockUserInput = 1,

    /// <summary>
    /// The user input and screen are blocked. The screen will be covered by black screen with a message similar to the message with blocked input. Nobody will except the operator can interact with the device input.
    /// </summary>
    BlockUserInputAndCoverScreens = 2,
}

/// <summary>
/// Changes how much the local user can see and do during an already running remote-control session.
/// </summary>
public class SetUserInteractionModeRequest : ActiveVNCSessionRequest
{
    public required UserInteractionMode UserInteractionMode { get; init; }
}
