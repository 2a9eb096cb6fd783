using System.Security.Cryptography.X509Certificates;

namespace Tallarel.nVisionDotNet.Common.App.Settings;

/// <summary>
/// The server certificate Kestrel loads from a certificate store, found by its thumbprint.
/// </summary>
public class CertificateSettings
{
    public string Thumbprint { get; set; } = string.Empty;
    public string Store { get; set; } = nameof(StoreName.My);
    public CertificateLocation Location { get; set; }
    public bool AllowInvalid { get; set; }
}

public static class CertificateLocationExtensions
{
    public static StoreLocation ToStoreLocation(this CertificateLocation location) => location switch
    {
        CertificateLocation.CurrentUser => StoreLocation.CurrentUser,
        _ => StoreLocation.LocalMachine,
    };
}
