/*
 * Entry point for the web application. It sets up a bootstrap logger and registers services on the
 * builder. It then either runs a one-off command (migration:apply or swagger:generate) or starts
 * the web server. Services are registered before Build, and middleware and endpoints are added
 * after it. The exit code is 0 on normal completion and 1 on a startup failure, unless bootstrap
 * settings ask for the exception to be rethrown. Logs are flushed on every exit path.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Api.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Api.JsonConverters;
using Tallarel.nVisionDotNet.Common.Api.ModelBinders;
using Tallarel.nVisionDotNet.Common.Infrastructure.Configuration;
using Tallarel.nVisionDotNet.Common.Infrastructure.Logging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Logging.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authentication.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Configuration;
using Tallarel.nVisionDotNet.WebApi.Extensions;
using Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.WebApi.Middlewares;
using Tallarel.nVisionDotNet.WebApi.OsUtils;
using FluentValidation.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Json;
using MicroElements.Swashbuckle.FluentValidation.AspNetCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;

namespace Tallarel.nVisionDotNet.WebApi
{
    /// <summary>
    /// The WebApi.Program class.
    /// </summary>
    public class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // CreateBootstrapLogger
            BootstrapLogger.Configure(
                BootstrapConfigurationProvider.GetConfiguration(
                    args, null));
            // The static logger is configured before the builder exists, so failures while
            // building the host are still logged.
            LogStartup();

            try
            {
                var builder = WebApplication.CreateBuilder(args);
                // The JSON-RPC configuration is added before any registration below reads
                // builder.Configuration.
                builder.Configuration.AddJsonRpcConfiguration(
                    builder.Configuration,
                    builder.Environment);

                // AddSerilog
                builder.Host.ConfigureSerilog();

                builder.UseKestrelAndConfigureServerCertificate();
                
                // AddFirewallService
                builder.Services
                    .AddHostedService<FirewallService>();

                // ConfigureJsonConvert
                builder.Services.Configure<JsonOptions>(options =>
                {
                    // These are the HTTP JSON options used outside MVC. Controllers get their own
                    // options further down, so enums become strings in both places.
                    options.SerializerOptions.Converters.Add(new JsonStringEnumConverter());
                });

                // AddModuleProvider
                builder.Services.AddModuleProvider(builder.Configuration, builder.Environment);

                // AddDomain
                builder.Services.AddCommonServices(builder.Configuration);
                builder.Services.AddModuleServices(builder.Configuration);

                // Swagger and CORS are registered only outside production. This matches the
                // non-production branch that uses them after Build.
                if (!builder.Environment.IsProduction())
                {
                    // AddSwagger
                    builder.Services.AddSwaggerAndConfigure();

                    // AddCors
                    builder.Services.AddCorsAndConfigure();
                }

                // ConfigureMvc
                builder.Services
                    .AddControllers(options =>
                    {
                        options.AddCustomModelBinders();
                    })
                    .AddJsonOptions(options =>
                    {
                        options.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());
                        options.JsonSerializerOptions.Converters.Add(new JsonDateTimeConverter());
                    });
                
                // Reverse Proxy
                builder.Services.AddReverseProxyAndConfigure(builder.Configuration);
                // Startup filters wrap the app pipeline, so the path base middleware runs ahead of
                // everything configured below.
                builder.Services.AddPathBaseStartupFilter(builder.Configuration);
                // Middleware that implements IMiddleware must be registered in DI. Transient
                // registration gives a new instance for each request.
                builder.Services.AddTransient<UseHdSpaForNonPathBaseRouteMiddleware>();
                builder.Services.AddTransient<AuthorizationCodeMiddleware>();

                // ConfigureFilter
                builder.Services.AddProblemDetails();

                // Configure Fluent Validation
                builder.Services.AddFluentValidationClientsideAdapters();
                builder.Services.AddFluentValidationRulesToSwagger();

                // AddLocalizationAndConfigure
                builder.Services.AddLocalizationAndConfigure();

                // AddAuthenticationAndConfigure
                builder.Services.AddAuthenticationAndConfigure();

                // Call Policies
                builder.Services.AddAuthorizationAndConfigure();

                // AddCallContextMiddleware
                builder.Services.AddCallContextMiddleware();

                var app = builder.Build();

                // --act migration:apply
                if (args.Contains("migration:apply", StringComparer.OrdinalIgnoreCase))
                {
                    await RunMigrationApplyAsync(app);
                    return 0;
                }

                // Create swagger for development
                if (!builder.Environment.IsProduction() &&
                    args.Contains("swagger:generate", StringComparer.OrdinalIgnoreCase))
                {
                    // Swagger generation is only possible outside production. In production this
                    // argument is ignored and the server starts normally.
                    await app.GenerateSwaggerFilesAsync();
                    return 0;
                }
                
                // Assert mapper configuration is valid
                app.AssertMapperConfigurationIsValid();

                // This is added first in the pipeline, so its headers also reach responses
                // produced by later middleware, including the exception handler.
                if (app.Environment.IsProduction())
                {
                    app.UseMiddleware<SecurityHeadersMiddleware>();
                }
                else
                {
                    // UseSwagger
                    app.UseSwaggerAndConfigure();

                    // UseCors
                    app.UseCors();
                }

                // UseLocalization
                app.UseRequestLocalization();

                // UseExceptionHandler
                app.UseExceptionHandler();

                // UseFileProviderForWebRoot
                app.ConfigureWebRootFileProvider();

                // UseAuthentication
                app.UseAuthentication();
                // UseAuthorization
                app.UseAuthorization();
                // UseCallContextMiddleware
                app.UseCallContextMiddleware();

                // Module customization runs after authentication, authorization and call context
                // are set up, so it can rely on them.
                app.UseModulesCustomization();

                // MapEndpoints
                app.UseModulesEndpoints();
                app.MapControllers();

                app.MapReverseProxy();
                app.MapFallbackApiCall();

                // SPA routing is configured last, after controllers, the reverse proxy and the API
                // fallback are mapped.
                app.ConfigureRoutingToNVisionSpas();

                // Run
                await app.RunAsync();
                // RunAsync returns only when the host shuts down, so this logs the normal stop.
                LogStopped();
                return 0;
            }
            catch (Exception ex)
            {
                // This also catches failures from migration:apply and swagger generation, not only
                // from host startup.
                Log.Fatal(ex, "An unhandled exception occurred during bootstrapping");
                if (BootstrapLogger.ShouldReThrowBootstrapException())
                {
                    throw;
                }

                // 1 is the process exit code for a failed startup.
                return 1;
            }
            finally
            {
                // Flushing in finally still runs when the exception is rethrown, so the fatal
                // entry is written.
                await Log.CloseAndFlushAsync();
            }
        }

        /// <summary>
        /// Resolves the startup service from the built container and runs it once without
        /// cancellation. The web host itself is never started.
        /// </summary>
        private static async Task RunMigrationApplyAsync(WebApplication app)
        {
            Log.Information("Starting migration:apply");
            var startupService = app.Services.GetRequiredService<IStartupService>();
            await startupService.StartAsync(CancellationToken.None);

            Log.Information("Migration apply completed. Exiting application.");
            LogStopped();
        }

        /// <summary>
        /// Logs the entry assembly name and version with process, machine and OS details, so
        /// separate runs can be told apart in the logs.
        /// </summary>
        private static void LogStartup()
        {
            var appName = Assembly.GetEntryAssembly().GetName();
            Log.Information(
                "Starting {AssemblyName}, Version={AssemblyVersion}, ProcessId={ProcessId}, MachineName={MachineName}, OSVersion={OSVersion}",
                appName.Name,
                appName.Version,
                Environment.ProcessId,
                Environment.MachineName,
                Environment.OSVersion);
        }

        private static void LogStopped()
        {
            var appName = Assembly.GetEntryAssembly().GetName();
            Log.Information(
                "Stopped {AssemblyName}, Version={AssemblyVersion}, ProcessId={ProcessId}",
                appName.Name,
                appName.Version,
                Environment.ProcessId);
        }
    }
}
