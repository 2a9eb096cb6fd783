/*
 * Result wrappers in which a set Error marks failure: a string error, a nullable struct error, or
 * a nullable error together with a Result. The extensions turn a set error into an exception built
 * by the caller's factory.
 */
using System;

namespace Tallarel.Core.Domain.Model.Courier.Results {
    public class ResultOrError {
        public string Error { get; set; }
    }
    public class ResultOrError<TError> where TError : struct {
        public TError? Error { get; set; }
    }
    public class ResultOrError<TError, TResult> : ResultOrError<TError> where TError : struct {
        public TResult Result { get; set; }
    }

    public static class ResultOrErrorExtensions {
        public static void ThrowIfError<TError>(this ResultOrError<TError> resultOrError, Func<TError,Exception> getException)
            where TError : struct {
            // A null wrapper counts as having no error here.
            if(resultOrError == null) {
                return;
            }
            if(resultOrError.Error.HasValue) {
                throw getException(resultOrError.Error.Value);
            }
        }
        public static TResult ThrowOrGetResult<TError, TResult>(
            this ResultOrError<TError,TResult> resultOrError, 
            Func<TError, Exception> getException
        ) where TError : struct {
            // The error check runs first, so a null wrapper gets through ThrowIfError and then
            // raises ArgumentNullException.
            resultOrError.ThrowIfError(getException);
            return resultOrError == null
                ? throw new ArgumentNullException(nameof(resultOrError))
                : resultOrError.Result;
        }
    }
}
