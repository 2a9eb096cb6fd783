/*
 * Resolves the module provider from a built container and throws if it is missing; the
 * service-collection variant covers setup time.
 */
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions;

public static class ServiceProviderExtensions
{
    internal static ModuleProvider GetModuleProvider(this IServiceProvider serviceProvider)
    {
        return serviceProvider.GetRequiredService<ModuleProvider>();
    }
}
