/*
 * Reads typed settings and URL facts from configuration. Two methods bind a named section onto a
 * fresh settings object, and two parse the semicolon-separated Urls value to detect HTTPS or to
 * list public ports.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Microsoft.Extensions.Configuration;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions;

public static class ConfigurationExtensions
{
    public static HostSettings GetHostSettings(this IConfiguration configuration)
    {
        var result = new HostSettings();
        // Bind leaves properties at their defaults when the section is missing, so the result is
        // never null.
        configuration.GetSection("HostSettings").Bind(result);
        return result;
    }

    public static ModuleSettings GetModuleSettings(this IConfiguration configuration)
    {
        var result = new ModuleSettings();
        configuration.GetSection("ModuleSettings").Bind(result);
        return result;
    }

    public static bool HasAnyHttps(this IConfiguration configuration)
    {
        var urls = (configuration["Urls"] ?? string.Empty).Split(";");
        return urls.Any(x => x.Contains("https"));
    }

    public static IReadOnlyCollection<int> GetPublicEndpointPorts(this IConfiguration configuration)
    {
        return (configuration["Urls"] ?? string.Empty)
            .Split(";")
            .Where(x => x.Contains(':') && !x.Contains("localhost", StringComparison.OrdinalIgnoreCase) && !x.Contains("127.0.0.1") && !x.Contains("[::1]"))
            .Select(x => x.Split(":").Last())
            .Where(x => int.TryParse(x, out _))
            .Select(int.Parse)
            .Distinct()
            .ToList();
    }
}
