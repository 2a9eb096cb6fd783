/*
 * Key and value pair for one user setting, both required strings.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserSettingDto
{
    public required string Key { get; init; }
    public required string Value { get; init; }
}
