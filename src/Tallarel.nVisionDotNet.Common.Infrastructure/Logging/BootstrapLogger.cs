using Microsoft.Extensions.Configuration;

using Serilog;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Logging;

public static class BootstrapLogger
{
    // Environment variable to check if bootstrap exceptions should be re-thrown
    public const string RethrowBootstrapException = nameof(RethrowBootstrapException);

    /// <summary>
    /// Sets the global Serilog logger used before the host builds its own; the bootstrap logger can
    /// later be replaced by UseSerilog.
    /// </summary>
    public static void Configure(IConfiguration configuration)
    {
        Log.Logger = new LoggerConfiguration()
            .ReadFrom.Configuration(configuration)
            .Enrich.FromLogContext()
            .CreateBootstrapLogger();
    }

    /// <summary>
    /// Checks if the bootstrap exception should be re-thrown based on an environment variable.
    /// </summary>
    public static bool ShouldReThrowBootstrapException()
    {
        string? rethrowException = Environment.GetEnvironmentVariable(RethrowBootstrapException);
        // Unset or unparsable values count as false.
        return bool.TryParse(rethrowException, out bool result) && result;
    }

    /// <summary>
    /// Enables re-throwing of bootstrap exceptions by setting an environment variable.
    /// </summary>
    public static void EnableRethrowBootstrapException()
        => Environment.SetEnvironmentVariable(RethrowBootstrapException, "true");
}
