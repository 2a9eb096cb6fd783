/*
 * Request body with email, full name, a new password and its repeat, all required; this type does
 * not check that the two passwords match.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class ComplementUserRequest
{
    [Required]
    public required string Email { get; init; }

    [Required]
    public required string FullName { get; init; }

    [Required]
    public required string NewPassword { get; init; }

    [Required]
    public required string ReNewPassword { get; init; }
}
