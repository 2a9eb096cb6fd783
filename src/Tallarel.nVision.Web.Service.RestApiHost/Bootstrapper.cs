/*
 * Builds the OWIN request pipeline for the service REST host. The constructor resolves the host
 * settings and composes the API base URL. Configure adds the middleware chain, then Web API with
 * the configuration from ConfigureWebApi, and in development mode also serves an HTML index at
 * /openapi. ConfigureWebApi maps attribute routes, has ConfigureResolvers register the JSON
 * converters in the container, and then copies every resolved converter into the JSON formatter.
 * CreateSerializer is the factory for the container's singleton JsonSerializer and draws on the
 * same registered converters.
 */
using Newtonsoft.Json;

using NSwag.AspNet.Owin;
using NSwag.Generation;
using NSwag.Generation.WebApi;

using NJsonSchema.Generation;

using Owin;

using System.Reflection;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.NSwag;

using Microsoft.Win32;

using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Castle.Windsor;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Tallarel.Helpdesk.RestApi.Controllers;

namespace Tallarel.nVision.Web.Service.RestApiHost
{
    public class Bootstrapper : WindsorWebApiBootstrapper
    {
        private readonly string _apiBaseUrl;

        /// <summary>
        /// Resolved once in the constructor and kept only to build _apiBaseUrl.
        /// </summary>
        private readonly IServiceRestApiHostConfig _serviceRestApiHostConfig;

        public Bootstrapper(IWindsorContainer container)
            : base(container, NVisionWebServices.Service) 
        {
            _serviceRestApiHostConfig = container.Resolve<IServiceRestApiHostConfig>();

            _apiBaseUrl = $"{_serviceRestApiHostConfig.HttpScheme}://{_serviceRestApiHostConfig.HttpHost}:{_serviceRestApiHostConfig.HttpPort}{_serviceRestApiHostConfig.RestApiPath}";
        }

