/*
 * Sets up the Security Dashboard REST host on OWIN. Configure first builds the middleware chain
 * and then mounts a Web API configuration built by ConfigureWebApi. That configuration gets its
 * routes, filters and JSON settings. ConfigureWebApi registers the JSON converters and a singleton
 * JsonSerializer in the container inherited as _container (ConfigureResolvers). It then copies
 * every resolved converter into the Web API JSON formatter, so registration has to come before
 * that copy. The same container is handed to the scope middleware, both contract resolvers and the
 * serializer factory. In development mode a Swagger UI built from the controllers' assembly is
 * added as well.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Filter;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.RestApi.Controllers;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.RestApi;
using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.RestApi.Serialization;
using Tallarel.SecurityDashboard.Users;
using Microsoft.Owin;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NJsonSchema.Generation;
using NSwag.AspNet.Owin;
using NSwag.Generation.Processors;
using Owin;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.NSwag;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Castle.MicroKernel;
using IWindsorContainer = Castle.Windsor.IWindsorContainer;

namespace Tallarel.SecurityDashboard.RestApiHost
{
    public class Bootstrapper : WindsorWebApiBootstrapper
    {        
        /// <summary>
        /// Hands the container and the SecurityDashboard service value to the base class, which
        /// supplies the _container and _module fields used below.
        /// </summary>
        public Bootstrapper(IWindsorContainer container) : base(container, Core.Domain.Model.Utils.Settings.NVisionWebServices.SecurityDashboard)
        {
        }

        public override void Configure(IAppBuilder app, bool developmentMode)
        {
            // OWIN runs components in the order they are added, so every middleware here sees the
            // request before Web API does.
            ConfigureMiddleware(app);
            app.UseWebApi(ConfigureWebApi(app, _container, developmentMode));
        }

        private void ConfigureMiddleware(IAppBuilder app)
        {
            // Added first, with the container, so it sits ahead of the middleware below that
            // resolve components through GetContainer.
            app.Use(typeof(WindsorContainerScopeMiddleware), _container.Resolve<IWindsorContainer>());
            app.Use(typeof(RestLoggerInitializationMiddleware));
            app.Use(typeof(AuthenticationMiddleware));
            // Runs before RestUserContextMiddleware and both write IOriginContext.Origin. A
            // request with a SessionId header and a user identity ends with the User origin,
            // because that one is written later.
            app.Use(typeof(Middleware.SharedDashboardSessionAuthenticationMiddleware));
            app.Use(typeof(UserLanguageMiddleware));
            app.Use(typeof(Middleware.RestUserContextMiddleware));
            app.Use(typeof(DisableCacheMiddleware));
            // Added last, with the resolved IRestLogger and this module's value, so it is the
            // final middleware before Web API.
            app.Use(typeof(RestLoggerFinalizeMiddleware), _container.Resolve<IRestLogger>(), _module);
        }

        private void ConfigureResolvers()
        {
            // All converters of the SecurityDashboard REST API, the shared REST layer (the modules
            // share one assembly, so they are told apart by namespace) and Newtonsoft.Json are
            // singletons and shared by every request and by the JsonSerializer below.
            _container.Register(
                Classes.FromAssemblyContaining<JsonNewWidgetConverter>()
                    .BasedOn<JsonConverter>()
                    .If(t => t.Namespace.StartsWith("Tallarel.SecurityDashboard.RestApi."))
                    .WithServices(typeof(JsonConverter))
                    .LifestyleSingleton(),
                Classes.FromAssemblyContaining<PropertyUpdaterJsonConverter>()
                    .BasedOn<JsonConverter>()
                    .If(t => t.Namespace.StartsWith("Tallarel.nVision.Web.RestApi."))
                    .WithServices(typeof(JsonConverter))
                    .LifestyleSingleton(),
                Classes.FromAssemblyContaining<StringEnumConverter>()
                    .BasedOn<JsonConverter>()
                    .WithServices(typeof(JsonConverter))
                    .LifestyleSingleton(),
                Component
                    .For<JsonSerializer>()
                    .UsingFactoryMethod(CreateSerializer)
                    .LifestyleSingleton()
            );
        }

        private HttpConfiguration ConfigureWebApi(IAppBuilder app, IWindsorContainer container, bool developmentMode)
        {
            var config = new HttpConfiguration();

            // Services are configured on the fresh HttpConfiguration before routes, filters and
            // formatters are set on it.
            ConfigureServices(container, config, developmentMode);

            if (developmentMode)
            {
                app.UseSwaggerUi(typeof(DashboardController).Assembly, settings =>
                {
                    settings.DocumentTitle = "Security Dashboard Rest API";
                    settings.GeneratorSettings.Title = "Security Dashboard Rest API";
                    settings.GeneratorSettings.IsAspNetCore = false;
                    settings.GeneratorSettings.SchemaSettings = SystemTextJsonSchemaGeneratorSettingsFactory.Create();
                    settings.GeneratorSettings.OperationProcessors.Add(new TallarelOperationProcessor());
                });

                app.UseWebApi(config);
            }

            config.MapHttpAttributeRoutes();
            config.Filters.Add(new QueryParamDeepBinderFilterAttribute());
            config.Filters.Add(new ModelBindingStateFilterAttribute());

            // Must run before the ResolveAll loop below; otherwise the formatter would receive
            // none of these converters.
            ConfigureResolvers();

            foreach (var jsonConverter in container.ResolveAll<JsonConverter>())
            {
                config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(jsonConverter);
            }

            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new PropertyUpdaterJsonConverter());
            // The formatter uses its own contract resolver and converter list rather than the
            // container's JsonSerializer. Unlike CreateSerializer, it also gets the extra
            // PropertyUpdaterJsonConverter instance and ReferenceLoopHandling.Ignore.
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new CustomContractResolver(container);
            // A property that points back to an object already being written is skipped instead of
            // raising a self-referencing loop error.
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            return config;
        }

        /// <summary>
        /// Windsor calls this when JsonSerializer is first resolved; as a singleton it runs once.
        /// It captures whichever JsonConverter registrations exist at that moment, in the order
        /// ResolveAll returns them.
        /// </summary>
        private JsonSerializer CreateSerializer(IKernel kernel)
        {
            var jsonSerializer = new JsonSerializer
            {
                ContractResolver = new CustomContractResolver(_container)
            };

            foreach (var jsonConverter in kernel.ResolveAll<JsonConverter>())
            {
                jsonSerializer.Converters.Add(jsonConverter);
            }

            return jsonSerializer;
        }
    }
}
