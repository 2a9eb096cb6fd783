/*
 * Provides guard helpers that test a value and throw a caller-chosen exception when the test
 * fails, and otherwise return normally. Most checks come in two forms. One builds the exception
 * through its parameterless constructor. The other calls a factory supplied by the caller, which
 * lets the exception carry a message or data. The methods keep no state. HasProperties builds its
 * exception differently, by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace Tallarel.Core.Domain
{
  public class Require
  {
    public static void AllNotEmpty<TException>(IEnumerable<string> candidates)
      where TException : Exception, new()
    {
      // A null or empty element fails. An empty sequence passes, and a null sequence makes Any
      // throw ArgumentNullException instead of TException.
      if (candidates.Any(c => string.IsNullOrEmpty(c)))
        throw new TException();
    }

    public static void AllNotEmpty<TException>(IEnumerable<string> candidates, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (candidates.Any(c => string.IsNullOrEmpty(c)))
        throw exceptionFactory();
    }

    /// <summary>
    /// This overload checks only for null, so empty strings pass. An IEnumerable&lt;string&gt;
    /// argument binds to the more specific string overload above.
    /// </summary>
    public static void AllNotEmpty<TException>(IEnumerable<object> candidates)
      where TException : Exception, new()
    {
      if (candidates.Any(c => c == null))
        throw new TException();
    }

    public static void AllNotEmpty<TException>(IEnumerable<object> candidates, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (candidates.Any(c => c == null))
        throw exceptionFactory();
    }

    /// <summary>
    /// Any exception from action, TException included, is replaced by the factory's result. The
    /// caught exception is handed to the factory so it can be kept as the inner exception.
    /// </summary>
    public static void DoesNotThrow<TException>(Action action, Func<Exception, TException> exceptionFactory)
      where TException : Exception
    {
      try
      {
        action();
      }
      catch (Exception ex)
      {
        throw exceptionFactory(ex);
      }
    }

    public static void Each<TSource, TException>(IEnumerable<TSource> candidates,
      params Func<TSource, bool>[] conditions)
      where TException : Exception, new()
    {
      // Conditions are tested in order on each candidate, and the first failing condition throws.
      // An empty candidates sequence passes.
      foreach (var candidate in candidates)
        if (conditions.Any(condition => !condition(candidate)))
          throw new TException();
    }

    public static void Each<TSource, TException>(IEnumerable<TSource> candidates, Func<TException> exceptionFactory,
      params Func<TSource, bool>[] conditions)
      where TException : Exception
    {
      foreach (var candidate in candidates)
        if (conditions.Any(condition => !condition(candidate)))
          throw exceptionFactory();
    }

    /// <summary>
    /// Zero fails as well as negatives: 0 and -5 throw, while 1 passes.
    /// </summary>
    public static void GreaterThenZero<TException>(int number) where TException : Exception, new()
    {
      if (number <= 0)
        throw new TException();
    }

    public static void GreaterThenZero<TException>(int number, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (number <= 0)
        throw exceptionFactory();
    }

    /// <summary>
    /// The exception is built by reflection with the missing property name as its only argument.
    /// TException therefore also needs a public constructor taking one string, or Activator throws
    /// MissingMethodException.
    /// </summary>
    public static void HasProperties<TException>(object @object, params string[] properties)
      where TException : Exception, new()
    {
      // Both guards throw ArgumentNullException rather than TException, with the given text passed
      // as the parameter name.
      if (@object == null)
        throw new ArgumentNullException("\"object\" cannot be null");
      if (properties == null || !properties.Any())
        throw new ArgumentNullException("\"properties\" connot be null or empty");
      foreach (var property in properties)
        if (@object.GetType().GetProperty(property) == null)
          throw (TException) Activator.CreateInstance(typeof(TException), property);
    }

    public static void IsEmail<TException>(string candidate) where TException : Exception, new()
    {
      if (string.IsNullOrEmpty(candidate))
        throw new TException();
      // The empty check runs first because MailAddress rejects null and empty text with exceptions
      // other than FormatException.
      try
      {
        // The address object is discarded, since only whether the text parses matters. A
        // FormatException becomes TException, and other exceptions pass through unchanged.
        new MailAddress(candidate);
      }
      catch (FormatException)
      {
        throw new TException();
      }
    }

    public static void IsEmail<TException>(string candidate, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (string.IsNullOrEmpty(candidate))
        throw exceptionFactory();
      try
      {
        new MailAddress(candidate);
      }
      catch (FormatException)
      {
        throw exceptionFactory();
      }
    }

    public static void IsEmpty<TSource, TException>(IEnumerable<TSource> colletion)
      where TException : Exception, new()
    {
      // A null collection counts as empty and passes; only a sequence with at least one item
      // throws.
      if (colletion != null && colletion.Any())
        throw new TException();
    }

    public static void IsEmpty<TSource, TException>(IEnumerable<TSource> colletion, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (colletion != null && colletion.Any())
        throw exceptionFactory();
    }

    public static void IsFalse<TException>(bool condition) where TException : Exception, new()
    {
      // Defers to the factory form, so both forms share one rule.
      IsFalse(condition, () => new TException());
    }

    public static void IsFalse<TException>(bool condition, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (condition)
        throw exceptionFactory();
    }

    public static void IsTrue<TException>(bool condition) where TException : Exception, new()
    {
      IsTrue(condition, () => new TException());
    }

    public static void IsTrue<TException>(bool condition, Func<TException> exceptionFactory) where TException : Exception
    {
      if (!condition)
        throw exceptionFactory();
    }

    public static void IsZero<TException>(int number) where TException : Exception, new()
    {
      if (number != 0)
        throw new TException();
    }

    public static void IsZero<TException>(int number, Func<TException> exceptionFactory) where TException : Exception
    {
      if (number != 0)
        throw exceptionFactory();
    }

    /// <summary>
    /// Zero fails too: only strictly negative numbers pass.
    /// </summary>
    public static void LessThenZero<TException>(int number) where TException : Exception, new()
    {
      if (number >= 0)
        throw new TException();
    }

    public static void LessThenZero<TException>(int number, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (number >= 0)
        throw exceptionFactory();
    }

    public static void NotEmpty<TException>(string candidate) where TException : Exception, new()
    {
      if (string.IsNullOrEmpty(candidate))
        throw new TException();
    }

    public static void NotEmpty<TException>(string candidate, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (string.IsNullOrEmpty(candidate))
        throw exceptionFactory();
    }

    /// <summary>
    /// Checks only for null. A string argument typed as string binds to the string overload above,
    /// which also rejects empty text.
    /// </summary>
    public static void NotEmpty<TException>(object candidate)
      where TException : Exception, new()
    {
      if (candidate == null)
        throw new TException();
    }

    public static void NotEmpty<TException>(object candidate, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (candidate == null)
        throw exceptionFactory();
    }

    public static void NotEmpty<TException>(Guid candidate)
      where TException : Exception, new()
    {
      // Only Guid.Empty fails; any other value passes.
      if (candidate.Equals(Guid.Empty))
        throw new TException();
    }

    public static void NotEmpty<TException>(Guid candidate, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (candidate.Equals(Guid.Empty))
        throw exceptionFactory();
    }

    public static void NotEmpty<TSource, TException>(IEnumerable<TSource> colletion)
      where TException : Exception, new()
    {
      // Null and empty both throw, which is the opposite of IsEmpty.
      if (colletion == null || !colletion.Any())
        throw new TException();
    }

    public static void NotEmpty<TSource, TException>(IEnumerable<TSource> colletion, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (colletion == null || !colletion.Any())
        throw exceptionFactory();
    }

    public static void NotZero<TException>(int number)
      where TException : Exception, new()
    {
      // Only zero fails, so negatives pass, unlike GreaterThenZero.
      if (number == 0)
        throw new TException();
    }

    public static void NotZero<TException>(int number, Func<TException> exceptionFactory)
      where TException : Exception
    {
      if (number == 0)
        throw exceptionFactory();
    }
  }
}
