/*
 * Wraps either an error enum value or a result, with extension methods that throw a caller-chosen
 * exception for the error or hand back the result.
 */
using System;

namespace Tallarel.Helpdesk.Users.Results
{
    public class ResultOrError<TError> where TError : struct
    {
        /// <summary>
        /// If not null second generic param is not filled
        /// </summary>
        public TError? Error { get; set; }        
    }

    public class ResultOrError<TError, TResult> : ResultOrError<TError> where TError : struct
    {
        public TResult Result { get; set; }
    }

    public static class ResultOrErrorExtensions
    {
        public static TResult ThrowOrGetResult<TError, TResult>(
            this ResultOrError<TError, TResult> resultOrError,
            Func<TError, Exception> getException) where TError : struct
        {
            // ThrowIfError ignores a null argument, so a null input falls through to the
            // ArgumentNullException below.
            resultOrError.ThrowIfError(getException);

            if (resultOrError == null)
                throw new ArgumentNullException("resultOrError");

            return resultOrError.Result;
        }

        public static void ThrowIfError<TError>(
            this ResultOrError<TError> resultOrError,
            Func<TError, Exception> getException) where TError : struct
        {
            // A set Error wins: getException turns it into an exception, which is thrown here.
            // When there is no error, nothing happens.
            if (resultOrError != null && resultOrError.Error != null)
                throw getException(resultOrError.Error.Value);
        }
    }
}
