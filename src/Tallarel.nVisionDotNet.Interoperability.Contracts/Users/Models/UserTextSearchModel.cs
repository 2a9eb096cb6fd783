/*
 * Text fields a user search can target: email, full name and user name, each optional.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserTextSearchModel
{
    public string? Email { get; set; }
    public string? FullName { get; set; }
    public string? UserName { get; set; }
}
