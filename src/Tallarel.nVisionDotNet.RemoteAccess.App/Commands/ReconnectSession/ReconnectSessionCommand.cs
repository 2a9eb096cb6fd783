/*
 * Describes a request to reconnect to an existing session by its session key, yielding a
 * start-session result.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.ReconnectSession;

public class ReconnectSessionCommand : IProxyCommand<StartSessionResultDto>
{
    public required string VncSessionKey { get; init; }
}
