/*
 * Request body holding one activation token, enforced both by the compiler and by Required
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class ActivateUserRequest
{
    [Required]
    public required string ActivationToken { get; init; }
}
