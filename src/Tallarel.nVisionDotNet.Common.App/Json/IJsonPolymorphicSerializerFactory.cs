/*
 * Builds serializers from caller-adjusted JsonSerializerOptions or from a default configuration.
 */
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Common.App.Json;

public interface IJsonPolymorphicSerializerFactory
{
    IJsonPolymorphicSerializer Create(Action<JsonSerializerOptions> options);
    IJsonPolymorphicSerializer CreateWithDefaultConfiguration();
}
