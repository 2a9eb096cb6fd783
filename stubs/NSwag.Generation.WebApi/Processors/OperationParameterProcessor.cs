// Stand-in for NSwag.Generation.WebApi's parameter processor (the package is not served here):
// the parameters of a Web API action as Web API binds them: route values from the path, simple
// types and [FromUri] objects (one parameter per property) from the query, and [FromBody] or
// other complex types from the body.
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Http;
using Namotion.Reflection;
using NJsonSchema;
using NSwag.Generation.Processors;
using NSwag.Generation.Processors.Contexts;

namespace NSwag.Generation.WebApi.Processors
{
    internal class OperationParameterProcessor : IOperationProcessor
    {
        public bool Process(OperationProcessorContext context)
        {
            var routeValues = Regex.Matches(context.OperationDescription.Path, @"\{([^}]+)\}").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var operation = context.OperationDescription.Operation;
            foreach (var parameter in context.MethodInfo.GetParameters())
            {
                var type = parameter.ParameterType;
                if (type == typeof(CancellationToken) || type == typeof(HttpRequestMessage))
                {
                    continue;
                }

                var fromUri = parameter.GetCustomAttribute<FromUriAttribute>() != null;
                if (parameter.GetCustomAttribute<FromBodyAttribute>() != null || (!fromUri && !IsSimple(type)))
                {
                    operation.Parameters.Add(new OpenApiParameter
                    {
                        Name = parameter.Name,
                        Kind = OpenApiParameterKind.Body,
                        IsRequired = !parameter.IsOptional,
                        Schema = context.SchemaGenerator.GenerateWithReferenceAndNullability<JsonSchema>(parameter.ToContextualParameter().ParameterType, false, context.SchemaResolver)
                    });
                }
                else if (fromUri && !IsSimple(type))
                {
                    foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
                    {
                        var name = char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1);
                        var routeName = routeValues.FirstOrDefault(r => string.Equals(r, name, StringComparison.OrdinalIgnoreCase));
                        var created = context.DocumentGenerator.CreatePrimitiveParameter(routeName ?? name, null, property.PropertyType.ToContextualType(), routeName != null);
                        operation.Parameters.Add(Place(created, routeName != null, routeName != null));
                    }
                }
                else
                {
                    var routeName = routeValues.FirstOrDefault(r => string.Equals(r, parameter.Name, StringComparison.OrdinalIgnoreCase));
                    var created = context.DocumentGenerator.CreatePrimitiveParameter(routeName ?? parameter.Name, parameter.ToContextualParameter());
                    operation.Parameters.Add(Place(created, routeName != null, routeName != null || !parameter.IsOptional));
                }
            }

            return true;
        }

        private static OpenApiParameter Place(OpenApiParameter parameter, bool inPath, bool required)
        {
            parameter.Kind = inPath ? OpenApiParameterKind.Path : OpenApiParameterKind.Query;
            parameter.IsRequired = required;
            return parameter;
        }

        /// <summary>
        /// Web API binding also counts a type as simple when it has a TypeConverter from string.
        /// This check does not, so such a type lands in the body here.
        /// </summary>
        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Uri);
        }
    }
}
