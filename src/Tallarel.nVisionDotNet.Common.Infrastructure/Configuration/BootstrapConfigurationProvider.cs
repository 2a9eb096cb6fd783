/*
 * Builds the configuration available at startup, before the host exists. Sources are layered so
 * that each later source overrides keys from the earlier ones.
 */
using System.Reflection;
using Microsoft.Extensions.Configuration;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Configuration;

public static class BootstrapConfigurationProvider
{
    public static IConfigurationRoot GetConfiguration(string[] args, Assembly? assembly = null)
    {
        // When the variable is unset, the environment defaults to "Production".
        var environment = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ?? "Production";

        // Precedence from lowest to highest is base JSON, environment JSON, environment variables,
        // command line, then user secrets. The base appsettings.json file is required, while the
        // environment-specific file is optional.
        return new ConfigurationBuilder()
            .SetBasePath(Directory.GetCurrentDirectory())
            .AddJsonFile("appsettings.json")
            .AddJsonFile($"appsettings.{environment}.json", true)
            .AddEnvironmentVariables()
            .AddCommandLine(args)
            .AddUserSecretsIfAssemblyProvided(assembly)
            .Build();
    }

    /// <summary>
    /// User secrets are added only when the caller passes an assembly to locate them.
    /// </summary>
    private static IConfigurationBuilder AddUserSecretsIfAssemblyProvided(
        this IConfigurationBuilder configurationBuilder,
        Assembly? assembly)
    {
        return assembly is not null
            ? configurationBuilder.AddUserSecrets(assembly)
            : configurationBuilder;
    }
}
