using Tallarel.nVisionDotNet.Common.App.Settings;
using Microsoft.Extensions.Configuration;

namespace Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;

public static class ConfigurationExtensions
{
    /// <summary>
    /// Gets the directory that holds static files for the webserver.
    /// Retrieves the corresponding configuration value; defaults to "spa" if not
    /// present in configuration.
    /// </summary>
    /// <param name="configuration">The configuration instance to read from. Cannot be null.</param>
    /// <returns>The directory path that serves static files for the webserver.</returns>
    public static string GetWebRoot(this IConfiguration configuration)
    {
        // A relative value is resolved against the content root in ConfigureWebRootFileProvider.
        return configuration.GetValue<string>("HostSettings:WebRoot") ?? "spa";
    }

    /// <summary>
    /// Gets the base URL path for the web application.
    /// Retrieves the corresponding configuration value; defaults to "/nVision" if not
    /// present in configuration.
    /// </summary>
    /// <param name="configuration">The configuration instance to read from. Cannot be null.</param>
    /// <returns>The base URL path of the web application.</returns>
    public static string GetPathBase(this IConfiguration configuration)
    {
        // An empty string in configuration is returned as-is, not replaced with the default;
        // AddPathBaseStartupFilter then registers no filter.
        return configuration.GetValue<string>("HostSettings:PathBase") ?? "/nVision";
    }

    public static IConfigurationSection GetReverseProxyConfig(this IConfiguration configuration)
    {
        return configuration.GetSection("ReverseProxy");
    }

    public static CertificateSettings? GetCertificateSettings(this IConfiguration configuration)
    {
        // Returns null when the HostSettings section is missing, so Kestrel starts without a store
        // certificate.
        var hostSettings = configuration.GetSection("HostSettings").Get<HostSettings>();

        return hostSettings?.Certificate;
    }
}
