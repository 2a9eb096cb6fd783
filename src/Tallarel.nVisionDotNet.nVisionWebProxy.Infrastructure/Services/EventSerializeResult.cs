/*
 * Result of serializing one event; every value must be set at initialization.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;

public struct EventSerializeResult
{
    public required string Payload { get; init; }
    public required string NVisionFullTypeName { get; init; }
    public required NVisionWebModule Module { get; init; }
}
