namespace Tallarel.nVisionDotNet.Reporting.Contracts.Users;

public sealed class UserDto
{
    public required int Id { get; init; }
    public required string UserName { get; init; }
    public required string FullName { get; init; }
    public required string Email { get; init; }
    public required bool Deleted { get; init; }
}
