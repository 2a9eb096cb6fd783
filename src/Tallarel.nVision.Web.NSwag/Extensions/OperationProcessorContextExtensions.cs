/*
 * Extension steps on an NSwag OperationProcessorContext that reshape one operation's OpenAPI
 * description from attributes on the controller method and its parameters. Each step reads the
 * method through reflection, edits the operation's parameters or responses in place, and returns
 * the same context so steps can be chained. The polymorphic request and response steps list each
 * type from GetNoAbstractDerivedTypes as a oneOf branch whose 'type' enumeration is narrowed to
 * one value. The variant step groups declared response types by status code. The body-and-URI
 * steps turn parameters into body parameters. GET responses and variant schemas are passed to
 * AdjustToSelfRequirementsForGetModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.NSwag.SwaggerPolymorphicSchema;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Binders;
using NJsonSchema;
using NSwag;
using NSwag.Generation.Processors.Contexts;

namespace Tallarel.nVision.Web.NSwag.Extensions
{
    public static class OperationProcessorContextExtensions
    {
        /// <summary>
        /// Applies only when the HTTP method equals 'Get' ignoring case, so 'GET' matches. Each
        /// response's own schema and every content schema are adjusted; a null schema is skipped by
        /// the visitor.
        /// </summary>
        public static OperationProcessorContext ProcessGetResponse(this OperationProcessorContext operationContext)
        {
            if (string.Compare(operationContext.OperationDescription.Method, "Get",
                    StringComparison.CurrentCultureIgnoreCase) == 0)
                operationContext.OperationDescription.Operation.Responses.Values.ToList().ForEach(p =>
                {
                    p.Schema.AdjustToSelfRequirementsForGetModel(null, true);
                    p.Content.Select(x => x.Value.Schema).ToList().ForEach(x =>
                    {
                        x.AdjustToSelfRequirementsForGetModel(null, true);
                    });
                });

            return operationContext;
        }

        /// <summary>
        /// Handles each method parameter carrying SwaggerPolymorphicRequestAttribute. Derived types
        /// are searched in the distinct assemblies of the marker types, so two markers from one
        /// assembly search it once.
        /// </summary>
        public static OperationProcessorContext ApplyPolymorphicRequest(this OperationProcessorContext operationContext)
        {
            foreach (var parameter in operationContext.MethodInfo.GetParameters())
            {
                var attribute = parameter.GetCustomAttribute<SwaggerPolymorphicRequestAttribute>();
                if (attribute is null)
                    continue;

                var assemblyMarkers = attribute.AssemblyMarkers;
                var derivedTypes =
                    TallarelOperationHelper.GetNoAbstractDerivedTypes(parameter.ParameterType,
                        assemblyMarkers.Select(type => type.Assembly).Distinct().ToArray());
                // Reuses the operation parameter with the same name, or builds one. Its schema is
                // then replaced by an empty container whose oneOf gets one entry per derived type.
                var existingOperationParameter = operationContext.OperationDescription.Operation.Parameters.FirstOrDefault(p => p.Name == parameter.Name) ??
                                                 new OpenApiParameter {Name = parameter.Name};
                TallarelOperationHelper.GetOrCreateSchema(operationContext, parameter.ParameterType);
                existingOperationParameter.Schema = new JsonSchema();
                // add  Derived types in schema to SchemaDefinitionAppender
                foreach (var type in derivedTypes)
                {
                    var typeSchema = TallarelOperationHelper.GetOrCreateSchema(operationContext, type);

                    typeSchema.Title = type.Name;
                    typeSchema.Description = $"type: '{type.Name}'";
                    // the [JsonInheritanceAttribute] has been used
                    if (typeSchema.ActualProperties.TryGetValue("type", out var property))
                    {
                        property.Enumeration.Clear();
                        property.Enumeration.Add(TallarelOperationHelper.MapTypeProperty(type.Name));
                    }
                    // the polymorphism deserialization has been used
                    else
                    {
                        if (typeSchema.Properties.TryGetValue("type", out var typeProperty))
                        {
                            typeProperty.Enumeration.Clear();
                            typeProperty.Enumeration.Add(TallarelOperationHelper.MapTypeProperty(type.Name));
                        }
                    }

                    existingOperationParameter.Schema.OneOf.Add(typeSchema);
                }
            }

            return operationContext;
        }

        /// <summary>
        /// Builds a fresh oneOf schema from the derived types of BaseResponseType and sets it as
        /// the response for the attribute's status code.
        /// </summary>
        public static OperationProcessorContext ApplyPolymorphicResponse(this OperationProcessorContext operationContext)
        {
            var swaggerPolymorphicSchema =
                operationContext.MethodInfo.GetCustomAttribute<SwaggerPolymorphicResponseAttribute>();
            if (swaggerPolymorphicSchema is null)
                return operationContext;

            var assemblyMarkers = swaggerPolymorphicSchema.AssemblyMarkers;
            var derivedTypes = TallarelOperationHelper.GetNoAbstractDerivedTypes(swaggerPolymorphicSchema.BaseResponseType,
                assemblyMarkers.Select(type => type.Assembly).Distinct().ToArray());

            // Response keys are the numeric status as text: HttpStatusCode.OK gives '200'. resp is
            // null when no such response exists yet.
            var existingResponse = operationContext.OperationDescription.Operation
                .Responses.TryGetValue($"{(int) swaggerPolymorphicSchema.StatusCode}", out var resp);
            // ReSharper disable once UnusedVariable
            var baseTypeSchema = TallarelOperationHelper.GetOrCreateSchema(operationContext, swaggerPolymorphicSchema.BaseResponseType);

            var schema = new JsonSchema();

            foreach (var type in derivedTypes)
            {
                var typeSchema = TallarelOperationHelper.GetOrCreateSchema(operationContext, type);

                typeSchema.Title = type.Name;
                typeSchema.Description = $"type: '{type.Name}'";
                // the JsonInheritanceAttribute attribue has been used
                if (typeSchema.ActualProperties.TryGetValue("type", out var property))
                {
                    property.Enumeration.Clear();
                    property.Enumeration.Add(TallarelOperationHelper.MapTypeProperty(type.Name));
                }
                // the polymorphism deserialization has been used
                else
                {
                    if (typeSchema.Properties.TryGetValue("type", out var typeProperty))
                    {
                        typeProperty.Enumeration.Clear();
                        typeProperty.Enumeration.Add(TallarelOperationHelper.MapTypeProperty(type.Name));
                    }
                }

                schema.OneOf.Add(typeSchema);
            }

            // A missing response is created. An existing one keeps its other settings, but its
            // description becomes the base type name and its schema is replaced.
            if (resp is null)
                operationContext.OperationDescription.Operation.Responses.Add(
                    $"{(int) swaggerPolymorphicSchema.StatusCode}", new OpenApiResponse
                    {
                        Description = swaggerPolymorphicSchema.BaseResponseType.Name,
                        Schema = schema
                    });
            else
            {
                resp.Description = swaggerPolymorphicSchema.BaseResponseType.Name;
                resp.Schema = schema;
            }

            return operationContext;
        }

        /// <summary>
        /// Sets Default on each operation parameter whose name exactly matches a
        /// SwaggerDefaultValue attribute. If two attributes name the same parameter, the first
        /// returned wins; unmatched parameters keep their default.
        /// </summary>
        public static OperationProcessorContext ProcessDefaultValue(this OperationProcessorContext operationContext)
        {
            var swaggerDefaultValues =
                operationContext.MethodInfo.GetCustomAttributes<SwaggerDefaultValue>().ToArray();
            foreach (var parameter in operationContext.OperationDescription.Operation.Parameters)
            {
                var defaultValueAttr =
                    swaggerDefaultValues.FirstOrDefault(da => da.ParameterName == parameter.Name);
                if (defaultValueAttr is object)
                    parameter.Default = defaultValueAttr.ParameterValue;
            }

            return operationContext;
        }

        /// <summary>
        /// Only the first method parameter with FromBodyAndUriAttribute counts. All query
        /// parameters are dropped, and one required body parameter carrying that parameter's schema
        /// is added.
        /// </summary>
        public static OperationProcessorContext ProcessFromBodyAndUriAttribute(this OperationProcessorContext operationContext)
        {
            var attributeParameter =
                operationContext.MethodInfo.GetParameters().FirstOrDefault(p =>
                    p.GetCustomAttribute<FromBodyAndUriAttribute>() is object);
            if (attributeParameter == null)
                return operationContext;

            var parameters = operationContext.OperationDescription.Operation.Parameters;
            // Iterating from the end keeps indices valid while removing. A forward loop would skip
            // the entry after each removal, e.g. the second of two adjacent query parameters.
            for (var i = parameters.Count - 1; i >= 0; i--)
                if (parameters[i].Kind == OpenApiParameterKind.Query)
                    parameters.RemoveAt(i);
            parameters.Add(new OpenApiParameter
            {
                Name = attributeParameter.Name,
                IsRequired = true,
                Kind = OpenApiParameterKind.Body,
                Schema = TallarelOperationHelper.GetOrCreateSchema(operationContext, attributeParameter.ParameterType)
            });
            return operationContext;
        }

        public static OperationProcessorContext ProcessDeferredFromBodyAndUriAttribute(
            this OperationProcessorContext operationContext)
        {
            // Only the first parameter with DeferredFromBodyAndUriAttribute is handled; query
            // parameters are left as they are.
            var attributeParameter = operationContext.MethodInfo.GetParameters()
                .FirstOrDefault(p => p.GetCustomAttribute<DeferredFromBodyAndUriAttribute>() is object);
            if (attributeParameter == null)
                return operationContext;

            var attribute =
                attributeParameter.GetCustomAttribute<DeferredFromBodyAndUriAttribute>();
            var parameters = operationContext.OperationDescription.Operation.Parameters;
            // With acceptable types, the first existing body parameter is removed and one optional
            // body parameter per type is added, all sharing the name and each described by its
            // type name; two types give two body entries. Without them, a body parameter with no
            // schema is added, required unless the method parameter is optional.
            if (attribute.AcceptableTypes != null && attribute.AcceptableTypes.Length > 0)
            {
                var body =
                    parameters.FirstOrDefault(op => op.Kind == OpenApiParameterKind.Body);
                if (body is object)
                    parameters.Remove(body);

                foreach (var type in attribute.AcceptableTypes)
                    parameters.Add(new OpenApiParameter
                    {
                        Name = attributeParameter.Name,
                        IsRequired = false,
                        Kind = OpenApiParameterKind.Body,
                        Schema = TallarelOperationHelper.GetOrCreateSchema(operationContext, type),
                        Description = type.Name
                    });
            }
            else
                parameters.Add(new OpenApiParameter
                {
                    Name = attributeParameter.Name,
                    IsRequired = !attributeParameter.IsOptional,
                    Kind = OpenApiParameterKind.Body
                });

            return operationContext;
        }

        /// <summary>
        /// Reads SwaggerVariantResponseAttribute from the method only (inherit false) and handles
        /// each status-code group separately.
        /// </summary>
        public static OperationProcessorContext ProcessVariantResponse(this OperationProcessorContext operationContext)
        {
            var swaggerVariantResponses = operationContext.MethodInfo
                .GetCustomAttributes(typeof(SwaggerVariantResponseAttribute), false).Cast<SwaggerVariantResponseAttribute>().ToArray();
            if (swaggerVariantResponses.Any())
            {
                var operation = operationContext.OperationDescription.Operation;

                foreach (var responses in swaggerVariantResponses.GroupBy(g => g.StatusCode))
                {
                    var statusCode = $"{(int) responses.Key}";
                    var schema = new JsonSchema();
                    // An existing response lends its schema as the starting point, with Format
                    // cleared and all content types removed. When the status code has no response
                    // and a 200 response exists, the 200 response is removed, so a variant for 201
                    // replaces the default 200.
                    if (operation.Responses.TryGetValue(statusCode, out var resp))
                    {
                        schema = resp.Schema;
                        schema.Format = null;
                        // delete any content type (ie application/json, application/octet-stream, application/msword...)
                        // we want to always send a json
                        resp.Content.Clear();
                    }
                    else if (operation.Responses.ContainsKey($"{(int) HttpStatusCode.OK}"))
                        // remove response 200 if a variant is declared for it
                        operation.Responses.Remove($"{(int) HttpStatusCode.OK}");
                    
                    // if only one VariantResponse, we process like it is the native type of the operation
                    if (responses.Count() == 1)
                    {
                        // direct response type
                        var variantResponse = responses.First();
                        // A single variant replaces the starting schema outright with the type's
                        // schema. Nullable, title and description are set only when requested or
                        // empty.
                        schema = TallarelOperationHelper.GetOrCreateSchema(operationContext, variantResponse.VariantResponseType);
                        if (variantResponse.IsNullable)
                            schema.IsNullableRaw = true;
                        if (string.IsNullOrEmpty(schema.Title))
                            schema.Title = variantResponse.VariantResponseType.Name;
                        if (string.IsNullOrEmpty(schema.Description))
                            schema.Description = variantResponse.Description;
                        schema.AdjustToSelfRequirementsForGetModel(variantResponse.VariantResponseType);
                    }
                    else
                    {
                        // Several variants are appended as oneOf branches to the starting schema,
                        // which is the existing response's schema when there was one. For example,
                        // two variants for 400 give a 400 response with two oneOf entries.
                        foreach (var variantResponse in responses)
                        {
                            var typeSchema =
                                TallarelOperationHelper.GetOrCreateSchema(operationContext, variantResponse.VariantResponseType);
                            if (string.IsNullOrEmpty(typeSchema.Title))
                                typeSchema.Title = variantResponse.VariantResponseType.Name;
                            if (string.IsNullOrEmpty(typeSchema.Description))
                                typeSchema.Description = variantResponse.Description;
                            if (variantResponse.IsNullable)
                                typeSchema.IsNullableRaw = true;
                            // Each variant schema is walked with its own CLR type, so referenced
                            // properties can be matched to reflected property types.
                            typeSchema.AdjustToSelfRequirementsForGetModel(variantResponse.VariantResponseType);
                            schema.OneOf.Add(typeSchema);
                        }
                    }

                    // A new status code gets a fresh response holding only the schema; an existing
                    // response just has its schema reassigned.
                    if (resp is null)
                        operation.Responses.Add(statusCode, new OpenApiResponse
                        {
                            Schema = schema
                        });
                    else
                        resp.Schema = schema;
                }
            }

            return operationContext;
        }
    }
}
