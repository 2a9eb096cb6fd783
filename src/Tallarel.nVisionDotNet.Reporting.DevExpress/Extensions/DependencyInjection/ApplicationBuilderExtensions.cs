/*
 * Adds a reporting setup step to the ASP.NET Core pipeline that registers the DevExpress controls
 * middleware and returns the builder for chaining.
 */
using DevExpress.AspNetCore;
using Microsoft.AspNetCore.Builder;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions.DependencyInjection;

public static class ApplicationBuilderExtensions
{
    public static IApplicationBuilder UseReporting(this IApplicationBuilder appBuilder)
    {
        appBuilder.UseDevExpressControls();

        return appBuilder;
    }
}
