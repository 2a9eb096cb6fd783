/*
 * Validation error payload: a detail message plus arrays of error messages keyed by string.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Responses;

public class ValidationExceptionResponse
{
    public required string Detail { get; set; }
    public required IDictionary<string, string[]> Errors { get; set; }
}
