/*
 * Summarises license state: edition flags, enabled modules and expiry. Expires is required yet
 * nullable, so callers must set it explicitly, even when it is null.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class LicenseDto
{
    public required bool FreemiumVersion { get; init; }
    public required bool TrialVersion { get; init; }
    public required bool ActiveSA { get; init; }
    public required NVisionModule[] Modules { get; init; }
    public required DateTime? Expires { get; init; }
    public required bool Offline { get; init; }
    public required bool CloudConnect { get; init; }
}
