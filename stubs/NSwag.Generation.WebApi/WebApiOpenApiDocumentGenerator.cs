// Stand-in for NSwag.Generation.WebApi's generator (the package is not served here): one
// operation per attribute-routed action of the Web API controllers and HTTP method, run through
// the settings' operation and document processors.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using NSwag.Generation.Processors.Contexts;

namespace NSwag.Generation.WebApi
{
    public class WebApiOpenApiDocumentGenerator
    {
        private static readonly string[] Verbs = { "Get", "Post", "Put", "Delete", "Patch", "Head", "Options" };
        private readonly WebApiOpenApiDocumentGeneratorSettings _settings;

        public WebApiOpenApiDocumentGenerator(WebApiOpenApiDocumentGeneratorSettings settings)
        {
            _settings = settings;
        }

        public static IEnumerable<Type> GetControllerClasses(Assembly assembly)
        {
            return assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
                && typeof(IHttpController).IsAssignableFrom(t) && t.Name.EndsWith("Controller", StringComparison.Ordinal));
        }

        public Task<OpenApiDocument> GenerateForControllersAsync(IEnumerable<Type> controllerTypes)
        {
            var document = new OpenApiDocument { SchemaType = _settings.SchemaSettings.SchemaType };
            document.Info.Title = _settings.Title;
            document.Info.Description = _settings.Description;
            document.Info.Version = _settings.Version;
            var schemaResolver = new OpenApiSchemaResolver(document, _settings.SchemaSettings);
            var generator = new OpenApiDocumentGenerator(_settings, schemaResolver);
            var controllers = controllerTypes.ToList();
            var operations = new List<Tuple<OpenApiOperationDescription, Type, MethodInfo>>();
            foreach (var controller in controllers)
            {
                foreach (var action in GetActions(controller))
                {
                    foreach (var template in GetRouteTemplates(controller, action))
                    {
                        foreach (var method in GetHttpMethods(action))
                        {
                            var description = new OpenApiOperationDescription
                            {
                                Path = "/" + template,
                                Method = method.ToLowerInvariant(),
                                Operation = new OpenApiOperation { OperationId = controller.Name.Substring(0, controller.Name.Length - "Controller".Length) + "_" + action.Name }
                            };
                            operations.Add(Tuple.Create(description, controller, action));
                        }
                    }
                }
            }

            var descriptions = operations.Select(o => o.Item1).ToList();
            var operationIds = new HashSet<string>();
            foreach (var operation in operations)
            {
                var context = new OperationProcessorContext(document, operation.Item1, operation.Item2, operation.Item3, generator, schemaResolver, _settings, descriptions);
                if (!_settings.OperationProcessors.All(p => p.Process(context)))
                {
                    continue;
                }

                var operationId = operation.Item1.Operation.OperationId;
                for (var i = 2; !operationIds.Add(operation.Item1.Operation.OperationId); i++)
                {
                    operation.Item1.Operation.OperationId = operationId + i;
                }

                if (!document.Paths.TryGetValue(operation.Item1.Path, out var pathItem))
                {
                    pathItem = new OpenApiPathItem();
                    document.Paths[operation.Item1.Path] = pathItem;
                }

                // A second operation on the same path and method silently replaces the first in
                // this stub, unlike NSwag's generator, which throws InvalidOperationException for
                // a method registered more than once on a path.
                pathItem[operation.Item1.Method] = operation.Item1.Operation;
            }

            var documentContext = new DocumentProcessorContext(document, controllers, controllers, schemaResolver, generator.SchemaGenerator, _settings);
            foreach (var processor in _settings.DocumentProcessors)
            {
                processor.Process(documentContext);
            }

            return Task.FromResult(document);
        }

        private static IEnumerable<MethodInfo> GetActions(Type controller)
        {
            return controller.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => !m.IsSpecialName && !m.IsGenericMethodDefinition
                    && typeof(ApiController).IsAssignableFrom(m.DeclaringType) && m.DeclaringType != typeof(ApiController)
                    && m.GetCustomAttribute<NonActionAttribute>() == null);
        }

        /// <summary>Attribute routes only, as the service maps no others; constraints, defaults
        /// and optional marks are dropped: "{id:int?}" becomes "{id}".</summary>
        private static IEnumerable<string> GetRouteTemplates(Type controller, MethodInfo action)
        {
            var prefix = controller.GetCustomAttributes(true).OfType<IRoutePrefix>().FirstOrDefault()?.Prefix;
            var routes = action.GetCustomAttributes(true).OfType<IHttpRouteInfoProvider>().ToList();
            // An action with no route attribute on itself or its controller yields no template
            // here and so no operation, unlike NSwag, which falls back to the settings'
            // DefaultUrlTemplate.
            if (routes.Count == 0)
            {
                routes = controller.GetCustomAttributes(true).OfType<IHttpRouteInfoProvider>().ToList();
            }

            foreach (var route in routes)
            {
                var template = route.Template ?? string.Empty;
                template = template.StartsWith("~/", StringComparison.Ordinal)
                    ? template.Substring(2)
                    : string.Join("/", new[] { prefix, template }.Where(s => !string.IsNullOrEmpty(s)));
                yield return Regex.Replace(template, @"\{\*?([^}:=?]+)[^}]*\}", "{$1}");
            }
        }

        private static IEnumerable<string> GetHttpMethods(MethodInfo action)
        {
            var methods = action.GetCustomAttributes(true).OfType<IActionHttpMethodProvider>().SelectMany(p => p.HttpMethods).Select(m => m.Method).Distinct().ToList();
            if (methods.Count > 0)
            {
                return methods;
            }

            var verb = Verbs.FirstOrDefault(v => action.Name.StartsWith(v, StringComparison.OrdinalIgnoreCase));
            return new[] { (verb ?? "Post").ToUpperInvariant() };
        }
    }
}
