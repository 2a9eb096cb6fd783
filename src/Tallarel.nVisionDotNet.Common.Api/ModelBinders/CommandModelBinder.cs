/*
 * Binds a command in three steps: it reads the request body, builds a default instance when the
 * body gave no model, and then lets the complex-object binder fill the rest from other request
 * values.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

internal class CommandModelBinder(
    IModelBinder bodyModelBinder,
    IModelBinder complexObjectModelBinder)
    : IModelBinder
{
    private readonly IModelBinder _bodyModelBinder = bodyModelBinder;
    private readonly IModelBinder _complexObjectModelBinder = complexObjectModelBinder;

    // https://stackoverflow.com/questions/48005491/how-to-bind-a-aspnet-core-web-api-model-using-default-constructor-values
    public async Task BindModelAsync(ModelBindingContext bindingContext)
    {
        await _bodyModelBinder.BindModelAsync(bindingContext);

        // The body result is copied into Model so that the next binder works on that instance.
        if (bindingContext.Result.IsModelSet)
        {
            bindingContext.Model = bindingContext.Result.Model;
        }

        // An empty body leaves Model null, so a fallback instance is created here.
        bindingContext.Model ??= CreateWithDefaultConstructorValues(bindingContext.ModelType);

        // Because Model is already set, the complex-object binder fills its properties instead of
        // constructing a new object.
        await _complexObjectModelBinder.BindModelAsync(bindingContext);
    }

    private static object CreateWithDefaultConstructorValues(Type type)
    {
        // The public constructor with the fewest parameters is chosen.
        var constructor = type.GetConstructors()
            .OrderBy(c => c.GetParameters().Length)
            .FirstOrDefault();

        if (constructor is null)
        {
            throw new InvalidOperationException($"No public constructor found for {type.FullName}");
        }

        // Value-type arguments get their default and reference types get null, so a (int id,
        // string name) constructor is called as (0, null).
        var constructorParameters = constructor
            .GetParameters()
            .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
            .ToArray();

        return constructor.Invoke(constructorParameters);
    }
}
