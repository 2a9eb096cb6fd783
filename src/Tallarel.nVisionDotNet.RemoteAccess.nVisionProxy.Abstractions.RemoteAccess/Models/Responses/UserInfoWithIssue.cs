using System.Diagnostics;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

/// <summary>
/// Describes the local user of a session; IsIssue flags a problem with that user's information.
/// </summary>
[DebuggerDisplay("Id = {Id,nq}, FullName = {FullName,nq}, LoginName = {LoginName,nq}, IsIssue = {IsIssue}")]
public class UserInfoWithIssue
{
    /// <summary>
    /// Most of the time 0 and this field has to be ignored, everything else is for future planning
    /// </summary>
    public required int Id { get; init; }

    /// <summary>
    /// User's WTS prefixed name
    /// </summary>
    public required string FullName { get; init; }

    /// <summary>
    /// LoginName is kept apart from FullName, which carries the WTS prefix.
    /// </summary>
    public required string LoginName { get; init; }

    public required bool IsIssue { get; init; }
}
