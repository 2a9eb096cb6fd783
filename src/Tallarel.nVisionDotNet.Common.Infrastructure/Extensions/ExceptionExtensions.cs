/*
 * Classifies exceptions for retry and conflict handling by walking their inner-exception chains to
 * a fixed depth. IsTransient decides whether retrying may succeed: listed types fail at once,
 * specific types get their own rules, and other exceptions defer to their inner exception.
 * IsConcurrencyConflict looks for a concurrency failure or a unique-key violation in the chain.
 */
using System.Data.Common;
using System.Text.Json;
using System.Xml;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;

public static class ExceptionExtensions
{
    private const int MaxNestingLevelForExceptions = 5;
    
    /// <summary>
    /// Matched by exact runtime type, so subclasses are not covered; for example,
    /// ObjectDisposedException is not listed and falls through to the switch below.
    /// </summary>
    private static readonly HashSet<Type> NonTransientExceptionTypes =
    [
        typeof(ArgumentException),
        typeof(ArgumentNullException),
        typeof(ArgumentOutOfRangeException),
        typeof(InvalidOperationException),
        typeof(NotSupportedException),
        typeof(FormatException),
        typeof(UnauthorizedAccessException),
        typeof(System.Security.SecurityException),
        typeof(FileNotFoundException),
        typeof(DirectoryNotFoundException),
        typeof(PathTooLongException),
        typeof(JsonException),
        typeof(XmlException),
        typeof(ValidationException)
    ];
    
    public static bool IsTransient(this Exception exception) =>
        exception.IsTransient(currentLevel: 0);
    
    public static bool IsConcurrencyConflict(this Exception exception)
    {
        const string uniqueKeyViolationErrorCode = "23505";
        
        var currentException = exception;
        // Checks at most six exceptions, levels 0 through 5, the same depth that IsTransient
        // inspects; 23505 is the standard SQLSTATE for a unique violation.
        for (var iteration = 0; currentException is not null && iteration <= MaxNestingLevelForExceptions; iteration++)
        {
            if (currentException is DbUpdateConcurrencyException or DbException { SqlState: uniqueKeyViolationErrorCode })
            {
                return true;
            }

            currentException = currentException.InnerException;
        }
        return false;
    }
    
    private static bool IsTransient(this Exception exception, int currentLevel)
    {
        // Past level 5 the answer defaults to transient, so an overly deep chain is retried.
        if (currentLevel > MaxNestingLevelForExceptions)
        {
            return true;
        }
        
        if (NonTransientExceptionTypes.Contains(exception.GetType()))
        {
            return false;
        }
        
        // An exception with no inner exception counts as transient, and so does an empty
        // AggregateException, since All over no items is true.
        return exception switch
        {
            TransientException transientException => transientException.IsTransient,
            HttpRequestException httpEx => httpEx.IsTransientHttpRequestException(), 
            DbException dbEx => dbEx.IsTransientDbException(), 
            DbUpdateConcurrencyException => true,
            AggregateException aggregateEx => aggregateEx.Flatten().InnerExceptions.All(e => e.IsTransient(currentLevel + 1)),
            _ => exception.InnerException == null || exception.InnerException.IsTransient(currentLevel + 1),
        };
    }
}
