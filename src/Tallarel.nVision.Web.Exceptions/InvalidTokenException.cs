/*
 * Token error with message-plus-inner, message-only and code-only constructors, each defaulting
 * ExceptionType to Undefined and forwarding to the matching AException constructor.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions
{
	public class InvalidTokenException : AException
	{
		public InvalidTokenException(string message, Exception exception, ExceptionType exceptionType = ExceptionType.Undefined) : base(message, exception, exceptionType)
		{ }

		public InvalidTokenException(string message, ExceptionType exceptionType = ExceptionType.Undefined) : base(message, exceptionType)
		{ }

		public InvalidTokenException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
