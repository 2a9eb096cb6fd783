/*
 * Request body with the same three fields as CreateUserCommand (email, full name and password),
 * each rejected by validation when null, empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class NewUserRequest
{
    [Required]
    public required string Email { get; init; }

    [Required]
    public required string FullName { get; init; }

    [Required]
    public required string Password { get; init; }
}
