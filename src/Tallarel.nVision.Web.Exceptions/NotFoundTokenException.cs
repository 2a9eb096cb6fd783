/*
 * Token-not-found error with the same three constructor shapes as InvalidTokenException, each
 * forwarding message, inner exception and code to AException.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions
{
	public class NotFoundTokenException : AException
	{
		public NotFoundTokenException(string message, Exception exception, ExceptionType exceptionType = ExceptionType.Undefined) : base(message, exception, exceptionType)
		{ }

		public NotFoundTokenException(string message, ExceptionType exceptionType = ExceptionType.Undefined) : base(message, exceptionType)
		{ }

		public NotFoundTokenException(ExceptionType exceptionType = ExceptionType.Undefined) : base(exceptionType)
		{ }
	}
}
