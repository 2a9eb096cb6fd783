/*
 * Converts values to and from JSON text, either by generic type argument or by a Type given at run
 * time.
 */
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Common.App.Json;

public interface IJsonPolymorphicSerializer
{
    string Serialize<TValue>(TValue value);
    string Serialize(object value, Type inputType);
    TValue? Deserialize<TValue>([StringSyntax("Json")] string json);
    object? Deserialize([StringSyntax("Json")] string json, Type returnType);
}
