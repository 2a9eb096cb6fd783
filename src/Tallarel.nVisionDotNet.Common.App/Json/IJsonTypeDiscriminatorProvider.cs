/*
 * Maps a type to the discriminator string that marks it in JSON.
 */
namespace Tallarel.nVisionDotNet.Common.App.Json;

public interface IJsonTypeDiscriminatorProvider
{
    string GetTypeDiscriminator(Type type);
}
