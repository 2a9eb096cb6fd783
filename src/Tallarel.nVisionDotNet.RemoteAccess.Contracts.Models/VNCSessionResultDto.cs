namespace Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;

/// <summary>
/// Base of both result DTOs, so every result carries the session key.
/// </summary>
public class VNCSessionResultDto
{
    /// <summary>
    /// Key for the session
    /// </summary>
    public required string VncSessionKey { get; init; }
}
