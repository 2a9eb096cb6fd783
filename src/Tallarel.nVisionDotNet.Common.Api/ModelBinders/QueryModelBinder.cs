/*
 * Binds query types by flattening the query string, including JSON-valued parameters, into a
 * dictionary. It then layers value providers over that dictionary and lets the wrapped complex
 * object binder build the object.
 */
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.Api.ModelBinders.ValueProviders;
using Microsoft.AspNetCore.Mvc.ModelBinding;


namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

/// <summary>
/// Custom model binder that combines GenericQuery and HttpRequest, mapping their properties based on a custom convention.
/// </summary>
internal class QueryModelBinder(IModelBinder complexObjectModelBinder) : IModelBinder {
    public async Task BindModelAsync(ModelBindingContext bindingContext) {
        bindingContext.BindingSource = null;
        if (!QueryKeyConverter.TryToExtractToDictionary(
            bindingContext.HttpContext.Request.Query,
            bindingContext.ModelMetadata,
            out var dictionary)) {
            // On a parse failure the error is recorded under the model name, and the inner binder
            // is never called.
            bindingContext.ModelState.AddModelError(bindingContext.ModelName, "Failed to parse query parameters.");
            bindingContext.Result = ModelBindingResult.Failed();

            return;
        }

        // The dictionary is consulted first and falls back to the original provider. The
        // null-string wrapper is placed outermost so it sees values from both.
        bindingContext.ValueProvider = new DictionaryNestedValueProvider(
            ((DefaultModelBindingContext)bindingContext).OriginalValueProvider, dictionary);
        bindingContext.ValueProvider =
            new NullStringToNullValueProvider(bindingContext.ValueProvider, bindingContext.ModelMetadata);

        await complexObjectModelBinder.BindModelAsync(bindingContext);
    }
}
