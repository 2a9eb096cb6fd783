using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartQuickHelpSession;

/// <summary>
/// Starts a quick-help session identified only by its token. The result type is the same one used
/// for normal session starts.
/// </summary>
public record StartQuickHelpSessionCommand : IProxyCommand<StartSessionResultDto>
{
    /// <summary>
    /// Get/init the token of the quick help session.
    /// </summary>
    /// <remarks>The token threading from user-defined link to enroll agents to the dashboard in the case of QuickHelp session.</remarks>
    public required string QuickHelpToken { get; init; }
}
