/*
 * Adds the middleware that serves the generated OpenAPI JSON, then the Swagger UI configured by
 * the caller's callback, and returns the same builder for chaining.
 */
using Microsoft.AspNetCore.Builder;
using Swashbuckle.AspNetCore.SwaggerUI;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions.DependencyInjection;

public static class ApplicationBuilderExtensions
{
  public static IApplicationBuilder UseSwaggerAndConfigure(
    this IApplicationBuilder builder,
    Action<SwaggerUIOptions> setupModuleAction)
  {
    builder.UseSwagger();
    builder.UseSwaggerUI(setupModuleAction);
    return builder;
  }
}
