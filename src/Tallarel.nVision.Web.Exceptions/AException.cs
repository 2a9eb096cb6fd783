/*
 * Root exception of this set: it pairs each instance with an ExceptionType code, and ToString puts
 * that code in front of the standard exception text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class AException : Exception
	{
		[Required]
		public ExceptionType ExceptionType { get; private set; }

		protected AException(string message, Exception exception, ExceptionType exceptionType)
			: base(message, exception)
		{
			ExceptionType = exceptionType;
		}

		protected AException(string message, ExceptionType exceptionType) : base(message)
		{
			ExceptionType = exceptionType;
		}

		/// <summary>
		/// No message reaches the base constructor, so Message stays the framework default.
		/// </summary>
		protected AException(ExceptionType exceptionType)
		{
			ExceptionType = exceptionType;
		}

		public override string ToString()
		{
			return $"{ExceptionType}: {base.ToString()}";
		}
	}
}
