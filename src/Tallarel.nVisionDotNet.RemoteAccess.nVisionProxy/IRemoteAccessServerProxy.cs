/*
 * Declares the remote-access operations reached over JSON-RPC: listing sessions, starting normal
 * or quick-help sessions, reconnecting, changing the user interaction mode and listing connected
 * operators. RemoteAccessJsonRpcConnector gets an implementation of this interface from its base
 * class and forwards each of its Async methods to the matching member.
 */
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy;

public interface IRemoteAccessServerProxy : IDisposable
{
    Task<SessionListResponse> GetSessions(GetSessionsRequest request, CancellationToken cancellationToken = default);
    Task<StartSessionResponse> StartSession(StartSessionRequest request, CancellationToken cancellationToken = default);
    Task<StartSessionResponse> StartQuickHelpSession(StartQuickHelpSessionRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Reconnecting returns the same StartSessionResponse type as starting a session.
    /// </summary>
    Task<StartSessionResponse> ReconnectSession(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default);
    Task<SetUserInteractionModeResponse> SetUserInteractionMode(SetUserInteractionModeRequest request, CancellationToken cancellationToken = default);
    Task<IReadOnlyCollection<OperatorUserInfo>> GetConnectedOperators(ActiveVNCSessionRequest request, CancellationToken cancellationToken = default);
}
