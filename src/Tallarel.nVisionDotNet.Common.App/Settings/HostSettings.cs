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

    /// <summary>
    /// Runs the action with the host's language as the UI culture, and puts the caller's back after.
    /// </summary>
    public async Task<T> RunWithUiCultureAsync<T>(Func<Task<T>> action)
    {
        var previous = System.Globalization.CultureInfo.CurrentUICulture;
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Language);
        try { return await action(); }
        finally { System.Globalization.CultureInfo.CurrentUICulture = previous; }
    }
}
