/*
 * Minimal error payload carrying only an optional detail message.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Responses;

public class SimpleErrorResponse
{
    public string? Detail { get; init; }
}
