/*
 * Hooks the loaded modules into the request pipeline. Each module configures the application
 * builder in provider order. The Swagger UI gets one document entry per module, and a call-context
 * middleware is added from the container.
 */
using Tallarel.nVisionDotNet.Common.Api.Middlewares;
using Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Builder;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Swashbuckle.AspNetCore.SwaggerUI;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions.DependencyInjection;

public static class ApplicationBuilderExtensions
{
    public static IApplicationBuilder UseModulesCustomization(this IApplicationBuilder builder)
    {
        foreach (var module in builder.ApplicationServices.GetModuleProvider().Modules)
        {
            module.ConfigureApplication(builder);
        }

        return builder;
    }

    public static IApplicationBuilder UseSwaggerAndConfigure(this IApplicationBuilder builder)
    {
        var modules = builder.ApplicationServices.GetModuleProvider().Modules;

        return builder.UseSwaggerAndConfigure(options =>
        {
            // Each URL is relative and named after the module, so a module named Orders points to
            // "Orders/swagger.json", matching the document name registered per module in
            // AddSwaggerAndConfigure.
            options.ConfigObject.Urls = modules.Select(x => new UrlDescriptor
            {
                Name = x.Name,
                Url = $"{x.Name}/swagger.json"
            });
        });
    }

    public static IApplicationBuilder UseCallContextMiddleware(this IApplicationBuilder applicationBuilder)
    {
        // AddCallContextMiddleware registers this type as transient in the container.
        return applicationBuilder.UseMiddleware<CallContextMiddleware>();
    }
}
