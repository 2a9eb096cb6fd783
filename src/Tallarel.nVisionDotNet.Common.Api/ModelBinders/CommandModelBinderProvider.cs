/*
 * Gives command types a CommandModelBinder made from the binders that the body provider and the
 * complex-object provider return for the same context.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

internal class CommandModelBinderProvider(BodyModelBinderProvider bodyModelBinderProvider, ComplexObjectModelBinderProvider complexObjectModelBinderProvider)
    : IModelBinderProvider
{
    private static bool ShouldApply(ModelBinderProviderContext context)
        => context.Metadata.ModelType.IsCommandType();

    public IModelBinder? GetBinder(ModelBinderProviderContext context)
    {
        if (ShouldApply(context))
        {
            var bodyBinder = bodyModelBinderProvider.GetBinder(context);
            var complexTypeBinder = complexObjectModelBinderProvider.GetBinder(context);
            // If either inner binder is missing, null is returned, so the next provider in the
            // list is tried.
            if (bodyBinder != null && complexTypeBinder != null)
            {
                return new CommandModelBinder(bodyBinder, complexTypeBinder);
            }
        }

        return null;
    }
}
