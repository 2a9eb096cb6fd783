/*
 * Identifies an operator by numeric id, full name and login name.
 */
namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

public class OperatorUserInfoDto
{
    public required int Id { get; init; }
    public required string FullName { get; init; }
    public required string LoginName { get; init; }
}
