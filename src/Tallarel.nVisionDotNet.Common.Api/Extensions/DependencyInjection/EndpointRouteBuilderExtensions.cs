/*
 * Lets each module held by the module provider map its own endpoints, in the provider's order
 * rather than dependency order.
 */
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions.DependencyInjection;

public static class EndpointRouteBuilderExtensions
{
    public static IEndpointRouteBuilder UseModulesEndpoints(this IEndpointRouteBuilder builder)
    {
        foreach (var module in builder.ServiceProvider.GetModuleProvider().Modules)
        {
            module.ConfigureEndpoints(builder);
        }

        return builder;
    }
}
