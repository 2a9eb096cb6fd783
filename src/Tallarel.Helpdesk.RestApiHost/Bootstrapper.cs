/*
 * Builds the OWIN pipeline for the Helpdesk REST API on a Windsor container. Configure first adds
 * the middleware chain. It then hands Web API a configuration built by ConfigureWebApi, which maps
 * attribute routes, adds global filters, serves the Swagger UI in development mode, and fills the
 * JSON formatter from the container. ConfigureResolvers must run before the formatter is filled,
 * because the converters it registers are what ResolveAll then returns. The singleton
 * JsonSerializer it registers is built lazily by CreateSerializer from that same set of
 * converters.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Web.Http.Filters;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestApi;
using Tallarel.Helpdesk.RestApi.Controllers;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters;
using Tallarel.Helpdesk.RestApi.Serialization;
using Tallarel.Helpdesk.RestApi.Serialization.Automation;
using Tallarel.Helpdesk.RestApi.Serialization.Converters;
using Tallarel.Helpdesk.RestApiHost.Middleware;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Filter;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Tallarel.nVision.Web.NSwag;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NJsonSchema.Generation;
using NSwag.AspNet.Owin;
using NSwag.Generation.WebApi;
using Owin;
using IHttpControllerPresentationService = Tallarel.Helpdesk.RestApi.Presentation.Presenters.IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition.TicketAssignmentCondition, Tallarel.Helpdesk.RestModels.New.TicketAssignment.BaseTicketAssignmentConditionGetModel>;

namespace Tallarel.Helpdesk.RestApiHost
{
    public class Bootstrapper : Tallarel.nVision.Web.RestApiHost.Bootstrapper.WindsorWebApiBootstrapper
    {
        /// <summary>
        /// Passes the container and NVisionWebServices.Helpdesk to the base class; _container and
        /// _module used below are not declared here and come from that base.
        /// </summary>
        public Bootstrapper(IWindsorContainer container) : base(container, NVisionWebServices.Helpdesk) { }

        public override void Configure(IAppBuilder app, bool developmentMode)
        {
            // Middleware is added before Web API, so each request passes through the whole chain
            // before it reaches a controller.
            ConfigureMiddleware(app);

            app.UseWebApi(ConfigureWebApi(app, _container, developmentMode));
        }

        private void ConfigureMiddleware(IAppBuilder app)
        {
            // OWIN runs these steps in the order they are added; the scope middleware comes first
            // and is given the container itself, ahead of every step that resolves from it.
            app.Use(typeof(WindsorContainerScopeMiddleware), _container.Resolve<IWindsorContainer>());
            app.Use(typeof(RestLoggerInitializationMiddleware));
            app.Use(typeof(AuthenticationMiddleware));
            app.Use(typeof(UserLanguageMiddleware));
            // Runs after AuthenticationMiddleware, so it sees whatever identity the authentication
            // step has left on the context.
            app.Use(typeof(RestUserContextMiddleware));
            app.Use(typeof(DisableCacheMiddleware));
            // Last in the chain; it gets the REST logger from the container and the module passed
            // to the base constructor.
            app.Use(typeof(RestLoggerFinalizeMiddleware), _container.Resolve<Tallarel.nVision.Web.Diagnostics.IRestLogger>(), _module);
        }

        /// <summary>
        /// Registers as singletons every JsonConverter of the shared REST layer, of Newtonsoft.Json
        /// and of the Helpdesk REST API (the modules share one assembly, so the first and last are
        /// told apart by namespace), plus a singleton JsonSerializer built from them.
        /// </summary>
        private void ConfigureResolvers()
        {
            // StartsWith with a trailing dot matches only sub-namespaces, e.g.
            // Tallarel.nVision.Web.RestApi.Serialization is taken but a converter directly in
            // Tallarel.nVision.Web.RestApi is not.
            _container.Register(
                Classes.FromAssemblyContaining<PropertyUpdaterJsonConverter>().BasedOn<JsonConverter>()
                    .If(t => t.Namespace.StartsWith("Tallarel.nVision.Web.RestApi.")).WithServices(typeof(JsonConverter)).LifestyleSingleton(),

                Classes.FromAssemblyContaining<StringEnumConverter>().BasedOn<JsonConverter>()
                    .WithServices(typeof(JsonConverter)).LifestyleSingleton(),

                Classes.FromAssemblyContaining<JsonActionConverter>().BasedOn<JsonConverter>()
                    .If(t => t.Namespace.StartsWith("Tallarel.Helpdesk.RestApi.")).WithServices(typeof(JsonConverter)).LifestyleSingleton(),

                Component.For<JsonSerializer>().UsingFactoryMethod(CreateSerializer).LifestyleSingleton()
            );
        }

        private HttpConfiguration ConfigureWebApi(IAppBuilder app, IWindsorContainer container, bool developmentMode)
        {
            var configuration = new HttpConfiguration();

            // Services are configured on the fresh configuration before routes, filters and
            // formatters are set on it.
            ConfigureServices(container, configuration, developmentMode);

            if (developmentMode)
            {
                // The Swagger UI is generated from the assembly holding the Helpdesk controllers,
                // with the factory's schema settings cast to the generator's base type, the extra
                // operation processor, and a BearerToken scheme that tells clients to send "Bearer
                // {token}" in the Authorization header.
                app.UseSwaggerUi(typeof(ApprovalTemplateController).Assembly, settings =>
                {
                    settings.DocumentTitle = "Help Desk Rest API";
                    settings.GeneratorSettings.Title = "Help Desk Rest API";
                    settings.GeneratorSettings.IsAspNetCore = false;
                    settings.GeneratorSettings.SchemaSettings =
                        (JsonSchemaGeneratorSettings) SystemTextJsonSchemaGeneratorSettingsFactory.Create();

                    settings.GeneratorSettings.OperationProcessors.Add(new TallarelOperationProcessor());
                    settings.GeneratorSettings.AddSecurity("BearerToken", Enumerable.Empty<string>(),
                        new NSwag.OpenApiSecurityScheme
                        {
                            Type = NSwag.OpenApiSecuritySchemeType.ApiKey,
                            Name = "Authorization",
                            In = NSwag.OpenApiSecurityApiKeyLocation.Header,
                            Description = "Bearer {token}"
                        });
                });
                app.UseWebApi(configuration);
            }

            // Routes come from the route attributes on the controllers and their actions.
            configuration.MapHttpAttributeRoutes();

            // Global filters run for every action.
            configuration.Filters.Add(new QueryParamDeepBinderFilterAttribute());
            configuration.Filters.Add(new ModelBindingStateFilterAttribute());

            // Must come before the ResolveAll below, or the converters this method registers would
            // not exist yet and the formatter would get none of them.
            ConfigureResolvers();

            // ImageSize? is Nullable<ImageSize>, a separate type, so the converter is attached to
            // both.
            ConverterInitializer.AddConverterAttribute(typeof(ImageSizeConverter), typeof(ImageSize));
            ConverterInitializer.AddConverterAttribute(typeof(ImageSizeConverter), typeof(ImageSize?));

            // Converters are appended in resolution order; Json.NET uses the first one in the list
            // whose CanConvert accepts a type.
            foreach (var converter in container.ResolveAll<JsonConverter>())
            {
                configuration.Formatters.JsonFormatter.SerializerSettings.Converters.Add(converter);
            }
            // A new PropertyUpdaterJsonConverter is added after the resolved ones, so this one is
            // not an instance created by the container.
            configuration.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new PropertyUpdaterJsonConverter());

            configuration.Formatters.JsonFormatter.SerializerSettings.ContractResolver =
                new CustomContractResolver(container);
            // Ignore makes Json.NET skip a property whose value leads back to an object already
            // being written, instead of throwing on the loop.
            configuration.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling =
                ReferenceLoopHandling.Ignore;

            return configuration;
        }

        /// <summary>
        /// Windsor calls this factory on the first resolve of the singleton JsonSerializer. It
        /// takes converters from the kernel it is given and a contract resolver over _container, so
        /// only converters registered before that first resolve are included.
        /// </summary>
        private JsonSerializer CreateSerializer(IKernel kernel)
        {
            var serializer = new JsonSerializer {ContractResolver = new CustomContractResolver(_container)};

            foreach (var converter in kernel.ResolveAll<JsonConverter>())
            {
                serializer.Converters.Add(converter);
            }

            return serializer;
        }
    }
}
