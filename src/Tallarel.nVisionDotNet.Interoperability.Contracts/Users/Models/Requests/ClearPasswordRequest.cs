/*
 * Request body carrying a single required token string.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class ClearPasswordRequest
{
    [Required]
    public required string Token { get; init; }
}
