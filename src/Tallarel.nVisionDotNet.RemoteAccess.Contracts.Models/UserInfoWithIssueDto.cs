/*
 * Holds a user's id, full name and login name, plus a required IsIssue flag.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public class UserInfoWithIssueDto
{
    public required int Id { get; init; }
    public required string FullName { get; init; }
    public required string LoginName { get; init; }
    public required bool IsIssue { get; init; }
}
