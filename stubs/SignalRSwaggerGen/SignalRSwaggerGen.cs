// Stand-in for SignalRSwaggerGen (the served 4.8.0 does not load beside Swashbuckle 10): documents
// the SignalR hubs of the scanned assemblies in one Swagger document, as the Web API's
// AddSwaggerAndConfigure asks with AddSignalRSwaggerGen: each public method a hub declares becomes
// a POST operation at HubPathFunc(hub name)/method, tagged with the hub name, its parameters the
// request body, and the added operation filters run on it.
using System.Reflection;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace SignalRSwaggerGen;

public static class SwaggerGenOptionsExtensions
{
    public static void AddSignalRSwaggerGen(this SwaggerGenOptions options, Action<SignalRSwaggerGenOptions> setup)
    {
        var signalROptions = new SignalRSwaggerGenOptions();
        setup(signalROptions);
        options.DocumentFilter<SignalRSwaggerGen>(signalROptions);
    }
}

public sealed class SignalRSwaggerGenOptions
{
    internal string? Document { get; private set; }

    internal List<Assembly> Assemblies { get; } = [];

    internal List<IOperationFilter> OperationFilters { get; } = [];

    public Func<string, string> HubPathFunc { get; set; } = hubName => $"/hubs/{hubName}";

    public void DisplayInDocument(string documentName) => Document = documentName;

    public void ScanAssemblies(IEnumerable<Assembly> assemblies) => Assemblies.AddRange(assemblies);

    public void AddOperationFilter(IOperationFilter filter) => OperationFilters.Add(filter);
}

public sealed class SignalRSwaggerGen(SignalRSwaggerGenOptions options) : IDocumentFilter
{
    public void Apply(OpenApiDocument document, DocumentFilterContext context)
    {
        if (options.Document is not null && options.Document != context.DocumentName)
        {
            return;
        }

        var hubs = options.Assemblies.SelectMany(x => x.GetTypes())
            .Where(x => x is { IsClass: true, IsAbstract: false } && typeof(Hub).IsAssignableFrom(x));
        foreach (var hub in hubs)
        {
            foreach (var method in hub.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(x => !x.IsSpecialName))
            {
                var operation = new OpenApiOperation
                {
                    OperationId = $"{hub.Name}_{method.Name}",
                    Tags = new HashSet<OpenApiTagReference> { new(hub.Name, document) },
                    Responses = new OpenApiResponses(),
                };
                var parameters = method.GetParameters().Where(x => x.ParameterType != typeof(CancellationToken)).ToList();
                if (parameters.Count > 0)
                {
                    var schema = new OpenApiSchema { Type = JsonSchemaType.Object, Properties = new Dictionary<string, IOpenApiSchema>() };
                    foreach (var parameter in parameters)
                    {
                        schema.Properties[parameter.Name!] = context.SchemaGenerator.GenerateSchema(parameter.ParameterType, context.SchemaRepository, parameterInfo: parameter);
                    }

                    operation.RequestBody = new OpenApiRequestBody { Content = new Dictionary<string, OpenApiMediaType> { ["application/json"] = new() { Schema = schema } } };
                }

                var filterContext = new OperationFilterContext(new ApiDescription(), context.SchemaGenerator, context.SchemaRepository, document, method);
                foreach (var filter in options.OperationFilters)
                {
                    filter.Apply(operation, filterContext);
                }

                document.Paths[$"{options.HubPathFunc(hub.Name)}/{method.Name}"] = new OpenApiPathItem
                {
                    Operations = new Dictionary<HttpMethod, OpenApiOperation> { [HttpMethod.Post] = operation },
                };
            }
        }
    }
}
