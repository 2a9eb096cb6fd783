/*
 * Describes one operator attached to a session; lists of it appear in Session,
 * StartSessionResponse and GetConnectedOperatorsAsync results.
 */
using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;
[DebuggerDisplay("Id = {Id}, FullName = {FullName,nq}, LoginName = {LoginName,nq}")]
public class OperatorUserInfo
{
    public required int Id { get; init; }

    public required string FullName { get; init; }

    public required string LoginName { get; init; }
}
