/*
 * Error envelopes: the plain one holds a text error, and the generic ones hold a nullable struct
 * error, where null means no error, plus an optional result.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common
{
    public class GenericResponse
    {
        public string? Error { get; set; }
    }

    public class GenericResponse<TError> where TError : struct
    {
        public TError? Error { get; set; }
    }

    public class GenericResponse<TError, TResult> : GenericResponse<TError> where TError : struct
    {
        public TResult? Result { get; set; }
    }
}
