/*
 * Error payload that is generic over the code type and the data type. The subclasses fix the data
 * to object and then the code to CommonErrorCode.
 */
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Common.Contracts.Responses;

public class ErrorResponse<TErrorCode, TData>
{
    public string? Detail { get; init; }
    public TErrorCode Code { get; init; }

    /// <summary>
    /// Get-only mirror of Code, so it is written out under "Reason" but skipped when reading JSON
    /// back.
    /// </summary>
    [JsonPropertyName("Reason")]
    public TErrorCode Reason => Code;

    public TData? Data { get; init; }
}

public class ErrorResponse<TErrorCode>: ErrorResponse<TErrorCode, object>
{
}

public class ErrorResponse: ErrorResponse<CommonErrorCode>
{
}
