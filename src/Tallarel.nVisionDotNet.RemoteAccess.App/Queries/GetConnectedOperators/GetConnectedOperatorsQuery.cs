/*
 * Defines a query that asks for the operators connected to a VNC session, identified by its key.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetConnectedOperators;

public record GetConnectedOperatorsQuery : IQuery<IReadOnlyCollection<OperatorUserInfoDto>>
{
    /// <summary>
    /// Session identifier.
    /// </summary>
    public required string VNCSessionKey { get; init; }
}
