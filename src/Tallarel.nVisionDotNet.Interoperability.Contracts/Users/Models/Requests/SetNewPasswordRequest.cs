/*
 * Request body holding only the new password, with no old password or token beside it.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class SetNewPasswordRequest
{
    [Required]
    public required string NewPassword { get; init; }
}
