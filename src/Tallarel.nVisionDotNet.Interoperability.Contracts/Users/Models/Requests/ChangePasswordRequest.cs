/*
 * Request body with the new and the old password; Required validation rejects either one when it
 * is null, empty or only whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class ChangePasswordRequest
{
    [Required]
    public required string NewPassword { get; init; }
    [Required]
    public required string OldPassword { get; init; }
}
