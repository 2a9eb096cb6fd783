/*
 * Supplies the JsonSerializerOptions used for polymorphic serialization.
 */
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Common.App.Json;

public interface IJsonPolymorphicSerializerOptionsProvider
{
    JsonSerializerOptions GetJsonSerializerOptions();
}
