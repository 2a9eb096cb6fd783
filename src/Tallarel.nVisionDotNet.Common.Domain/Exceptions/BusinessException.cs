namespace Tallarel.nVisionDotNet.Common.Domain.Exceptions;

/// <summary>
/// A domain rule was broken; the API answers 422 with the message.
/// </summary>
public class BusinessException : Exception
{
    public BusinessException(string message) : base(message) { }
}
