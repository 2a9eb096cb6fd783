/*
 * Sets up the Business View REST host as an OWIN pipeline backed by a Windsor container. Configure
 * adds the per-request middleware chain first and then the Web API stage, so every request passes
 * through scope, logging, authentication, language, user-context and cache middleware before
 * reaching a controller. ConfigureWebApi builds the HttpConfiguration, maps attribute routes and,
 * in development mode, adds a Swagger UI for the controllers' assembly. JSON output uses every
 * JsonConverter registered in the container, plus a CustomContractResolver. CreateSerializer
 * builds a separate container-managed JsonSerializer from the same converters.
 */
using System.Reflection;
using System.Web.Http;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NJsonSchema.Generation;
using NSwag.AspNet.Owin;
using NSwag.Generation.Processors;
using NSwag.Generation.WebApi;
using Owin;
using Tallarel.BusinessView.RestApi.Controllers;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.NSwag;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Middleware;

namespace Tallarel.BusinessView.RestApiHost
{
    /// <summary>
    /// Windsor Web API bootstrapper
    /// </summary>
    public class Bootstrapper : WindsorWebApiBootstrapper
    {
        /// <summary>
        /// Bootstrapper constructor
        /// </summary>
        public Bootstrapper(IWindsorContainer container)
            : base(container, Core.Domain.Model.Utils.Settings.NVisionWebServices.BusinessView)
        {
        }

        /// <summary>
        /// Configure application
        /// </summary>
        public override void Configure(IAppBuilder app, bool developmentMode)
        {
            // The middleware must be added before UseWebApi, because OWIN runs stages in the order
            // they are added.
            ConfigureMiddleware(app);
            app.UseWebApi(ConfigureWebApi(app, _container, developmentMode));
        }

        private void ConfigureMiddleware(IAppBuilder app)
        {
            // This goes first, so each later middleware and the controllers run inside the
            // container scope it opens.
            app.Use(typeof(WindsorContainerScopeMiddleware), _container.Resolve<IWindsorContainer>());
            app.Use(typeof(RestLoggerInitializationMiddleware));
            app.Use(typeof(AuthenticationMiddleware));
            app.Use(typeof(UserLanguageMiddleware));
            // This runs after AuthenticationMiddleware, and it reads the user identity that the
            // earlier stages put on the context.
            app.Use(typeof(Middleware.RestUserContextMiddleware));
            app.Use(typeof(DisableCacheMiddleware));
            // This is added last, so it is the final middleware before Web API on each request.
            app.Use(typeof(RestLoggerFinalizeMiddleware), _container.Resolve<IRestLogger>(), _module);
        }

        /// <summary>
        /// Converters registered without a lifestyle get Windsor's default, which is singleton. The
        /// Newtonsoft.Json assembly scan adds each JsonConverter subclass it contains under the
        /// JsonConverter service.
        /// </summary>
        private void ConfigureResolvers()
        {
            _container.Register(
                Component.For<JsonConverter>().ImplementedBy<DateTimeConverter>(),
                Component.For<JsonConverter>().ImplementedBy<InheritanceConverter>(),
                Classes.FromAssemblyContaining<StringEnumConverter>().BasedOn<JsonConverter>().WithServices(typeof(JsonConverter)).LifestyleSingleton(),
                Component.For<JsonConverter>().ImplementedBy<PropertyUpdaterJsonConverter>(),
                Component.For<JsonSerializer>().UsingFactoryMethod(CreateSerializer).LifestyleSingleton()
            );
        }

        private HttpConfiguration ConfigureWebApi(IAppBuilder app, IWindsorContainer container, bool developmentMode)
        {
            var config = new HttpConfiguration();

            ConfigureServices(container, config, developmentMode);
            if (developmentMode)
            {
                app.UseSwaggerUi(typeof(ApplicationController).Assembly, settings =>
                {
                    settings.DocumentTitle = "Buisness View Rest API";
                    settings.GeneratorSettings.Title = "Buisness View Rest API";
                    settings.GeneratorSettings.IsAspNetCore = false;
                    settings.GeneratorSettings.SchemaSettings = SystemTextJsonSchemaGeneratorSettingsFactory.Create();
                    settings.GeneratorSettings.OperationProcessors.Add(new TallarelOperationProcessor());
                });
                app.UseWebApi(config);
            }

            // ConfigureResolvers has to run before the ResolveAll loop below, because that loop
            // only finds converters that are already registered.
            config.MapHttpAttributeRoutes();
            ConfigureResolvers();

            // Each converter is added in the order the container returns it. Newtonsoft uses the
            // first converter whose CanConvert accepts a type.
            foreach (var converter in container.ResolveAll<JsonConverter>())
                config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(converter);
            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new PropertyUpdaterJsonConverter());
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new CustomContractResolver(container);
            // With this setting, a property that points back to an object already being written is
            // skipped instead of throwing.
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            return config;
        }

        /// <summary>
        /// This is the factory for the singleton JsonSerializer, so it runs once, on first resolve,
        /// and copies in whatever converters are registered at that moment.
        /// </summary>
        private JsonSerializer CreateSerializer(Castle.MicroKernel.IKernel kernel)
        {
            var serializer = new JsonSerializer
            {
                ContractResolver = new CustomContractResolver(_container)
            };

            foreach (var converter in kernel.ResolveAll<JsonConverter>())
                serializer.Converters.Add(converter);

            return serializer;
        }
    }
}
