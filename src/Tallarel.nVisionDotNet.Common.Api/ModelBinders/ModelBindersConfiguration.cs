using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;

namespace Tallarel.nVisionDotNet.Common.Api.ModelBinders;

public static class ModelBindersConfiguration {
    /// <summary>
    /// MVC asks providers in list order and uses the first non-null binder, so these custom
    /// providers must sit ahead of the built-in ones they wrap.
    /// </summary>
    public static MvcOptions AddCustomModelBinders(this MvcOptions options) {
        // The command provider is placed just before the BodyModelBinderProvider and receives both
        // that provider and the ComplexObjectModelBinderProvider instance to delegate to.
        options.InsertBefore<BodyModelBinderProvider, ComplexObjectModelBinderProvider>(
            (bodyModelBinderProvider, complexObjectModelBinderProvider) => new CommandModelBinderProvider(bodyModelBinderProvider, complexObjectModelBinderProvider));

        // The query provider sits directly before the ComplexObjectModelBinderProvider, so query
        // model types reach it first and every other complex type falls through.
        options.InsertBefore<ComplexObjectModelBinderProvider>(
            provider => new QueryModelBinderProvider(provider));

        // Conventions run once at startup and set binding sources on action parameters before any
        // binder is chosen.
        options.Conventions.Add(new CommandBindingSourceConvention());
        options.Conventions.Add(new QueryBindingSourceConvention());

        return options;
    }

    /// <summary>
    /// Inserts one or more custom model binder providers immediately before the registered provider of the specified type.
    /// </summary>
    /// <remarks>
    /// Use this method to ensure that custom model binder providers are executed in a specific order relative to
    /// existing providers. This can be useful when customizing model binding behavior in MVC applications.
    /// </remarks>
    /// <typeparam name="T">The type of model binder provider before which the custom providers will be inserted. Must implement IModelBinderProvider.</typeparam>
    /// <param name="options">The MvcOptions instance containing the collection of model binder providers to modify.</param>
    /// <param name="providers">An array of custom model binder providers to insert before the provider of type T. Cannot be null.</param>
    private static void InsertBefore<T>(this MvcOptions options, params IModelBinderProvider[] providers) where T : class,
        IModelBinderProvider
        => options.InsertBefore<T>(providers
            .Select<IModelBinderProvider, Func<T, IModelBinderProvider>>(provider => _ => provider)
            .ToArray());

    /// <summary>
    /// Inserts one or more custom model binder providers into the options collection immediately before a provider of
    /// the specified type.
    /// </summary>
    /// <remarks>
    /// This method is typically used to influence the order in which model binder providers are evaluated. Use it
    /// when you need custom binder providers to take precedence over specific built-in or
    /// previously registered providers. The method searches for the first matching provider of type T and inserts the
    /// factories immediately before it; if no such provider exists, an exception is thrown.
    /// </remarks>
    /// <typeparam name="T">The type of model binder provider before which the custom providers will be inserted. Must implement IModelBinderProvider.</typeparam>
    /// <param name="options">The MvcOptions instance containing the collection of model binder providers to modify.</param>
    /// <param name="providerFactories">An array of factory functions that create IModelBinderProvider instances to be inserted before the specified provider
    /// type.</param>
    private static void InsertBefore<T>(this MvcOptions options,
        params Func<T, IModelBinderProvider>[] providerFactories) where T : class, IModelBinderProvider {
        // First() throws if no provider of type T is registered, which makes startup fail rather
        // than silently skip the insertion.
        var provider = options.ModelBinderProviders.OfType<T>().First();
        var index = options.ModelBinderProviders.IndexOf(provider);

        // Every factory is inserted at the same index, so they end up in reverse order. For
        // factories A and B with T at 3, the order becomes B(3), A(4), T(5).
        foreach (var factory in providerFactories)
            options.ModelBinderProviders.Insert(index, factory(provider));
    }

    private static void InsertBefore<T, T1>(this MvcOptions options,
        params Func<T, T1, IModelBinderProvider>[] providerFactories)
        where T : class, IModelBinderProvider
        where T1 : class, IModelBinderProvider {
        // The T1 instance is looked up once and captured by every wrapped factory.
        var foundModelBinderProvider = options.ModelBinderProviders.OfType<T1>().First();

        var providers = providerFactories
            .Select<Func<T, T1, IModelBinderProvider>, Func<T, IModelBinderProvider>>(providerFactory =>
                provider => providerFactory(provider, foundModelBinderProvider))
            .ToArray();

        options.InsertBefore(providers);
    }
}
