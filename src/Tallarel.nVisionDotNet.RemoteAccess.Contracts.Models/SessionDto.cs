/*
 * Describes one session on an agent: its id, user SID, state, WTS state, physical flag, connected
 * operators as a read-only collection, and user info with an issue flag.
 */
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public class SessionDto
{
    public required long               SessionId   { get; init; }
    public required string             SessionUserSid  { get; init; }
    public required SessionState       SessionState    { get; init; }
    public required SessionWtsState    SessionWtsState { get; init; }
    public required bool               IsPhysicalSession { get; init; }

    // -- Operators connected to this session --
    public required IReadOnlyCollection<OperatorUserInfoDto> ConnectedOperators { get; init; }

    public required UserInfoWithIssueDto UserInfo {  get; init; }
}
