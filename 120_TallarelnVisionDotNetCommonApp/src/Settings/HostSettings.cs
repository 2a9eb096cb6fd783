using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Common.App.Settings;

/// <summary>
/// The "HostSettings" section: what the licence activates, the host's language and its certificate.
/// </summary>
public class HostSettings
{
    public string Language { get; set; } = "en";
    public NVisionModules NVisionModules { get; set; }
    public NVisionActiveModules NVisionActiveModules { get; set; }
    public CertificateSettings? Certificate { get; set; }
}
