/*
 * Extensions that hand a response's error to a callback; both methods continue when the callback
 * returns, so any throw on error must come from the callback.
 */
using System;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Common;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Extensions
{
    public static class GenericResponseExtensions
    {
        /// <summary>
        /// With a null response or a null Error, the callback is not called; otherwise it receives
        /// the error value.
        /// </summary>
        public static void ThrowIfError<TError>(this GenericResponse<TError> genericResponse, Action<TError> onErrorAction) where TError : struct
        {
            if (genericResponse != null)
            {
                if (genericResponse.Error != null)
                {
                    onErrorAction(genericResponse.Error.Value);
                }
            }
        }

        public static TResult GetResult<TError, TResult>(this GenericResponse<TError, TResult> genericResponse, Action<TError> onErrorAction) where TError : struct
        {
            if (genericResponse != null)
            {
                if (genericResponse.Error != null)
                {
                    onErrorAction(genericResponse.Error.Value);
                }
            }

            // This check comes after the error step, so a null response skips the callback and
            // throws here.
            if (genericResponse == null) throw new ArgumentNullException(nameof(genericResponse));

            var response = genericResponse.Result;
            // A null Result throws with the parameter name Result; for a value-type TResult such
            // as int, Result cannot be null, so an unset result returns 0 instead of throwing.
            return response ?? throw new ArgumentNullException(nameof(genericResponse.Result));
        }
    }
}
