/*
 * Describes a request to change the user interaction mode of one session, naming the session by
 * key and giving the new mode.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.SetUserInteractionMode;

public record SetUserInteractionModeCommand : IProxyCommand<SetUserInteractionModeResultDto>
{
    public required string VncSessionKey { get; init; }
    public required UserInteractionMode Value { get; init; }
}
