using Tallarel.nVisionDotNet.Common.App.Extensions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

/// <summary>
/// A model binder provider that determines whether a specific model binder should be applied
/// and returns the appropriate binder if applicable.
/// </summary>
internal class QueryModelBinderProvider(ComplexObjectModelBinderProvider complexObjectModelBinderProvider)
    : IModelBinderProvider {
    private static bool ShouldApply(ModelBinderProviderContext context) =>
        context.Metadata.ModelType.IsGenericQueryType();

    /// <summary>
    /// Returns null for non-query types, and when the complex provider supplies no binder, so the
    /// next provider in the list handles the model. Otherwise the complex binder is wrapped, so
    /// that property-by-property binding is reused.
    /// </summary>
    public IModelBinder? GetBinder(ModelBinderProviderContext context) {
        if (ShouldApply(context)) {
            var telemetryBinder = complexObjectModelBinderProvider.GetBinder(context);
            if (telemetryBinder is not null)
                return new QueryModelBinder(telemetryBinder);
        }

        return null;
    }
}
