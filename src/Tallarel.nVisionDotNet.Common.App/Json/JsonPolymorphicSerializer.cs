/*
 * Sets up System.Text.Json so a base type marked [JsonDerivableType] is written and read as its
 * concrete subtype. JsonPolymorphicTypeProvider finds the subtypes in the configured assemblies
 * and JsonTypeDiscriminatorProvider names each one. JsonPolymorphicTypeResolver then puts both
 * into the base type's polymorphism options. The options provider builds fresh serializer options
 * around that resolver, and the factory wraps them, optionally customised, in a
 * JsonPolymorphicSerializer that forwards to JsonSerializer.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Options;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Json;

namespace Tallarel.nVisionDotNet.Common.App.Json;

/// <summary>
/// The assemblies whose types may stand for a [JsonDerivableType] base type in JSON.
/// </summary>
public class JsonPolymorphicConfiguration
{
    public HashSet<Assembly> Assemblies { get; } = [];

    public void AddAssemblies(IEnumerable<Assembly> assemblies) => Assemblies.UnionWith(assemblies);
}

public interface IJsonPolymorphicTypeResolver : IJsonTypeInfoResolver
{
}

internal sealed class JsonPolymorphicTypeProvider(IOptions<JsonPolymorphicConfiguration> configuration)
    : IJsonPolymorphicTypeProvider
{
    private readonly ConcurrentDictionary<Type, Type[]> _derivedTypes = new();

    /// <summary>
    /// GetOrAdd computes the list once per base type and keeps it, so an assembly added after the
    /// first lookup is not seen for that type. The scan keeps every assignable type of every
    /// assembly, except the base itself, open generics and types IsConcrete rejects.
    /// </summary>
    public IEnumerable<Type> GetDerivedTypes(Type baseType) => _derivedTypes.GetOrAdd(baseType, type =>
        configuration.Value.Assemblies
            .SelectMany(assembly => assembly.GetTypes())
            .Where(x => x != type && x.IsConcrete() && !x.IsOpenGeneric() && type.IsAssignableFrom(x))
            .ToArray());
}

internal sealed class JsonTypeDiscriminatorProvider : IJsonTypeDiscriminatorProvider
{
    public string GetTypeDiscriminator(Type type) => type.GetFriendlyTypeName();
}

/// <summary>
/// Writes a "$type" discriminator for every value whose declared type carries [JsonDerivableType],
/// and reads the concrete type back from it.
/// </summary>
internal sealed class JsonPolymorphicTypeResolver(
    IJsonPolymorphicTypeProvider typeProvider,
    IJsonTypeDiscriminatorProvider discriminatorProvider) : DefaultJsonTypeInfoResolver, IJsonPolymorphicTypeResolver
{
    public override JsonTypeInfo GetTypeInfo(Type type, JsonSerializerOptions options)
    {
        var typeInfo = base.GetTypeInfo(type, options);
        // The attribute is looked up without inheritance. A subtype of a marked base therefore
        // gets no polymorphism options unless it carries the attribute too, and a value serialized
        // under that subtype carries no discriminator.
        if (typeInfo.Kind != JsonTypeInfoKind.Object || !type.IsDefined(typeof(JsonDerivableTypeAttribute), false))
            return typeInfo;

        typeInfo.PolymorphismOptions = new JsonPolymorphismOptions();
        foreach (var derivedType in typeProvider.GetDerivedTypes(type))
        {
            typeInfo.PolymorphismOptions.DerivedTypes.Add(
                new JsonDerivedType(derivedType, discriminatorProvider.GetTypeDiscriminator(derivedType)));
        }

        return typeInfo;
    }
}

internal sealed class JsonPolymorphicSerializerOptionsProvider(IJsonPolymorphicTypeResolver typeResolver)
    : IJsonPolymorphicSerializerOptionsProvider
{
    /// <summary>
    /// Each call makes a new instance, so what one Create call changes does not reach other
    /// serializers. AllowOutOfOrderMetadataProperties lets a reader find the discriminator anywhere
    /// in the object, not only first.
    /// </summary>
    public JsonSerializerOptions GetJsonSerializerOptions() => new()
    {
        TypeInfoResolver = typeResolver,
        AllowOutOfOrderMetadataProperties = true,
    };
}

internal sealed class JsonPolymorphicSerializerFactory(IJsonPolymorphicSerializerOptionsProvider optionsProvider)
    : IJsonPolymorphicSerializerFactory
{
    public IJsonPolymorphicSerializer Create(Action<JsonSerializerOptions> options)
    {
        var serializerOptions = optionsProvider.GetJsonSerializerOptions();
        options(serializerOptions);
        return new JsonPolymorphicSerializer(serializerOptions);
    }

    public IJsonPolymorphicSerializer CreateWithDefaultConfiguration() =>
        new JsonPolymorphicSerializer(optionsProvider.GetJsonSerializerOptions());
}

internal sealed class JsonPolymorphicSerializer(JsonSerializerOptions options) : IJsonPolymorphicSerializer
{
    public string Serialize<TValue>(TValue value) => JsonSerializer.Serialize(value, options);

    /// <summary>
    /// The discriminator is written only when inputType is a marked base. In
    /// Serialize&lt;TValue&gt; the static TValue decides the same way.
    /// </summary>
    public string Serialize(object value, Type inputType) => JsonSerializer.Serialize(value, inputType, options);

    public TValue? Deserialize<TValue>(string json) => JsonSerializer.Deserialize<TValue>(json, options);

    public object? Deserialize(string json, Type returnType) => JsonSerializer.Deserialize(json, returnType, options);
}