        public override void Configure(IAppBuilder app, bool developmentMode)
        {
            // OWIN runs components in registration order, so every request passes through the
            // middleware chain before it reaches Web API.
            ConfigureMiddleware(app);

            app.UseWebApi(ConfigureWebApi(app, _container, developmentMode));

            if (developmentMode)
            {
                // The index page exists only in development mode and is written inline on each
                // request to /openapi.
                app.Map("/openapi", cfg =>
                {
                    cfg.Run(context =>
                    {
                        context.Response.ContentType = "text/html";
                        // The embedded script rewrites each link's hostname and port to the
                        // browser's current location. A page configured for "localhost" but opened
                        // at "server01:9000" therefore links to server01:9000.
                        return context.Response.WriteAsync(@"
                        <html>
                            <body style=""font-family:Tahoma;font-size: 12px;"">
                                <p><b>Tallarel nVision Web</b> | API Documentation in OpenAPI Specification</p>
                                <ul>
                                    <li>Helpdesk &raquo; <a href=""" + _apiBaseUrl + @"/swagger/"" target=""_blank""/>" + _apiBaseUrl + @"/swagger/</a></li>
                                    <li>SmartTime &raquo; <a href=""" + _apiBaseUrl + @"/st/swagger/"" target=""_blank""/>" + _apiBaseUrl + @"/st/swagger/</a></li>
                                    <li>AdminCenter &raquo; <a href=""" + _apiBaseUrl + @"/ac/swagger/"" target=""_blank""/>" + _apiBaseUrl + @"/ac/swagger/</a></li>
                                </ul>
                                <script>
 window.onload = function() {
    var links = document.querySelectorAll('a');
    var port = window.location.port;
    var hostname = window.location.hostname;
    links.forEach(function(link) {
        var url = new URL(link.href);
        url.port = port;
        url.hostname = hostname; 
        link.href = url.href;
        link.innerHTML = url.href;
    });
}
                                </script>
                            </body>
                        </html>"); 
                });
                });
            }
        }

        private void ConfigureMiddleware(IAppBuilder app)
        {
            // The container scope middleware is added first and is handed the container, so the
            // stages after it run inside its scope.
            app.Use(typeof(WindsorContainerScopeMiddleware), _container.Resolve<IWindsorContainer>());
            app.Use(typeof(RestLoggerInitializationMiddleware));
            app.Use(typeof(AuthenticationMiddleware));
            app.Use(typeof(DisableCacheMiddleware));

            // This middleware finalizes logging
            app.Use(typeof(RestLoggerFinalizeMiddleware), _container.Resolve<IRestLogger>(), _module);
        }

        /// <summary>
        /// Registers every JsonConverter of the shared REST layer (the modules share one assembly,
        /// so it is told apart by namespace) and of Newtonsoft.Json as a singleton, plus a shared
        /// serializer that is built from them.
        /// </summary>
        private void ConfigureResolvers()
        {
            // CreateSerializer is registered as a factory, so it runs only when JsonSerializer is
            // first resolved, after the converters in this same call are registered.
            _container.Register(
                Classes.FromAssemblyContaining<PropertyUpdaterJsonConverter>().BasedOn<JsonConverter>()
                    .If(t => t.Namespace.StartsWith("Tallarel.nVision.Web.RestApi.")).WithServices(typeof(JsonConverter)).LifestyleSingleton(),
                Classes.FromAssemblyContaining<StringEnumConverter>().BasedOn<JsonConverter>().WithServices(typeof(JsonConverter))
                    .LifestyleSingleton(),
                Component.For<JsonSerializer>().UsingFactoryMethod(CreateSerializer).LifestyleSingleton());
        }

        /// <summary>
        /// In development mode this also mounts Swagger UI, which documents the assembly containing
        /// AuthenticationController with the shared operation processor.
        /// </summary>
        private HttpConfiguration ConfigureWebApi(IAppBuilder app, IWindsorContainer container, bool developmentMode)
        {
            var config = new HttpConfiguration();

            ConfigureServices(container, config, developmentMode);

            if (developmentMode)
            {
                _ = app.UseSwaggerUi(typeof(AuthenticationController).Assembly, settings =>
                { 
                    settings.DocumentTitle = "Shared Service Rest API";
                    settings.GeneratorSettings.Title = "Shared Service Rest API";
                    settings.GeneratorSettings.IsAspNetCore = false;
                    settings.GeneratorSettings.SchemaSettings = SystemTextJsonSchemaGeneratorSettingsFactory.Create();
                    settings.GeneratorSettings.OperationProcessors.Add(new TallarelOperationProcessor());
                });

                app.UseWebApi(config);
            }

            // Routes come only from route attributes on the controllers. No convention route is
            // added here.
            config.MapHttpAttributeRoutes();

            // This call must come before ResolveAll below, otherwise no converters are registered
            // yet and the formatter gets none from the container.
            ConfigureResolvers();
            foreach (var jsonConverter in container.ResolveAll<JsonConverter>())
                config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(jsonConverter);

            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new PropertyUpdaterJsonConverter());
            // The container is passed to the contract resolver, so contract creation can use
            // registered components.
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new CustomContractResolver(container);
            // Reference cycles are skipped instead of making Newtonsoft.Json throw, which is its
            // default.
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            return config;
        }

        /// <summary>
        /// Only the contract resolver and the container's converters are applied here. The extra
        /// PropertyUpdaterJsonConverter instance and ReferenceLoopHandling.Ignore that the
        /// formatter gets are not, so this serializer keeps Newtonsoft's default loop handling.
        /// </summary>
        private JsonSerializer CreateSerializer(IKernel kernel)
        {
            var result = new JsonSerializer
            {
                ContractResolver = new CustomContractResolver(_container)
            };

            foreach (var jsonConverter in kernel.ResolveAll<JsonConverter>())
                result.Converters.Add(jsonConverter);

            return result;
        }
    }
}
