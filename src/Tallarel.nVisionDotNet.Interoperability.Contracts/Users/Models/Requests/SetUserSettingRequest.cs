/*
 * Request body carrying only the required value of a setting, not its key.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

public class SetUserSettingRequest
{
    [Required]
    public required string Value { get; init; }
}
