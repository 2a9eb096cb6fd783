using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Authentication;

/// <summary>
/// Authentication request object
/// </summary>
public class AuthenticationRequest
{
    /// <summary>
    /// Domain name
    /// </summary>
    public string Domain { get; set; }

    /// <summary>
    /// Login name to use in authentication process
    /// </summary>
    [Required]
    public required string Login { get; set; }

    /// <summary>
    /// Password name to use in authentication process
    /// </summary>
    [Required]
    public required string Password { get; set; }
}
