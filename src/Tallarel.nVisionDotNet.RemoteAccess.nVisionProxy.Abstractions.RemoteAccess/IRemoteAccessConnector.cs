/*
 * Declares the async operations of a remote-access backend: listing a device's sessions, starting
 * one by device and session or by quick-help token, reconnecting, setting user interaction mode
 * and listing connected operators. Every request carries a SessionToken from RequestBase. Later
 * calls take a VNCSessionKey, the same field StartSessionResponse returns.
 */
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;

public interface IRemoteAccessConnector
{
    Task<SessionListResponse> GetSessionsAsync(GetSessionsRequest request, CancellationToken cancellationToken = default);
    Task<StartSessionResponse> StartSessionAsync(StartSessionRequest request, CancellationToken cancellationToken = default);
    Task<StartSessionResponse> StartQuickHelpSessionAsync(StartQuickHelpSessionRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Reconnecting returns the same StartSessionResponse shape as the start calls, so its Result
    /// values apply here too.
    /// </summary>
    Task<StartSessionResponse> ReconnectSessionAsync(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default);
    Task<SetUserInteractionModeResponse> SetUserInteractionModeAsync(SetUserInteractionModeRequest request, CancellationToken cancellationToken = default);
    Task<IReadOnlyCollection<OperatorUserInfo>> GetConnectedOperatorsAsync(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default);

}
