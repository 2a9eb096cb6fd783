using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetSessions;

/// <summary>
/// Represents a query to retrieve available sessions.
/// </summary>
/// <remarks>The query is used to apply filtering options when obtaining a list of active sessions.</remarks>
public record GetSessionsQuery : IQuery<SessionListDto>
{
    /// <summary>
    /// Get/init the device ID.
    /// </summary>
    /// <remarks>Support: 0 for console session, -1 for RDP session, any other for nVISION device ID</remarks>
    public required int DeviceId { get; init; }

    /// <summary>
    /// Set or initialize whether the cache should be disabled for the current instance.
    /// </summary>
    /// <remarks>When the options are true then internal service cache of connected devices will be updated.</remarks>
    public bool DisableCache { get; init; }
}
