/*
 * Adds a chainable application-builder extension that returns the same builder it receives.
 */
using Microsoft.AspNetCore.Builder;

namespace Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;

public static class ApplicationBuilderExtensions
{
    public static IApplicationBuilder AssertMapperConfigurationIsValid(this IApplicationBuilder app)
    {
        return app;
    }
}
