// Stand-in for NSwag.Generation.WebApi's response processor (the package is not served here): the
// responses that [SwaggerResponse]-style attributes declare (read by the served NSwag.Generation),
// else one from the action's return type: 204 for none, 200 for anything else.
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Namotion.Reflection;
using NJsonSchema;
using NSwag.Generation.Processors;
using NSwag.Generation.Processors.Contexts;

namespace NSwag.Generation.WebApi.Processors
{
    internal class OperationResponseProcessor : OperationResponseProcessorBase, IOperationProcessor
    {
        private static readonly string[] ResponseAttributeNames = { "SwaggerResponseAttribute", "SwaggerDefaultResponseAttribute", "ProducesResponseTypeAttribute" };

        public OperationResponseProcessor(OpenApiDocumentGeneratorSettings settings) : base(settings)
        {
        }

        public bool Process(OperationProcessorContext context)
        {
            var attributes = context.MethodInfo.GetCustomAttributes(true).OfType<Attribute>()
                .Where(a => ResponseAttributeNames.Contains(a.GetType().Name)).ToList();
            if (attributes.Count > 0)
            {
                ProcessResponseTypeAttributes(context, attributes);
            }
            else
            {
                var type = context.MethodInfo.GetCustomAttribute<ResponseTypeAttribute>()?.ResponseType ?? UnwrapTask(context.MethodInfo.ReturnType);
                var response = new OpenApiResponse();
                if (type == typeof(void))
                {
                    context.OperationDescription.Operation.Responses[GetVoidResponseStatusCode()] = response;
                }
                else
                {
                    if (!typeof(IHttpActionResult).IsAssignableFrom(type) && type != typeof(HttpResponseMessage))
                    {
                        response.Schema = context.SchemaGenerator.GenerateWithReferenceAndNullability<JsonSchema>(type.ToContextualType(), false, context.SchemaResolver);
                    }

                    context.OperationDescription.Operation.Responses["200"] = response;
                }
            }

            UpdateResponseDescription(context);
            return true;
        }

        protected override string GetVoidResponseStatusCode() => "204";

        private static Type UnwrapTask(Type type)
        {
            if (type == typeof(Task))
            {
                return typeof(void);
            }

            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>) ? type.GetGenericArguments()[0] : type;
        }
    }
}
