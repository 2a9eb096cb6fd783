/*
 * User record of id, name and a deleted flag, all of which must be set at creation.
 */
namespace Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;

public class UserDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required bool Deleted { get; init; }
}
