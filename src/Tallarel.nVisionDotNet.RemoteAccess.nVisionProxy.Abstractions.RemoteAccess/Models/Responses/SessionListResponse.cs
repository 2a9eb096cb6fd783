/*
 * Result of GetSessionsAsync: the device's sessions, a PhysicalSessionId and an agent identifier
 * string.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

public class SessionListResponse
{
    public required IReadOnlyCollection<Session> List { get; init; }
    public required long PhysicalSessionId { get; init; }
    public required string AgentGuid { get; init; }
}
