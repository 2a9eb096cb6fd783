/*
 * Registers endpoint discovery and Swagger document generation with a fixed set of options and
 * filters, then passes the options to the caller's callback. After that callback it sets the rule
 * that places each action in a document, loads the XML comment files and declares a bearer-token
 * header scheme that every operation requires.
 */
using Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using JetBrains.Annotations;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions.DependencyInjection;

[PublicAPI]
public static class ServiceCollectionExtensions
{
  public static IServiceCollection AddSwaggerAndConfigure(
    this IServiceCollection services,
    Action<SwaggerGenOptions> setupModulesAction)
  {
    services.AddEndpointsApiExplorer();
    services.AddSwaggerGen(options =>
    {
      options.EnableAnnotations();
      options.UseOneOfForPolymorphism();
      options.DescribeAllParametersInCamelCase();
      options.SupportNonNullableReferenceTypes();
      options.NonNullableReferenceTypesAsRequired();

      options.OperationFilter<ForbiddenResponsesOperationFilter>();
      options.OperationFilter<RemoveEmptyQueryParametersOperationFilter>();
      options.OperationFilter<DeepObjectOperationFilter>();
      options.OperationFilter<UnauthorizedResponsesOperationFilter>();
      options.OperationFilter<RemovePropertiesDuplicatedInPathOperationFilter>();
      options.OperationFilter<CultureOperationFilter>();
      options.OperationFilter<OperationIdFilter>();
      options.SchemaFilter<MakeNullableRequiredSchemaFilter>();
      // The same class is also a document filter. Its operation pass records request-body
      // properties that duplicate path parameters, and this pass strips them from the shared
      // component schemas.
      options.DocumentFilter<RemovePropertiesDuplicatedInPathOperationFilter>();

      setupModulesAction(options);

      // This is set after the caller's callback, so it replaces any inclusion predicate the
      // callback set. An action appears only in the document whose name equals its controller's
      // module name, and endpoints not backed by a controller action are left out of every
      // document.
      options.DocInclusionPredicate((docName, apiDesc) =>
      {
        if (apiDesc.ActionDescriptor is ControllerActionDescriptor controllerActionDescriptor)
        {
          string modName = ModuleNameProvider.GetModuleName(controllerActionDescriptor.ControllerTypeInfo);
          return docName == modName;
        }

        return false;
      });

      // load all xml files placed in the directory with the main DLL
      var dir = new DirectoryInfo(AppContext.BaseDirectory);
      // Every XML file in the base directory is loaded; the true argument also uses controller
      // class comments as tag descriptions.
      foreach (var fileInfo in dir.EnumerateFiles("*.xml"))
        options.IncludeXmlComments(fileInfo.FullName, true);

      options.AddSecurityDefinition("Bearer",
        new OpenApiSecurityScheme
        {
          Description =
            "Authorization header using the Bearer scheme. \r\n\r\n Enter 'Bearer' [space] and then your token in the text input below.\r\n\r\nExample: \"Bearer 1safsfsdfdfd\"",
          Name = "Authorization",
          In = ParameterLocation.Header,
          Type = SecuritySchemeType.ApiKey,
          Scheme = "Bearer"
        });
      // An empty scope list applies the Bearer scheme to every operation in each document.
      options.AddSecurityRequirement(document => new OpenApiSecurityRequirement
      {
        [new OpenApiSecuritySchemeReference("Bearer", document)] = []
      });
    });

    return services;
  }
}
