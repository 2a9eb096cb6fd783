// Stand-in for MicroElements.Swashbuckle.FluentValidation.AspNetCore (not served here): applies the
// FluentValidation rules of a model to its Swagger schema, as the Web API's Program.Main asks with
// AddFluentValidationRulesToSwagger. Rules read: not null / not empty (required) and length.
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace MicroElements.Swashbuckle.FluentValidation.AspNetCore;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddFluentValidationRulesToSwagger(this IServiceCollection services)
        => services.Configure<SwaggerGenOptions>(options => options.SchemaFilter<FluentValidationRules>());
}

public sealed class FluentValidationRules(IServiceProvider serviceProvider) : ISchemaFilter
{
    public void Apply(IOpenApiSchema schema, SchemaFilterContext context)
    {
        if (schema is not OpenApiSchema target || target.Properties is null)
        {
            return;
        }

        using var scope = serviceProvider.CreateScope();
        if (scope.ServiceProvider.GetService(typeof(IValidator<>).MakeGenericType(context.Type)) is not IValidator validator)
        {
            return;
        }

        foreach (var member in validator.CreateDescriptor().GetMembersWithValidators())
        {
            var name = target.Properties.Keys.FirstOrDefault(x => string.Equals(x, member.Key, StringComparison.OrdinalIgnoreCase));
            if (name is null)
            {
                continue;
            }

            // Only not null, not empty and length rules are mapped; the library also maps rules
            // such as regular expressions, email and comparisons, which are ignored here.
            foreach (var (component, _) in member)
            {
                if (component is INotNullValidator or INotEmptyValidator)
                {
                    target.Required ??= new HashSet<string>();
                    target.Required.Add(name);
                }

                if (component is ILengthValidator length && target.Properties[name] is OpenApiSchema property)
                {
                    if (length.Max > 0) property.MaxLength = length.Max;
                    if (length.Min > 0) property.MinLength = length.Min;
                }
            }
        }
    }
}
