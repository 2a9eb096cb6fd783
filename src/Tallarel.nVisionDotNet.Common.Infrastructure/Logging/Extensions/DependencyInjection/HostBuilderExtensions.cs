/*
 * Registers Serilog as the host logger, configured from the host configuration with log-context
 * enrichment; the value from ShouldReThrowBootstrapException, read once when this method runs,
 * goes to UseSerilog as its second argument.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Logging.Filters;

using Microsoft.Extensions.Hosting;

using Serilog;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Logging.Extensions.DependencyInjection;

public static class HostBuilderExtensions
{
    public static IHostBuilder ConfigureSerilog(this IHostBuilder hostBuilder)
    {
        bool reThrowBootstrapException = BootstrapLogger.ShouldReThrowBootstrapException();

        return hostBuilder.UseSerilog((context, configuration) =>
            {
                configuration.ReadFrom
                    .Configuration(context.Configuration)
                    .Enrich.FromLogContext();
            }
            , reThrowBootstrapException);
    }
}
