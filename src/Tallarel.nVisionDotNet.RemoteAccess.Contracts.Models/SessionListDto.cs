/*
 * Wraps an agent's sessions with the agent's GUID and the id of its physical session.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public class SessionListDto
{
    public required ICollection<SessionDto> List { get; init; }
    public required long PhysicalSessionId { get; init; }
    public required string AgentGuid { get; init; }
}
